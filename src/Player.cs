/*
 * Drives the player from input each frame while the game is unpaused and the player is alive,
 * storing a velocity that FixedUpdate applies to the rigidbody. Left fire takes a pooled shot
 * aimed at the cursor and tinted with currentColor. Right fire, once the charge bar is ready,
 * spends it and places a pooled rainbow. Enemy contact hides one life icon, then either starts a
 * blinking invulnerability window or calls Die, which pauses the controller. StartDeathMenu shows
 * the death menu a second later, and ResetPlayer restores lives, physics and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// RGB is packed into x, y and z and handed to Shot.SetColor, which tints the shot and matches
    /// it against the Colors constants.
    /// </summary>
    public Vector3 currentColor;
    private AudioSource source;
    public AudioClip hit;
    public AudioClip death_jingle;
    private Rigidbody2D myRb;
    private Animator animator;
    private Transform tr;
    private SpriteRenderer sr;
    private ChargeGranade charge;
    public bool dead = false;

    public GameObject shot;
    public GameObject rainbow;
    public GameController gc;
    /// <summary>
    /// This is indexed by currentLives - 1, so it needs at least `lives` entries; with 3 lives the
    /// first hit hides index 2.
    /// </summary>
    public GameObject[] lives_images;

    public float playerSpeed = 5f;
    public float distance = 0.1f;
    public float distance_rainbow = 0.1f;

    private float shotSpeed;
    private bool vulnerable = true;

    public int lives = 3;
    private int currentLives;

    private float velX;
    private float velY;

    void Start()
    {
        animator = GetComponent<Animator>();
        // The starting count is kept separately in lives so that ResetPlayer can restore from it.
        currentLives = lives;

        myRb = gameObject.GetComponent<Rigidbody2D>();

        // The speed is read once from the shot prefab, so later changes to that value are not
        // picked up here.
        shotSpeed = shot.GetComponent<Shot>().shoSpeed;

        tr = transform;
        sr = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
        // This needs an object tagged PointsBar that carries a ChargeGranade; without one, the
        // lookup returns null and the GetComponent call throws.
        charge = GameObject.FindGameObjectWithTag("PointsBar").GetComponent<ChargeGranade>();
    }

    void Update()
    {
        // Input is read only while unpaused and alive; otherwise the player stands still.
        if (!gc.paused && !dead)
        {
            // Raw axes give -1, 0 or 1 with no smoothing, so a diagonal (1, 1) times playerSpeed 5
            // moves at about 7.07 units per second.
            velX = Input.GetAxisRaw("Horizontal");
            velY = Input.GetAxisRaw("Vertical");

            animator.SetFloat("Horizontal", velX);
            animator.SetFloat("Vertical", velY);

            // is_walking is false only when both axes are zero; any nonzero axis sets it true
            // below.
            if (velX == 0 && velY == 0)
            {
                animator.SetBool("is_walking", false);
            }

            if (velX > 0)
            {
                animator.SetBool("is_walking", true);
            }
            if (velX < 0)
            {
                animator.SetBool("is_walking", true);
            }
            if (velY > 0)
            {
                animator.SetBool("is_walking", true);
            }
            if (velY < 0)
            {
                animator.SetBool("is_walking", true);
            }

            if (Input.GetButtonDown("Fire1"))
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector3 cursorDirection = mousePos - tr.position;

                // The pool is asked by prefab name, so the pooled key must match shot.name.
                GameObject newShot = ObjectPoolingManager.Instance.GetObject(shot.name);

                // The shot is offset along the aim so it starts off the player; with distance 0.1
                // and the cursor straight right, it appears 0.1 units right.
                newShot.transform.position = tr.position + cursorDirection.normalized * distance;
                // Resetting to identity first makes transform.right equal world +x, so the
                // FromToRotation below is an absolute aim and does not add to a reused object's
                // old rotation.
                newShot.transform.rotation = Quaternion.identity;

                newShot.transform.rotation = Quaternion.FromToRotation(newShot.transform.right, new Vector3(cursorDirection.x, cursorDirection.y, 0));

                // Normalizing keeps the shot speed at shotSpeed whatever the cursor's distance.
                newShot.GetComponent<Rigidbody2D>().velocity = cursorDirection.normalized * shotSpeed;
                newShot.GetComponent<Shot>().SetColor(currentColor);
            }

            // The ready check comes first, and UseGranade is called before anything is spawned.
            if (Input.GetButtonDown("Fire2") && charge.ready)
            {
                charge.UseGranade();
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector3 cursorDirection = mousePos - tr.position;
                // z is zeroed so normalizing uses only the plane direction; a cursor offset of (3,
                // 4) gives (0.6, 0.8).
                cursorDirection.z = 0;

                GameObject rainbowShot = ObjectPoolingManager.Instance.GetObject(rainbow.name);

                rainbowShot.transform.rotation = Quaternion.identity;

                rainbowShot.transform.position = tr.position + cursorDirection.normalized * distance_rainbow;

                rainbowShot.transform.rotation = Quaternion.FromToRotation(rainbowShot.transform.right, new Vector3(cursorDirection.x, cursorDirection.y, 0));               
            }
        }       
        else
        {
            // Zeroing here makes FixedUpdate stop the body while paused or dead.
            velX = 0;
            velY = 0;
        }
    }

    void FixedUpdate()
    {
        myRb.velocity = new Vector2(velX, velY) * playerSpeed;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {

        // Clearing vulnerable before the life is removed blocks further hits until Invulnerability
        // restores it.
        if (collider.gameObject.tag == "Enemy" && vulnerable)
        {
            source.PlayOneShot(hit);

            vulnerable = false;

            lives_images[currentLives - 1].SetActive(false);
            currentLives--;
            // On the last life the count goes from 1 to 0 and Die is called; vulnerable stays
            // false, so no more hits register.
            if (currentLives < 1)
            {

                Die();
            }
            else
            {
                StartCoroutine("Invulnerability");
            }
        }
    }
    /// <summary>
    /// This catches an enemy that is still overlapping when invulnerability ends. On a fatal hit it
    /// also stops physics simulation and zeroes velocity before Die.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy" && vulnerable)
        {
            source.PlayOneShot(hit);

            vulnerable = false;

            lives_images[currentLives - 1].SetActive(false);
            currentLives--;
            if (currentLives < 1)
            {
                myRb.simulated = false;
                myRb.isKinematic = true;
                myRb.velocity = Vector2.zero;
                Die();
            }
            else
            {
                StartCoroutine("Invulnerability");
            }
        }
    }

    /// <summary>
    /// The sprite blinks off and on three times with five 0.1-second waits, about 0.5 seconds of
    /// scaled time, before hits count again.
    /// </summary>
    IEnumerator Invulnerability()
    {
        sr.enabled = false;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = true;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = false;
        yield return new WaitForSeconds(0.1f);
        sr.enabled = true;
        vulnerable = true;
    }

    public void Die()
    {
        // Pausing the controller stops input here and in ScrollWheel.
        gc.paused = true;
        dead = true;
        animator.SetTrigger("Death");
        source.PlayOneShot(death_jingle);

    }

    /// <summary>
    /// This waits one second of scaled time before asking the controller for the death menu.
    /// </summary>
    IEnumerator DeathJingle()
    {
        yield return new WaitForSeconds(1f);
        gc.ShowDeathMenu();
    }

    public void StartDeathMenu()
    {
        StartCoroutine("DeathJingle");
    }

    public void ResetPlayer()
    {
        // This cancels a pending blink sequence or death-menu timer so it cannot fire after the
        // reset.
        StopAllCoroutines();
        dead = false;
        currentLives = lives;
        vulnerable = true;
        myRb.simulated = true;
        myRb.isKinematic = false;
        foreach(GameObject life in lives_images)
        {
            life.SetActive(true);
        }
        animator.SetTrigger("Restart");
        tr.position = Vector3.zero;
    }

}
