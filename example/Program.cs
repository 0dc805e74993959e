// The start: builds a small "Dungeon_1" level in code, as its scene file would (scene files are
// not part of the project), and plays it through the engine stand-in, doing the host's part:
// frames, input, and the contacts that the physics engine would report.
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

// Builds one level's objects by hand, runs a few frames so the scripts wake and place a player,
// then drives that player through set moments and prints the state after each: landing, walking
// right, jumping, touching the spikes, waiting and entering the door. Contacts are delivered with
// SendMessage because nothing simulates physics. Each moment starts from the state the previous
// one left. The hero is looked up again after the wait, because the earlier reference can by then
// be a destroyed object. Saved prefs are cleared first, so the printed Deaths and Level values
// come from this run alone.
PlayerPrefs.DeleteAll();
Engine.Reset("Dungeon_1");

new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<ShakeCameraScript>();
var virtualCamera = new GameObject("CM vcam").AddComponent<CinemachineVirtualCamera>();

// Engine.Prefab marks the player as an asset, so it gets no frames and the finders never return
// it. The live player is the copy made by Instantiate, named Player(Clone), which is why the hero
// is looked up by tag.
var player = Engine.Prefab("Player");
player.tag = "Player";
player.AddComponent<SpriteRenderer>();
player.AddComponent<BoxCollider2D>();
// The detector is a child of the prefab, so copying the player copies it too, and the groundDetec
// reference set below is remapped to the copy's own child.
var feet = new GameObject("GroundDetector");
feet.transform.SetParent(player.transform);
feet.AddComponent<GoundDetecScript>().Set("fallAudio", feet.AddComponent<AudioSource>());
player.AddComponent<PlayerScript>()
    .Set("rb2d", player.AddComponent<Rigidbody2D>())
    .Set("animator", player.AddComponent<Animator>())
    .Set("jumpAudio", player.AddComponent<AudioSource>())
    .Set("smokeParticle", player.AddComponent<ParticleSystem>())
    .Set("bloodParticle", Engine.Prefab("Blood").AddComponent<ParticleSystem>())
    .Set("deadIcon", Engine.Prefab("DeadIcon"))
    .Set("groundDetec", feet)
    .Set("moveSpeed", 5f)
    .Set("jumpForce", 8f);

var spawn = new GameObject("Spawn") { tag = "Spawn" };
spawn.AddComponent<PlayerSpawnScript>().Set("player", player).Set("cCamera", virtualCamera).Set("timeToSpawn", 1f);
var ground = new GameObject("Ground") { tag = "Ground" }.AddComponent<BoxCollider2D>();
var levelText = new GameObject("LevelText").AddComponent<TextMesh>();
new GameObject("SceneManager").AddComponent<SceneManagerScript>().Set("SceneToGo", "Dungeon_2").Set("levelText", levelText);

var checkPoint = new GameObject("CheckPoint");
checkPoint.transform.position = new Vector3(3, 0);
checkPoint.AddComponent<SpriteRenderer>();
checkPoint.AddComponent<BoxCollider2D>().isTrigger = true;
var checkPointText = new GameObject("CheckPointText");
checkPointText.SetActive(false);
checkPoint.AddComponent<CheckPointScript>().Set("checkPointText", checkPointText);

var spikes = new GameObject("Spikes") { tag = "Enemy" }.AddComponent<BoxCollider2D>();
var door = new GameObject("Door");
door.AddComponent<BoxCollider2D>().isTrigger = true;
door.AddComponent<DoorScript>();

// 0.1 s at FixedStep 0.02 is Math.Round(5), that is five frames.
Engine.Run(0.1f);
var hero = GameObject.FindGameObjectWithTag("Player");
Console.WriteLine($"Spawned {hero.name} at {hero.transform.position}; the camera follows {virtualCamera.Follow.gameObject.name}; " +
    $"\"Level\" saved as {PlayerPrefs.GetString("Level")}, level text \"{levelText.text}\"");

var detector = hero.GetComponentInChildren<GoundDetecScript>();
// Stands in for the physics engine reporting the trigger; Engine.Call passes the collider to a
// one-parameter OnTriggerEnter2D.
detector.gameObject.SendMessage("OnTriggerEnter2D", ground);
Engine.Run(0.1f);
Console.WriteLine($"Landed: on ground {detector.ground}, animation {hero.GetComponent<Animator>().state}, smoke playing {hero.GetComponent<ParticleSystem>().isPlaying}");

Input.SetButton("Right", true);
// Single fixed steps, so the loop ends in the first frame whose position is past x = 3 + 2 = 5.
while (hero.transform.position.x <= checkPoint.transform.position.x + 2)
    Engine.Step(Engine.FixedStep);
Input.SetButton("Right", false);
Console.WriteLine($"Held Right past the checkpoint: player at {hero.transform.position}, animation {hero.GetComponent<Animator>().state}, " +
    $"spawn moved to {spawn.transform.position}, checkpoint text shown {checkPointText.activeSelf}");

// Jump is down for exactly one frame, then released.
Input.SetButton("Jump", true);
Engine.Step(Engine.FixedStep);
Input.SetButton("Jump", false);
Console.WriteLine($"Jumped: velocity {hero.GetComponent<Rigidbody2D>().velocity}, double jump ready {hero.GetComponent<PlayerScript>().doubleJump}");

hero.SendMessage("OnTriggerEnter2D", spikes);
Engine.Step(Engine.FixedStep);
// hero == null goes through Object's ==, which counts a destroyed object as null.
Console.WriteLine($"Touched the spikes: player gone {hero == null}, blood at {GameObject.Find("Blood(Clone)").transform.position}, " +
    $"\"Deaths\" now {PlayerPrefs.GetInt("Deaths")}");

// 1.2 s is 60 frames, longer than the 1 s given as timeToSpawn.
Engine.Run(1.2f);
hero = GameObject.FindGameObjectWithTag("Player");
Console.WriteLine($"Respawned {hero.name} at {hero.transform.position}; the camera follows it {virtualCamera.Follow == hero.transform}");

door.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
// A scene load asked for during a frame takes effect at that frame's end, so one Step must run
// before the active scene is read.
Engine.Step(Engine.FixedStep);
Console.WriteLine($"Walked into the door: active scene now {SceneManager.GetActiveScene().name}");
