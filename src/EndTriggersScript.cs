/*
 * Turns on a child AudioSource when the player enters this trigger and, when end is set, fades to
 * Credits two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndTriggersScript : MonoBehaviour {

    [SerializeField]
    bool end;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            this.gameObject.GetComponentInChildren<AudioSource>().enabled = true;
            // Each entry while end is set starts another delayed fade.
            if (end)
            {
                StartCoroutine("End");
            }
        }
    }
    IEnumerator End()
    {
        yield return new WaitForSeconds(2f);
        Initiate.Fade("Credits", Color.black, 1);
    }
}
