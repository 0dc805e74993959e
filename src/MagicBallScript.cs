using UnityEngine;

/// <summary>
/// Projectile that moves along its own right axis and removes itself after 5 seconds.
/// </summary>
public class MagicBallScript : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private ParticleSystem particle;
      // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5);
    }


    private void FixedUpdate()
    {
     
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed is in units per
        // second.
        gameObject.transform.Translate(Vector2.right * speed * Time.deltaTime, Space.Self);
    }

}
