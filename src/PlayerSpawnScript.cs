/*
 * Keeps a player in the scene: it spawns one at its own position in Start and points the
 * Cinemachine camera at it, and when no Player-tagged object exists it spawns one after
 * timeToSpawn seconds. It also saves and loads its own position in PlayerPrefs as the start point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class PlayerSpawnScript : MonoBehaviour
{

    [SerializeField]
    private GameObject player;
    [SerializeField]
    private CinemachineVirtualCamera cCamera;
    [SerializeField]
    private float timeToSpawn;

    void Start()
    {
        Instantiate(player, gameObject.transform.localPosition, Quaternion.identity);
         cCamera.Follow = GameObject.FindGameObjectWithTag("Player").transform;
       
    }

    // Update is called once per frame
    void Update()
    {
        CheckForPlayer();
    }

    void CheckForPlayer()
    {
        
        // Runs every frame while no player exists, so one coroutine starts per frame; the check in
        // SpawnPlayer lets only the first one spawn.
        if(GameObject.FindGameObjectWithTag("Player") == null)
        {
            // Each such frame starts another coroutine; the repeat check in SpawnPlayer lets only
            // the first one spawn.
            StartCoroutine(SpawnPlayer());
        }
    }

    IEnumerator SpawnPlayer()
    {
        yield return new WaitForSeconds(timeToSpawn);
        if (GameObject.FindGameObjectWithTag("Player") == null)
        {
            // Moving the prefab itself makes the Instantiate below place the copy at the spawn
            // point.
            player.transform.position = gameObject.transform.localPosition;
            Instantiate(player);
            // The new instance is found by the "(Clone)" suffix Unity adds to copies.
            cCamera.Follow = GameObject.Find(player.name + "(Clone)").transform;
        }
    }

    public void SavePosition()
    {
        PlayerPrefs.SetFloat("StartPositionX", gameObject.transform.position.x);
        PlayerPrefs.SetFloat("StartPositionY", gameObject.transform.position.y);
    }

    public void LoadPosition()
    {
        // Missing keys read as 0, so with nothing saved the spawn point moves to the origin.
        gameObject.transform.position = new Vector2(PlayerPrefs.GetFloat("StartPositionX"), PlayerPrefs.GetFloat("StartPositionY"));
    }
}
