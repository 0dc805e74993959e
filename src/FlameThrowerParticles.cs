/*
 * Kills the player when a flame particle collides with an object tagged Player.
 */
using UnityEngine;

public class FlameThrowerParticles : MonoBehaviour {
    private void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            FindObjectOfType<PlayerScript>().KillPlayer();
        }
    }
}
