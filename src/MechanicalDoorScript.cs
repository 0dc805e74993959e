/*
 * Opens a door while a linked button is pressed, with its collider off so things pass, and closes
 * it with the collider back on. With timeToClose at zero it closes as soon as the button is
 * released; otherwise closing waits timeToClose seconds after a pressed frame. alreadyOn makes the
 * open and close steps run once per change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MechanicalDoorScript : MonoBehaviour
{
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private float timeToClose;
    [SerializeField]
    private AudioSource openAudio, closeAudio;
    BoxCollider2D col;
    Animator animator;
    bool alreadyOn;
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        col = gameObject.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Active();
        if (!button.GetComponent<ButtonScript>().pressed && timeToClose == 0)
            Disable();
        // While pressed, this starts one coroutine per frame; each waits timeToClose and then
        // closes only if the button has since been released.
        if (button.GetComponent<ButtonScript>().pressed && timeToClose != 0)
            StartCoroutine("OpenNClose");
    }

    void Active()
    {
        if (button.GetComponent<ButtonScript>().pressed && !alreadyOn)
        {
            animator.Play("OpenMechanicalDoor");
            alreadyOn = true;
            col.enabled = false;
            closeAudio.Stop();
            openAudio.Play();
        }
    }

    void Disable()
    {
        if (!button.GetComponent<ButtonScript>().pressed && alreadyOn)
        {
            animator.Play("CloseMechanicalDoor");
            alreadyOn = false;
            col.enabled = true;
            openAudio.Stop();
            closeAudio.Play();
        }
    }

    IEnumerator OpenNClose()
    {
        yield return new WaitForSeconds(timeToClose);
        Disable();
    }

} 
