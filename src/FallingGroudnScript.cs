/*
 * A platform that falls when the player lands on it and snaps back to its start two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingGroudnScript : MonoBehaviour
{
    Rigidbody2D rb2d;
    Vector3 startPos;
    void Start()
    {
        // Local position is stored so the reset returns it to the same place relative to its
        // parent.
        startPos = gameObject.transform.localPosition;
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        rb2d.bodyType = RigidbodyType2D.Kinematic;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            rb2d.bodyType = RigidbodyType2D.Dynamic;
            rb2d.AddForce(Vector3.down * 1 * Time.deltaTime);
            rb2d.gravityScale = 3;
            StartCoroutine("RecoverPosition");
        }
    }
    IEnumerator RecoverPosition()
    {
        yield return new WaitForSeconds(2);
        // Switching back to kinematic before clearing velocity and restoring the pose stops
        // gravity from pulling it away again.
        rb2d.bodyType = RigidbodyType2D.Kinematic;
        rb2d.velocity = Vector3.zero;
        gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        gameObject.transform.localPosition = startPos;
    }
}
