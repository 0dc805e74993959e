/*
 * Hides its own GameObject as soon as it loads, in Awake.
 */
using UnityEngine;

public class PathScript : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
