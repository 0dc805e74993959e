using UnityEngine;

public class GoundDetecScript : MonoBehaviour
{
    public bool ground;//Usado para saber si te encuetras o no en el suelo
    [SerializeField]
    AudioSource fallAudio;
    PlayerScript player;//Usado para coger el script del jugador
    private void Start()
    {
        // Found once at start. Its smoke plays on every landing.
        player = FindObjectOfType<PlayerScript>();//Coger el Script del jugador
    }
    private void OnTriggerEnter2D(Collider2D collision)//Juego collider-jugador
    {
        // Both Ground and FallGround count as floor.
        if (collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("FallGround"))//Si la colisión tiene el tag de suelo
        {
            ground = true;//Activamos!
            fallAudio.Play();
            player.smokeParticle.Play();
        }

    }
    private void OnTriggerExit2D(Collider2D collision)//Game exit collider-jugador
    {
        if (collision.gameObject.CompareTag("Ground") || collision.gameObject.CompareTag("FallGround"))//Si sale de la collisión con el tag de suelo
        {
            // Leaving any one floor collider clears ground, even if another still overlaps.
            ground = false;//Desactivamos
        }
    }

}
