/*
 * Shakes this object briefly: TriggerShake stores the MainCamera's local position and sets a 0.1 s
 * timer, and each Update jitters this transform within shakeMagnitude of that position until the
 * timer runs out, then puts it back.
 */
using UnityEngine;

public class ShakeCameraScript : MonoBehaviour
{
    /// <summary>
    /// Hides Component.transform with a reference cached in Awake.
    /// </summary>
    private new Transform transform;
    private float shakeDuration;
    private float shakeMagnitude = 0.1f, dampingSpeed = 1f;
    private Vector3 initialPosition;

    private void Awake()
    {
        if (transform == null)
        {
            transform = GetComponent(typeof(Transform)) as Transform;

        }
    }

    private void OnEnable()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        if (shakeDuration > 0)
        {
            // Each offset is from the position read when the shake was triggered.
            transform.localPosition = initialPosition + Random.insideUnitSphere * shakeMagnitude;

            // With dampingSpeed 1 the timer falls in real time, so 0.1 s lasts about six frames at
            // 60 fps.
            shakeDuration -= Time.deltaTime * dampingSpeed;
            if (shakeDuration <= 0)
                transform.localPosition = initialPosition;
        }
        else
        {
            shakeDuration = 0f;
        }
    }

    public void TriggerShake()
    {
        shakeDuration = 0.1f;
        getPos();
    }

    void getPos()
    {
        initialPosition = GameObject.FindGameObjectWithTag("MainCamera").gameObject.transform.localPosition;
    }

}
