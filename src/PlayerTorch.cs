/*
 * Keeps this object on the Player-tagged object's position, searching again each frame while none
 * is found.
 */
using UnityEngine;

public class PlayerTorch : MonoBehaviour
{
    GameObject player;
    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            gameObject.transform.position = player.gameObject.transform.position;
        }
    }
}
