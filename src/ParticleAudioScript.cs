/*
 * Plays the AudioSource on audioSite every timeToWait seconds, forever, from a coroutine started
 * in Start; the required ParticleSystem is not touched here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(ParticleSystem))]
public class ParticleAudioScript : MonoBehaviour
{
    [SerializeField]
    GameObject audioSite;
    [SerializeField]
    private float timeToWait;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("PlayAudio");
    }

    IEnumerator PlayAudio()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeToWait);
            audioSite.GetComponent<AudioSource>().Play();
        }
    }
}
