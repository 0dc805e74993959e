using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class JumpPlatformsScript : MonoBehaviour
{
    Collider2D col;
    GameObject player;
    private void Awake()
    {
        // Fetched in Awake, so col is ready before any Update.
        col = gameObject.GetComponent<Collider2D>();//Encontramos el collider
    }
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        // Down is ignored while PauseScript.pause is set. While Down is held the position checks
        // below are skipped, so the player drops through.
        if (CrossPlatformInputManager.GetButton("Down") && !PauseScript.pause)
        {
            DisablePlatform();
        }
        else if (player != null)//Si encontramos al player
        {
            // The collider turns on above origin + 0.5 and off below the origin. In between, the
            // last state holds. E.g. with the platform at y 0, 0.7 enables, -0.2 disables and 0.3
            // keeps it as it was.
            if (player.transform.position.y > gameObject.transform.position.y + .5f)//Si estoy por encima del limite de la plataforma
            {
                EnablePlatform();//Activamos collissions
            }
            else if (player.transform.position.y < gameObject.transform.position.y)//Si estoy pegado al suelo
            {
                DisablePlatform();//Desactivamos collisions
            }
        }
    }

    void EnablePlatform()
    {
        if (col.enabled == false)//Si no esta activado el collider
        {
            col.enabled = true;//Activamos
        }
    }
    void DisablePlatform()
    {
        if (col.enabled == true)//Si está activado el collider
        {
            col.enabled = false;//Desactivamos
        }
    }
}
