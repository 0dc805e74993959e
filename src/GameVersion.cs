/*
 * Shows the application version string in this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameVersion : MonoBehaviour {
    Text gameVersion;
	void Start () {
        gameVersion = gameObject.GetComponent<Text>();
        gameVersion.text = "Version: " + Application.version;
	}
	

}
