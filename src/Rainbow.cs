/*
 * Keeps a pooled rainbow object alive for time_to_deactivate seconds after each enable, then hides
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rainbow : MonoBehaviour
{
    private bool activated = false;
    public float time_to_deactivate = 0.2f;

    private void Update()
    {
        if (!activated)
        {
            activated = true;
            StartCoroutine("Deactivate");
        }
    }

    public void OnEnable()
    {
        // Clearing the flag on every enable makes the next Update start exactly one new timer.
        activated = false;
    }

    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(time_to_deactivate);
        gameObject.SetActive(false);
    }
}
