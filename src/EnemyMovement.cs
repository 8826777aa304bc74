using UnityEngine;

/// <summary>
/// Walks straight toward the object tagged "Player" at speed units per second.
/// </summary>
public class EnemyMovement : MonoBehaviour
{
    public float speed = 1f;
    private Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position += (player.position - transform.position).normalized * speed * Time.deltaTime;
    }
}
