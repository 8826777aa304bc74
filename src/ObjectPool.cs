using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inactive copies of one object, handed out while idle; grows up to maxPoolSize, then gives null.
/// </summary>
public class ObjectPool
{
	private List<GameObject> pooledObjects;
	private GameObject pooledObj;
	private int initialPoolSize;
	private int maxPoolSize;
	private bool shouldShrink;

	public ObjectPool(GameObject obj, int initialPoolSize, int maxPoolSize, bool shouldShrink)
	{
		this.pooledObjects = new List<GameObject>();
		this.pooledObj = obj;
		this.initialPoolSize = initialPoolSize;
		this.maxPoolSize = maxPoolSize;
		this.shouldShrink = shouldShrink;

		for (int i = 0; i < initialPoolSize; i++)
		{
			AddObject();
		}
	}

	private GameObject AddObject()
	{
		GameObject nObj = Object.Instantiate(pooledObj);
		nObj.SetActive(false);
		pooledObjects.Add(nObj);
		return nObj;
	}

	public GameObject GetObject()
	{
		GameObject obj = pooledObjects.Find(o => !o.activeSelf);
		if (obj == null && pooledObjects.Count < maxPoolSize)
		{
			obj = AddObject();
		}
		if (obj != null)
		{
			obj.SetActive(true);
		}

		// A shrinking pool drops the idle copies it holds beyond its initial size.
		GameObject idle;
		while (shouldShrink && pooledObjects.Count > initialPoolSize && (idle = pooledObjects.Find(o => !o.activeSelf)) != null)
		{
			pooledObjects.Remove(idle);
			Object.Destroy(idle);
		}

		return obj;
	}
}
