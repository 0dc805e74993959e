/*
 * Shows how many of the ten easter eggs are stored in PlayerPrefs, then fades to the Credits scene
 * after 33 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EasterEggsCounter : MonoBehaviour
{

    void Start()
    {
        gameObject.GetComponent<UnityEngine.UI.Text>().text = "You found " + PlayerPrefs.GetInt("EasterEggs").ToString() + " of 10";
        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        yield return new WaitForSeconds(33f);
        Initiate.Fade("Credits", Color.black, .5f);
    }
}
