/*
 * An enemy that dies when hit by a shot of its own color or by any rainbow. Death disables its
 * collider and movement, adds points, triggers the death animation and plays a random hit clip.
 * OnEnable revives it for reuse.
 */
using UnityEngine;

public class SmallApple : MonoBehaviour
{
    private Animator animator;
    private AudioSource source;
    public AudioClip[] hits;
    public AudioClip[] spawns;

    private Transform player;
    private Transform tr;
    private SpriteRenderer sr;
    private CapsuleCollider2D coll;


    /// <summary>
    /// This stays zero until SetColor is called, and only shots of exactly this color kill the
    /// enemy.
    /// </summary>
    private Vector3 color;
    private bool dead = false;

    private EnemyMovement movement;
    private UpdatePointsBar pointsBar;
    
    public int points = 100;
    public int grenade_points = 5;

    /// <summary>
    /// rnd.Next(2) returns only 0 or 1, so just the first two hit clips are ever used.
    /// </summary>
    System.Random rnd = new System.Random();
    private void Awake()
    {
        pointsBar = GameObject.FindGameObjectWithTag("PointsBar").GetComponent<UpdatePointsBar>();
        sr = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        movement = GetComponent<EnemyMovement>();
        coll = GetComponent<CapsuleCollider2D>();
    }


    void OnEnable()
    {
        dead = false;
        coll.enabled = true;
        movement.enabled = true;
    }



    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Shot")
        {
            // A shot of the wrong color is left active and passes on.
            Die(collision.gameObject.GetComponent<Shot>().shot_color, collision.gameObject);
        }
        // A rainbow kills whatever the color but passes 0 grenade points, so it adds score without
        // charging the grenade.
        if (collision.gameObject.tag == "Rainbow" && dead == false)
        {
            coll.enabled = false;
            dead = true;
            pointsBar.UpdatePoints(points, 0);
            movement.enabled = false;
            animator.SetTrigger("Death");
            source.PlayOneShot(hits[rnd.Next(2)]);
        }
    }

    public void Die(Vector3 shot_color, GameObject go)
    {
        // The dead flag stops a second score if a shot and a rainbow arrive in the same frame.
        if (dead == false && shot_color == color)
        {
            // The shot is hidden only when it scores a kill.
            go.SetActive(false);
            coll.enabled = false;
            dead = true;
            pointsBar.UpdatePoints(points, grenade_points);

            movement.enabled = false;
            animator.SetTrigger("Death");
            source.PlayOneShot(hits[rnd.Next(2)]);
        }
    }


    public void SetColor(Vector3 color_to_set)
    {
        color = color_to_set;
        sr.color = new Color(color_to_set.x, color_to_set.y, color_to_set.z);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

}
