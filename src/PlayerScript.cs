/*
 * Drives the player: horizontal moves from the Left and Right cross-platform buttons in
 * FixedUpdate, jumps with one extra air jump in Update, and animation by ground state. Ground
 * state is read each frame from a GoundDetecScript found in the scene. Touching anything tagged
 * Enemy, by collision, trigger or particle, kills the player: the death is counted in PlayerPrefs,
 * blood and an icon spawn, the camera shakes and the device vibrates.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{


    [SerializeField]
    private Rigidbody2D rb2d;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private AudioSource jumpAudio;
    [SerializeField]
    private GameObject deadIcon, deadBar;
    [SerializeField]
    public ParticleSystem smokeParticle;
    [SerializeField]
    private ParticleSystem bloodParticle;
    [SerializeField]
    private GameObject groundDetec;
    [SerializeField]
    private bool onGround;
    [SerializeField]
    private bool inverted;
    public bool doubleJump;
    public float jumpForce;
    public float moveSpeed;
    private float startMoveSpd;
    private float horizontal, vertical;
    private float respawnValue;
    private int deaths;
    private void Start()
    {
            // The count persists across runs under the Deaths key, which reads as 0 when unset.
            deaths = PlayerPrefs.GetInt("Deaths");
        startMoveSpd = moveSpeed;
    }
    void Update()
    {
        onGround = FindObjectOfType<GoundDetecScript>().ground;
        Jump();
    }
    void FixedUpdate()
    {
        Move();
    }
    void Move()
    {
        // When airborne, OnAir stays because the Run and Idle calls below are skipped.
        if (!onGround)
            animator.Play("OnAir");
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Left"))
        {
            GetComponent<SpriteRenderer>().flipX = true;
            // Left is the negated right step; with moveSpeed 5 and a 0.02 s step the player moves
            // 0.1 units left.
            transform.Translate(Vector2.right * moveSpeed * Time.deltaTime * -1);
            if (onGround)
                animator.Play("Run");
        }
        else if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Right"))
        {
            GetComponent<SpriteRenderer>().flipX = false;
            transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
            if (onGround)
                animator.Play("Run");
        }
        else
        {
            if(onGround)
                animator.Play("Idle");
        }
    }

    public void Jump()
    {
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            if (onGround)
            {
                // The whole velocity is replaced, so horizontal speed is zeroed and any fall is
                // cancelled.
                rb2d.velocity = new Vector2(0, jumpForce);
                smokeParticle.Play();
                jumpAudio.Play();
                // A ground jump arms one air jump, which the branch below uses up.
                doubleJump = true;
            }
            else if (!onGround && doubleJump)
            {
                rb2d.velocity = new Vector2(0, jumpForce);
                smokeParticle.Play();
                jumpAudio.Play();
                doubleJump = false;
            }
        }
    }

    public void KillPlayer()
    {
        deaths += 1;
        // Destroy takes effect at the end of the frame, so the transform is still readable below.
        Destroy(gameObject);
        Instantiate(bloodParticle, gameObject.transform.localPosition, Quaternion.identity);
        Instantiate(deadIcon, gameObject.transform.localPosition, Quaternion.identity);
        PlayerPrefs.SetInt("Deaths", deaths);
        FindObjectOfType<ShakeCameraScript>().TriggerShake();
        Handheld.Vibrate();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
            KillPlayer();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
            KillPlayer();
    }
    
    private void OnParticleCollision(GameObject other)
    {
        if(other.CompareTag("Enemy"))
            KillPlayer();
    }
}
