/*
 * Fills menu labels with easter-egg and death counts read from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    [SerializeField]
    Text easterEggs_t, deaths_t;
    // Use this for initialization
    void Start()
    {
        easterEggs_t.text = PlayerPrefs.GetInt("EasterEggs").ToString() + "/10";
        // Pads to eight grouped digits: 1234 shows as 00,001,234.
        deaths_t.text = PlayerPrefs.GetInt("Deaths").ToString("00,000,000");
    }

}
