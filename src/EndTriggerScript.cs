/*
 * When the player enters this trigger, fades to the Extra scene if at least ten easter eggs are
 * stored, otherwise to End.
 */
using UnityEngine;

public class EndTriggerScript : MonoBehaviour {
    AudioSource dragonAudio;
    int foundEggs;

    void Start () {
        dragonAudio = this.gameObject.GetComponentInChildren<AudioSource>();
	}
	
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            foundEggs = PlayerPrefs.GetInt("EasterEggs");
            // Ten matches the total shown by the other easter-egg displays.
            if (foundEggs >= 10)
            {
                Initiate.Fade("Extra", Color.black, 1);
            }
            else
            {
                Initiate.Fade("End", Color.black, 1);
            }
                  
        }
    }
}
