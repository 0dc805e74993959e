using UnityEngine;

public class BalanceSawScript : MonoBehaviour
{
    [SerializeField]
    float gain;//Ganancia del seno    
    [SerializeField]
    float speed;//Velocidad vaiv
    float initialRotation;//Rotación inicial del objeto
    float equation;//Ecuación de la trayectoria
    float x;//Eje x del seno
    void Start()
    {
        initialRotation = gameObject.transform.eulerAngles.z;//Coger la rotación en z inicial del objeto para calcularlo en la ecuación
        print(initialRotation);
    }
    void FixedUpdate()
    {
        // Swings around the starting angle. With gain 30 the angle stays within start ±30 degrees,
        // and one swing lasts 2π/speed seconds.
        equation = initialRotation + gain * Mathf.Sin(x);//Trayectoria        
        x += speed * Time.deltaTime; ;//Incrementar el cálculo del seno
        gameObject.transform.rotation = Quaternion.Euler(0, 0, equation);//Rotar
    }
}
