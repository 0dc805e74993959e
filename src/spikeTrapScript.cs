/*
 * Spike trap that starts retracted, then either cycles on a timer or follows an assigned button.
 * The timer waits delay, then repeats: wait timeToDisable and retract, wait timeToStart and
 * deploy. With a button, Deploy runs once per press, with the collider as the raised flag, and
 * every unpressed frame plays NoPressed and turns the collider off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spikeTrapScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource disableAudio;
    [SerializeField]
    private AudioSource deployAudio;
    [SerializeField]
    private GameObject buttonActive;
    [SerializeField]
    private float delay, timeToStart, timeToDisable;
    public bool enable;
    Animator animator;
    BoxCollider2D col;
    bool canRaise;
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        col = gameObject.GetComponent<BoxCollider2D>();
        // This also plays the retract sound at startup.
        Disable();
        if (!buttonActive)
            StartCoroutine("StartAuto");
    }

    // Update is called once per frame
    void Update()
    {
        if (buttonActive)
        {
            enable = buttonActive.GetComponent<ButtonScript>().pressed;
            if (enable && !col.enabled)
            {
                canRaise = false;
                // Deploys once per press; the collider stays on while the spikes are up.
                Deploy();
            }
            else if (!enable)
            {
                animator.Play("NoPressed");
                
                // Release is silent; only the timed cycle plays disableAudio.
                col.enabled = false;
            }
        }
    }

    void Deploy()
    {
        animator.Play("ActiveSpikes");
        col.enabled = true;
        deployAudio.Play();
    }

    void Disable()
    {
        animator.Play("DisableSpikes");
        col.enabled = false;
        disableAudio.Play();
    }

    IEnumerator StartAuto()
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            yield return new WaitForSeconds(timeToDisable);
            Disable();
            yield return new WaitForSeconds(timeToStart);
            Deploy();
        }
    }

}
