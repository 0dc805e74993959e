/*
 * Fires an arrow along its local up axis on spawn; hitting anything not tagged Self freezes it and
 * plays hit effects.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    [SerializeField]
    float arrowImpulse;
    [SerializeField]
    AudioSource hitAudio;
    [SerializeField]
    ParticleSystem hitParticle;
    Rigidbody2D rb2d;
    void Start()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        rb2d.velocity = transform.up * arrowImpulse;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != "Self")
        {
            hitParticle.Play();
            // Freezes the arrow where it hit; it is destroyed three seconds later.
            rb2d.simulated = false;
            hitAudio.Play();
            Destroy(gameObject, 3);
        }
    }
}
