using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BowBlockScript : MonoBehaviour
{
    [SerializeField]
    GameObject buttonActive;//Boton que activa la partida
    [SerializeField]
    GameObject arrow;//Flecha
    [SerializeField]
    float arrowRotation;//Rotación de la flecha
    [SerializeField]
    bool canShoot;//Bool para poder disparar, cambia segun el firerate
    [SerializeField]
    float fireRate;//Firerate de la flecha
    [SerializeField]
    float startDelay;//Delay inicial
    public bool enable; // BOOL DE ENABLE    
    void Start()
    {
        // Without a button, firing starts after startDelay. With a button, canShoot keeps its
        // Inspector value, so it must be set for a first shot.
        if (buttonActive == null)//Si no hay boton de activación
        {
            StartCoroutine("StartDelay");//Empieza a funcionar con delay            
        }
    }
    void Update()
    {
        if (buttonActive != null)//Si hay boton para activar la partida
        {
            // Without a button, enable keeps whatever value it was given.
            enable = buttonActive.GetComponent<ButtonScript>().pressed;//Asignar al enable el valor de presionado.            
        }
        if (enable)//Si ha sido presionado
        {
            if (canShoot)//Si puede disparar
            {
                // Clearing canShoot first stops the next frames from starting another shot before
                // the wait ends.
                canShoot = false;//No puede disparar
                Shoot();//Activar la función de disparo
            }
        }
    }
    void Shoot()//Función de disparo
    {
        StartCoroutine("FireRate");//Inicializar la corutina
    }
    /// <summary>
    /// Shoots at once, then blocks shooting for fireRate seconds. E.g. fireRate 0.5 allows at most
    /// two arrows per second.
    /// </summary>
    IEnumerator FireRate()//Corutina
    {
        Instantiate(arrow, gameObject.transform.position, Quaternion.Euler(0, 0, arrowRotation));//Instanciar la flecha
        yield return new WaitForSeconds(fireRate);//Cojer el valor del fireRate
        canShoot = true;//Puede volver a disparar
    }
    IEnumerator StartDelay()//Corutina inicial
    {
        yield return new WaitForSeconds(startDelay);//Cojer el valor del delay
        canShoot = true;//Puede empezar a disparar
    }
}
