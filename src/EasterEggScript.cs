/*
 * A collectible that, once touched by the player, is recorded in PlayerPrefs under its id and
 * stays hidden on later loads.
 */
using UnityEngine;

public class EasterEggScript : MonoBehaviour {
    int enable = 1;
    [SerializeField]
    Transform parent;
    [SerializeField]
    GameObject fireWorks;
    [SerializeField]
    string id;
    // Use this for initialization
    void Start () {
        // GetInt returns 0 for an unset key, so only a stored -1 hides the egg.
        enable = PlayerPrefs.GetInt(id);
        if (enable == -1)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
                  
            fireWorks.transform.SetParent(parent);
            fireWorks.SetActive(true);
            gameObject.SetActive(false);
            FindObjectOfType<SceneManagerScript>().AddEasterEgg();
            enable = -1;
            PlayerPrefs.SetInt(id, enable);
            Destroy(gameObject, 5);
        }
    }
}
