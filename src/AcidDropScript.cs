/*
 * Kills the player when an acid particle collides with an object tagged Player.
 */
using UnityEngine;

public class AcidDropScript : MonoBehaviour {
    private void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            FindObjectOfType<PlayerScript>().KillPlayer();
        }
    }
}
