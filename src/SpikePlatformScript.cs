/*
 * Cycles a spike platform forever on a timer: after delay it waits timeToDisable, turns the kill
 * collider off with its animation and sound, waits timeToStart, then deploys again. Only killCol
 * is toggled; other colliders on the object are untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikePlatformScript : MonoBehaviour
{
    [SerializeField]
    private BoxCollider2D killCol;
    [SerializeField]
    private AudioSource disableAudio;
    [SerializeField]
    private AudioSource deployAudio;
    [SerializeField]
    private float delay, timeToStart, timeToDisable;
    public bool enable;
    Animator animator;
    bool canRaise;
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // killCol keeps its scene state until the first Disable.
        animator.Play("IdleSpikePlatform");
        StartCoroutine("StartAuto");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Deploy()
    {
        animator.Play("ActiveSpikePlatform");
        killCol.enabled = true;
        deployAudio.Play();
    }

    void Disable()
    {
        animator.Play("DisableSpikePlatform");
        killCol.enabled = false;
        disableAudio.Play();
    }

    IEnumerator StartAuto()
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            yield return new WaitForSeconds(timeToDisable);
            Disable();
            print("Disable");
            yield return new WaitForSeconds(timeToStart);
            Deploy();
            print("Active");
        }
    }

}
