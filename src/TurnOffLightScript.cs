/*
 * Turns this object's Light off while no camera renders it and back on when one does.
 */
using UnityEngine;

public class TurnOffLightScript : MonoBehaviour
{
    
    private void OnBecameInvisible()
    {
        gameObject.GetComponent<Light>().enabled = false;
    }
    private void OnBecameVisible()
    {
        gameObject.GetComponent<Light>().enabled = true;
    }


}
