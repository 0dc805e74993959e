/*
 * Spins a saw and enables its circle collider while active. Without a button it always runs at
 * full speed; with one, its speed ramps by 1 per second toward speed while pressed and toward zero
 * when released.
 */
using UnityEngine;

public class SawBladeScript : MonoBehaviour
{
    [SerializeField]
    GameObject buttonActive;
    public float speed;
    [SerializeField]
    private float aSpeed;
    public bool enable;

    private void Start()
    {
        enable = true;
    }
    private void FixedUpdate()
    {
        if (buttonActive != null)
        {

            enable = buttonActive.GetComponent<ButtonScript>().pressed;
        }
        else
        {
            aSpeed = speed;
        }
        gameObject.GetComponent<CircleCollider2D>().enabled = enable;
        if (enable && aSpeed < speed)
            aSpeed += 1 * Time.deltaTime;
        if (!enable && aSpeed > 0)
            aSpeed -= 1 * Time.deltaTime;
        // The turn is aSpeed degrees per physics step, not per second.
        gameObject.transform.Rotate(Vector3.forward * aSpeed * -1);
    }

}
