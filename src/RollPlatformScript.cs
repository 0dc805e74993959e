/*
 * Spins the object about its local z axis at rollSpeed degrees per second, in the negative
 * direction.
 */
using UnityEngine;

public class RollPlatformScript : MonoBehaviour
{
    [SerializeField]
    private float rollSpeed;
    private void FixedUpdate()
    {
        gameObject.transform.Rotate(Vector3.back * rollSpeed * Time.deltaTime, Space.Self);
    }
}
