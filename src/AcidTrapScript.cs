using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcidTrapScript : MonoBehaviour
{
    [SerializeField]
    private GameObject acid, acidLight;
    [SerializeField]
    private AudioSource acidAudio;
    [SerializeField]
    private AudioSource disableAudio;
    public bool enable;
    [SerializeField]
    private GameObject buttonActive;
    bool canRaise;//Comprobar si podemos elevar el pincho
    BoxCollider2D col;//Collider del objeto
    [SerializeField]
    private float delay, timeToStart, timeToDisable; 
    void Start()
    {        
        // The timed cycle runs only when no button is assigned.
        if (!buttonActive)
            StartCoroutine("StartAuto");//Empezar corutina para que pueda funcionar automático
        // Disable also plays disableAudio, so that sound is heard once at start.
        Disable();//Llimar de inicio la función disable        
    }

    void Update()
    {
        // With a button, its pressed state is read every frame; a press turns the acid on once.
        // Releasing stops the effects without playing disableAudio.
        if (buttonActive)
        {
            enable = buttonActive.GetComponent<ButtonScript>().pressed;
            if (enable && !acidLight.activeSelf)
            {
                Enable();
            }
            if (!enable)
            {
                acid.GetComponent<ParticleSystem>().Stop();
                acidAudio.Stop();
                acidLight.SetActive(false);
            }
        }
    }
    void Enable()
    {
        acid.GetComponent<ParticleSystem>().Play();//Activar particulas
        acidAudio.Play();
        acidLight.SetActive(true);
    }
    void Disable()
    {
        acid.GetComponent<ParticleSystem>().Stop();//Parar particulas
        acidAudio.Stop();
        disableAudio.Play();
        acidLight.SetActive(false);
    }
    
    /// <summary>
    /// After a one-off delay, the trap waits timeToStart, then stays on for timeToDisable, and
    /// repeats while the object lives. E.g. delay 1, timeToStart 2, timeToDisable 3 turns on at 3s,
    /// off at 6s and on again at 8s.
    /// </summary>
    IEnumerator StartAuto()
    {        
        yield return new WaitForSeconds(delay);         
        while (true)//Bucle infinito
        {
            yield return new WaitForSeconds(timeToStart);//Esperar el tiempo de inicio
            Enable();//Llamar a la función del activo automático del pincho
            print("Active");
            yield return new WaitForSeconds(timeToDisable);//Esperar el tiempo de disable
            Disable();//Llamar a la función del disable automatico del pincho
            print("Disable");
        }
    }
}
