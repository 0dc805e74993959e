/*
 * A rat with a random sprite that, once the player comes within distToActive, squeaks and runs
 * along x to the sewer's x position, keeping its own height. On arrival it plays the sewer door
 * sound, hides its sprite and is destroyed four seconds later.
 */
using UnityEngine;

public class RatScript : MonoBehaviour
{
    [SerializeField]
    private Sprite[] ratSprites;
    [SerializeField]
    private float speed, distToActive = 3;
    [SerializeField]
    private GameObject sewer;
    [SerializeField]
    private AudioSource ratAudio, sewerMetalDoor;
    Rigidbody2D rb2d;
    GameObject player;
    bool scape, played;
    // Start is called before the first frame update
    void Start()
    {
        played = false;
       player = GameObject.FindGameObjectWithTag("Player");
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        int rSprite = Random.Range(0, ratSprites.Length);
        gameObject.GetComponent<SpriteRenderer>().sprite = ratSprites[rSprite];
    }

    // Update is called once per frame
    void Update()
    {
        // The player may not exist yet or may be respawning, so the lookup repeats until found.
        if (player == null)
            player = GameObject.FindGameObjectWithTag("Player");
        if (scape)
            Scape();
        // scape latches true, so the squeak plays once and the run continues even if the player
        // leaves.
        if (player != null && Vector3.Distance(player.gameObject.transform.position, gameObject.transform.position) < distToActive && !scape)
        {
            scape = true;
            ratAudio.Play();
        }

    }

    private void Scape()
    {
        // Exact float equality works because MoveTowards returns the target itself once within one
        // step.
        if (gameObject.transform.position.x != sewer.transform.position.x)
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(sewer.transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
        else
        {
            // played keeps the arrival steps from repeating every frame during the four-second
            // delay.
            if (!played)
            {
                sewerMetalDoor.Play();
                GetComponent<SpriteRenderer>().enabled = false;
                Destroy(gameObject, 4);
                played = true;
            }
        }
    }

}
