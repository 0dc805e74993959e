/*
 * Sends the player to the Menu scene if the Tutorial flag in PlayerPrefs is 1, and otherwise sets
 * it to 1 so later runs skip the tutorial. Setting test skips the check in Start, where the flag
 * is set, but not the one in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class tutorialScript : MonoBehaviour
{
    int tutorial;
    [SerializeField]
    bool test;
   private void Awake()
    {
        tutorial = PlayerPrefs.GetInt("Tutorial");
        print(tutorial);
        if(tutorial == 1)
        {
            SceneManager.LoadScene("Menu");
        }
    }
    void Start()
    {
        if(!test)
        {
            tutorial = PlayerPrefs.GetInt("Tutorial");
            print(tutorial);
            if (tutorial == 1)
            {
                SceneManager.LoadScene("Menu");
            }
            else
            {
                tutorial = 1;
                PlayerPrefs.SetInt("Tutorial", tutorial);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
