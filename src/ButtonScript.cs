using UnityEngine;

public class ButtonScript : MonoBehaviour
{    
    Animator animator;//Animator para cambiar de animación instantáneamente
    [SerializeField]
    AudioSource enableAudio, disableAudio;
    public bool pressed;//Bool de si es presionado o no    
    public bool canPressedLots; //Variable para indicar si es un botón con una sola pulsación o muchas

    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // Clears any Inspector value, so the button always starts released.
        pressed = false;//Al principio no es pulsado
    }
    void Update()
    {
        if (pressed)//Si está pulsado
        {
            animator.Play("Pressed");//Cambiar a la animación de presionado
        }
        else
        {
            pressed = false;
        }
        if (!pressed)//Si no está pulsado
        {
            animator.Play("NoPressed");//Cambiar a la animación de no presionado
        }
    }

    /// <summary>
    /// Any collider not tagged Enemy presses the button, not only the player.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)//Al entrar un jugador en su trigger collider
    {
        if (!collision.gameObject.CompareTag("Enemy"))//Si el tag que entra no es el enemigo
        {
            pressed = true;//Ponemos el botón en true
            enableAudio.Play();
        }
    }

    /// <summary>
    /// When canPressedLots is false, the button stays pressed after the object leaves. Only
    /// repeatable buttons release here.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)//Al salir el jugador de su trigger collider
    {
        if (!collision.gameObject.CompareTag("Enemy"))
        {
            if (canPressedLots) //Si puede ser pulsado muchas veces
            {
                pressed = false;//Ponemos el botón en false
                disableAudio.Play();
            }
        }
    }
}
