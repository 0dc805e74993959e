using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles scene changes and saving progress in PlayerPrefs under "Level" and "EasterEggs".
/// </summary>
public class SceneManagerScript : MonoBehaviour
{
    [SerializeField]
    private string SceneToGo;
    [SerializeField]
    private TextMesh levelText;
    [SerializeField]
    private int easterEggs;
 
    public void Start()
    {
        
        print(SceneManager.GetActiveScene().name);
        // Every scene except Menu and Tutorial saves itself as the level to continue from.
        if (SceneManager.GetActiveScene().name != "Menu" && SceneManager.GetActiveScene().name != "Tutorial")
        {
            Savelevel();
        }
        // GetString returns an empty string for a missing key, never null, so the null check of
        // levelText.text in ContinueGame never matches.
        levelText.text = PlayerPrefs.GetString("Level");
        if (levelText.text == "")
            levelText.gameObject.SetActive(false);
        else
            levelText.gameObject.SetActive(true);
    }

    public void GoToScene()
    {
        Initiate.Fade(SceneToGo, Color.black, 1f);
    }

    public void ContinueGame()
    {
        if (levelText.text == null)
            NewGame();
        print("Game Continued");
        GoToScene();
    }

    public void NewGame()
    {
        print("Creating new Game");
        PlayerPrefs.SetString("Level", "Dungeon_1");
        LoadLevel();
    }

    public void Savelevel()
    {
        PlayerPrefs.SetString("Level", SceneManager.GetActiveScene().name);
        print("Scene Saved");
    }

    /// <summary>
    /// With no saved level, LoadLevel starts a new game; otherwise it goes to ContinueGame.
    /// NewGame saves "Dungeon_1" before it calls LoadLevel, so it goes on to ContinueGame.
    /// </summary>
    public void LoadLevel()
    {
        SceneToGo = PlayerPrefs.GetString("Level");
        print("Scene Name: " + SceneToGo);
        if (SceneToGo == "")
            NewGame();
        else
            ContinueGame();
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void Credits()
    {
        Initiate.Fade("Credits", Color.black, 3f);
    }

    public void AddEasterEgg()
    {
        // Rereads the stored value, so the serialized field's value has no effect.
        easterEggs = PlayerPrefs.GetInt("EasterEggs");
        easterEggs += 1;
        PlayerPrefs.SetInt("EasterEggs", easterEggs);
    }

}
