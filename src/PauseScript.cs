/*
 * Shows or hides a pause canvas and freezes the game through Time.timeScale, with the static pause
 * flag for other scripts to read. Resume, Restart, Menu and Suicide each set timeScale back to 1
 * and clear the flag before leaving, so the next scene or the respawn does not start frozen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PauseScript : MonoBehaviour
{
    public static bool pause;
    [SerializeField]
    VerticalLayoutGroup layOut;
    [SerializeField]
    GameObject pauseCanvas;
    [SerializeField]
    AudioSource navAudio,selectAudio;
    public Button[] buttons;
    public int selection;
    // Start is called before the first frame update
    void Start()
    {
        // buttons is filled once, from the layout's child Buttons.
        buttons = layOut.GetComponentsInChildren<Button>();
    }

    public void Pause()
    {
        pauseCanvas.SetActive(true);
        pause = true;
        Time.timeScale = 0;
    }

    public void Resume()
    {
        print("Resume");
        Time.timeScale = 1;
        pause = false;
        pauseCanvas.SetActive(false);
    }

    public void Restart()
    {
        Resume();
        Initiate.Fade(SceneManager.GetActiveScene().name, Color.black, 1.5f);
    }

    public void Menu()
    {
        print("Menu");
        Time.timeScale = 1;
        pause = false;
        Initiate.Fade("Menu", Color.black, 1.5f);
    }

    public void Suicide()
    {
        Time.timeScale = 1;
        pauseCanvas.SetActive(false);
        pause = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().KillPlayer();
    }
}
