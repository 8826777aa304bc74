/*
 * A projectile that hides itself after timeToLive seconds; when given a color, it tints its sprite
 * and plays the matching clip from shots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shot : MonoBehaviour
{
    private AudioSource source;
    /// <summary>
    /// This needs seven clips ordered red, orange, yellow, green, blue, indaco, purple to match the
    /// indices used in SetColor.
    /// </summary>
    public AudioClip[]  shots;
    public Vector3 shot_color;
    public float timeToLive = 10f;
    public float shoSpeed = 5f;
    private SpriteRenderer sr;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        StartCoroutine(LateCall());
    }

    IEnumerator LateCall()
    {
        yield return new WaitForSeconds(timeToLive);
        // The object is deactivated rather than destroyed, so the pool can hand it out again.
        gameObject.SetActive(false);
    }

    public void SetColor(Vector3 color)
    {
        shot_color = color;
        // Alpha is always forced to 1.
        sr.color = new Color(shot_color.x, shot_color.y, shot_color.z, 1);

        // The first matching constant plays its clip and returns; a color matching none is tinted
        // but plays no sound.
        if (shot_color == Colors.RED) { source.PlayOneShot(shots[0]); return; };
        if (shot_color == Colors.ORANGE) { source.PlayOneShot(shots[1]); return; };
        if (shot_color == Colors.YELLOW) { source.PlayOneShot(shots[2]); return; };
        if (shot_color == Colors.GREEN) { source.PlayOneShot(shots[3]); return; };
        if (shot_color == Colors.BLUE) { source.PlayOneShot(shots[4]); return; };
        if (shot_color == Colors.INDACO) { source.PlayOneShot(shots[5]); return; };
        if (shot_color == Colors.PURPLE) { source.PlayOneShot(shots[6]); return; };
    }
}
