/*
 * Moves to the next scene through SceneManagerScript when an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour
{

    void Start()
    {
        
    }
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FindObjectOfType<SceneManagerScript>().GoToScene();
        }
    }

}
