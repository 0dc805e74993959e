/*
 * Scrolls the credits upward at a set speed and returns to Menu after 25 seconds, or sooner on any
 * touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCreditsScript : MonoBehaviour
{
    [SerializeField]
    private float speed;

    void Start()
    {
        StartCoroutine("WaitTime");
    }

    void Update()
    {
        SkipCredits();
        gameObject.transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    private void SkipCredits()
    {
        // A touch triggers a fade on every frame it lasts, so a held touch calls Initiate.Fade
        // repeatedly.
        if (Input.touchCount > 0)
        {
            Initiate.Fade("Menu", Color.black, 3);
        }
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(25f);
        Initiate.Fade("Menu", Color.black, 1);

    }
}
