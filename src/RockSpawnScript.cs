using UnityEngine;

/// <summary>
/// Holds button and rock references but does nothing with them.
/// </summary>
public class RockSpawnScript : MonoBehaviour
{
    [SerializeField]
    GameObject button;
    [SerializeField]
    GameObject rock;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
