/*
 * Holds one lazily created, shared registry of object pools keyed by each pooled GameObject's
 * name; CreatePool must register a name before GetObject can fetch from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolingManager
{
	private static volatile ObjectPoolingManager instance;
	private static object syncRoot = new System.Object();
	private Dictionary<string, ObjectPool> objectPools;

	private ObjectPoolingManager()
	{
		this.objectPools = new Dictionary<string, ObjectPool>();
	}

	public static ObjectPoolingManager Instance
	{
		get
		{
			if (instance == null)
			{
				lock (syncRoot)
				{
					// Rechecked under the lock so racing threads create only one instance.
					if (instance == null)
						instance = new ObjectPoolingManager();
				}
			}

			return instance;
		}
	}

	public bool CreatePool(GameObject objToPool, int initialPoolSize, int maxPoolSize, bool shouldShrink = false)
	{
		// Duplicate names are refused, keeping the existing pool.
		if (Instance.objectPools.ContainsKey(objToPool.name) == true)
		{
			return false;
		}
			
		ObjectPool objectPool = new ObjectPool(objToPool, initialPoolSize, maxPoolSize, shouldShrink);
		Instance.objectPools.Add(objToPool.name, objectPool);
			
		return true;
	}

	public GameObject GetObject(string objName)
	{
		// An unregistered name throws KeyNotFoundException.
		return Instance.objectPools[objName].GetObject();
	}
}
