using UnityEngine;

public class CheckPointScript : MonoBehaviour
{

    GameObject player,spawn;//Jugador, spawn
    [SerializeField]
    private GameObject[] active;
    [SerializeField]
    private GameObject[] destroy;
    [SerializeField]
    private GameObject checkPointText;
    [SerializeField]
    private bool invert;
    private bool enable;//Comprobar si llega al destino
    void Start()
    {
        // The sprite stays hidden until the player touches the solid checkpoint.
        gameObject.GetComponent<SpriteRenderer>().enabled = false;//Desactivar el renderer del sprite del trigger
        // Looked up once, so an object tagged Spawn must exist when Start runs.
        spawn = GameObject.FindGameObjectWithTag("Spawn");//Encontrar el spawn        
    }
    void Update()//Cada frame comprueba su posición
    {

        if (player == null)//Si no encontramos al jugador
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        else//Si hay un player instanciado
        {
            // Fires while the player is 0.5 to 2 units right of the checkpoint and within 1 unit
            // vertically. E.g. a checkpoint at (10,0) fires for (11,0.5) but not for (10.3,0).
            // Every frame inside the box repeats the whole block.
            if (player.transform.position.x > gameObject.transform.position.x + 0.5f && player.transform.position.x < gameObject.transform.position.x + 2 && player != null && player.transform.position.y > gameObject.transform.position.y - 1 && player.transform.position.y < gameObject.transform.position.y + 1)//Comprobar posición x del jugador coinida con la del objeto
            {
                MoveSpawn();
                // With the trigger off, the collider is solid, so the collision callbacks below
                // show the sprite while the player stands on it.
                gameObject.GetComponent<Collider2D>().isTrigger = false;//Desativamos el trigger para evitar repetir el inicio
                foreach (GameObject G in active)
                {
                    G.SetActive(true);//Activa el objeto
                }
                checkPointText.SetActive(true);
                foreach (GameObject G in destroy)
                {
                    Destroy(G);//Destruye el objeto
                }
            }
        }
    }
    void MoveSpawn()
    {
        // E.g. a checkpoint at (10,0) puts the spawn at (11,-0.5), which lies inside the detection
        // box above.
        spawn.transform.position = new Vector2(gameObject.transform.position.x + 1, gameObject.transform.position.y - .5f);  //Movemos el spawn
        enable = true;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Spawn"))
        {
            enable = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
