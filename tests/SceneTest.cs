// Test helpers: each test starts on a clean scene and builds its objects in code, fields filled
// with Set, as the level's scene file would.
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for scene tests: the constructor clears saved preferences, resets the engine to "Dungeon_1"
/// and unpauses, so every test starts from the same state, and the helpers then build objects in
/// code, filling private fields through Set. Spawn assembles the player, camera and spawn point,
/// while PressureButton builds a button. Tests run one at a time because they share the active
/// scene and static state.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Engine.Reset("Dungeon_1");
        // PauseScript.pause is static, so a test that paused the game would otherwise leave the
        // next one paused.
        PauseScript.pause = false;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Returns null when nothing tagged "Player" exists yet, for example before Spawn has run or
    /// the spawn has placed the player.
    /// </summary>
    protected static GameObject Hero => GameObject.FindGameObjectWithTag("Player");

    protected static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y);
        return g;
    }

    protected static Collider2D Box(string name = "Crate", string tag = "Untagged") => Obj(name, tag).AddComponent<BoxCollider2D>();

    /// <summary>Counts the scene's objects of that name (renaming each one found).</summary>
    protected static int Count(string name)
    {
        int n = 0;
        // Each found object is renamed so the next Find skips it: three "Coin" objects give 3 and
        // are then all named "counted", so a second Count of "Coin" returns 0.
        for (GameObject g; (g = GameObject.Find(name)) != null; n++)
            g.name = "counted";
        return n;
    }

    protected static ButtonScript PressureButton(bool canPressedLots = true)
    {
        var button = Obj("Button").AddComponent<ButtonScript>();
        button.gameObject.AddComponent<Animator>();
        button.canPressedLots = canPressedLots;
        // Two separate AudioSources on the same object, one for each field.
        return button.Set("enableAudio", button.gameObject.AddComponent<AudioSource>())
            .Set("disableAudio", button.gameObject.AddComponent<AudioSource>());
    }

    /// <summary>Something tagged tag entering (or leaving) the button's trigger.</summary>
    protected static void Press(ButtonScript button, bool enter = true, string tag = "Untagged") =>
        button.gameObject.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", Box("Crate", tag));

    /// <summary>A camera, a virtual camera and a spawn with the player prefab, as a level has.</summary>
    protected static PlayerSpawnScript Spawn(float x = 0, float y = 0, float timeToSpawn = 1)
    {
        Obj("Main Camera", "MainCamera").AddComponent<ShakeCameraScript>();
        var player = Engine.Prefab("Player");
        // The tag lets Hero find this player.
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<BoxCollider2D>();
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
        // The spawn sits at (x, y) and holds the player and the virtual camera.
        return Obj("Spawn", "Spawn", x, y).AddComponent<PlayerSpawnScript>()
            .Set("player", player)
            .Set("cCamera", new GameObject("CM vcam").AddComponent<CinemachineVirtualCamera>())
            .Set("timeToSpawn", timeToSpawn);
    }
}
