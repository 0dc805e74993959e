/*
 * Hides the cursor, fades to a configured scene or to Credits, and counts easter eggs in
 * PlayerPrefs.
 */
using UnityEngine;

public class EndSceneManager : MonoBehaviour {

    [SerializeField]
    private string SceneToGo;
    [SerializeField]
    private TextMesh levelText;
    [SerializeField]
    int easterEggs;
    int foundEggs;

    public void Start()
    {
        Cursor.visible = false;
    }
    public void GoToScene()
    {
        Initiate.Fade(SceneToGo, Color.black, 1);
    }
    public void Credits()
    {
        Initiate.Fade("Credits", Color.black, 3);
    }
    public void AddEasterEgg()
    {
        // Reads the stored count first so the increment builds on earlier sessions; the serialized
        // field's value is overwritten.
        easterEggs = PlayerPrefs.GetInt("EasterEggs");
        easterEggs++;
        PlayerPrefs.SetInt("EasterEggs", easterEggs);
    }

}
