/*
 * Randomizes this object's AudioSource volume and pitch within set ranges. Volume, if enabled,
 * changes every timeToWaitV seconds; pitch changes every timeToWaitP seconds when changeWithTime
 * is set, or is picked once here otherwise. The audio field is replaced in Awake by the
 * AudioSource on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomPitchScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource audio;
    [Header("Volume")]
    public bool randomVolume;
    public float timeToWaitV, minVolume, maxVolume;
    [Header("Pitch")]
    [Space(1)]
    public bool randomPitch;
    public bool changeWithTime;
    public float timeToWaitP, minPitch, maxPitch;
    // Start is called before the first frame update
    void Awake()
    {
        audio = gameObject.GetComponent<AudioSource>();
        if (randomVolume)
            StartCoroutine("RandomVolume");
        if (randomPitch && changeWithTime)
        {
            StartCoroutine("RandomPitch");
        }
        else if (randomPitch)
        {
            // A single pick, e.g. between 0.9 and 1.1, that stays for the object's life.
            audio.pitch = Random.Range(minPitch, maxPitch);

        }

    }

    IEnumerator RandomVolume()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeToWaitV);
            audio.volume = Random.Range(minVolume, maxVolume);

        }
    }
    IEnumerator RandomPitch()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeToWaitP);
            audio.pitch = Random.Range(minPitch, maxPitch);

        }
    }
}
