/*
 * Plays the intro, then fades to Tutorial after 13 seconds; any touch skips ahead with a faster
 * fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroScript : MonoBehaviour
{

    void Start()
    {
        StartCoroutine("Fade");
    }
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Initiate.Fade("Tutorial", Color.black, 2);
        }
    }
    IEnumerator Fade()
    {
        yield return new WaitForSeconds(13f);
        Initiate.Fade("Tutorial", Color.black, 3);

    }
}
