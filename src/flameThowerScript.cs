/*
 * Fire starts the fire particles, sound, light and collider; Disable stops them and plays a
 * shut-off sound. Without a button a coroutine waits delay, then repeats timeToStart off and
 * timeToDisable on. With a button, Update fires once per press and switches everything off on each
 * frame the button is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flamethrower that runs on a timer, or, if a button is set, while the button is pressed.
/// </summary>
public class flameThowerScript : MonoBehaviour
{
    [SerializeField]
    private GameObject fire;
    [SerializeField]
    private GameObject lightFire;
    [SerializeField]
    private AudioSource fireAudio;
    [SerializeField]
    private AudioSource disableAudio;
    [SerializeField]
    GameObject buttonActive;
    [SerializeField]
    private float delay, timeToStart, timeToDisable;
    public bool enable;
    bool canRaise;
    BoxCollider2D col;

    private void Start()
    {
        // The coroutine runs only to its first wait now, so col is set before it can call Fire.
        if (!buttonActive)
            StartCoroutine("StartAuto");
        col = gameObject.GetComponent<BoxCollider2D>();
        Disable();
    }

    private void Update()
    {
        if (buttonActive)
        {
            enable = buttonActive.GetComponent<ButtonScript>().pressed;
            // col.enabled marks the flame as on, so Fire runs once per press.
            if (enable && !col.enabled)
                Fire();
            else if (!enable)
            {
                // Release stops silently, while Disable also plays disableAudio.
                fire.GetComponent<ParticleSystem>().Stop();
                fireAudio.Stop();
                lightFire.SetActive(false);
                col.enabled = false;
            }
           
        }
    }

    void Fire()
    {
        fire.GetComponent<ParticleSystem>().Play();
        fireAudio.Play();
        lightFire.SetActive(true);
        col.enabled = true;
    }

    void Disable()
    {
        fire.GetComponent<ParticleSystem>().Stop();
        fireAudio.Stop();
        disableAudio.Play();
        lightFire.SetActive(false);
        col.enabled = false;
    }

    IEnumerator StartAuto()
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            yield return new WaitForSeconds(timeToStart);
            Fire();
            print("Active");
            yield return new WaitForSeconds(timeToDisable);
            Disable();
            print("Disable");
        }
    }

}
