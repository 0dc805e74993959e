/*
 * Each frame this polls a linked button and, while it is pressed, runs the scene action named by
 * the function string: Continue, NewGame, Exit or Credits. Any other string does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButtonsScript : MonoBehaviour
{
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private string function;
    void Update()
    {
        // The action runs again on every frame the button stays pressed.
        if (button.GetComponent<ButtonScript>().pressed)
        {
            if (function == "Continue")
            {
                FindObjectOfType<SceneManagerScript>().LoadLevel();
                FindObjectOfType<PlayerSpawnScript>().LoadPosition();
            }
            if (function == "NewGame")
                FindObjectOfType<SceneManagerScript>().NewGame();
            if (function == "Exit")
                FindObjectOfType<SceneManagerScript>().ExitGame();
            if (function == "Credits")
                FindObjectOfType<SceneManagerScript>().Credits();
        }
    }
}
