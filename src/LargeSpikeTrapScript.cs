using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spike trap that cycles on a timer or, when buttonActive is set, follows that button's pressed
/// state instead.
/// </summary>
public class LargeSpikeTrapScript : MonoBehaviour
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
        // Animator and BoxCollider2D must be on this object; Update and the coroutine use them
        // without null checks.
        animator = gameObject.GetComponent<Animator>();
        col = gameObject.GetComponent<BoxCollider2D>();
        animator.Play("Idle");
        // The timed cycle runs only when no button is assigned.
        if (!buttonActive)
            StartCoroutine("StartAuto");
    }

    // Update is called once per frame
    void Update()
    {
        // A press deploys the spikes once; the collider stays on while they are up.
        if (buttonActive)
        {
            enable = buttonActive.GetComponent<ButtonScript>().pressed;
            if (enable && !col.enabled)
            {
                canRaise = false;
                Deploy();
            }
            else if (!enable)
            {
                // The collider is the kill area, so turning it off is what makes the spikes
                // harmless.
                animator.Play("NoPressed");
                col.enabled = false;
            }
        }
    }
    void Deploy()
    {
        animator.Play("ActiveLargeSpikes");
        col.enabled = true;
        deployAudio.Play();
    }

    void Disable()
    {
        animator.Play("DisableLargeSpikes");
        col.enabled = false;
        disableAudio.Play();
    }

    /// <summary>
    /// Waits delay once, then loops forever: down after timeToDisable, up again after timeToStart.
    /// </summary>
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
