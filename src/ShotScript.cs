/*
 * Spawns a fireball at this object's local position on each left mouse click.
 */
using UnityEngine;

public class ShotScript : MonoBehaviour
{
    [SerializeField]
    private GameObject fireball;


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Instantiate(fireball, gameObject.transform.localPosition, Quaternion.identity);
        }
    }

}
