using UnityEngine;

public class ChangeLightColorScript : MonoBehaviour
{

    //Colors de la luz
    [SerializeField]
    Color[] Colors;//Array de colors
    [SerializeField]
    int randomColor;//Color calculado
    private void Awake()
    {
        // The integer overload excludes the max, so the index is always valid. Colors must hold at
        // least one entry.
        randomColor = Random.Range(0, Colors.Length);//Calcular numero random de las luces

        gameObject.GetComponent<Light>().color = Colors[randomColor];//Cambiar el color de las luces

    }
}
