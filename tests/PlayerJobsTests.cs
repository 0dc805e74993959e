/*
 * Checks the player, spawn, checkpoint, scene-flow, menu, pause, easter-egg and ending scripts.
 * Each test builds a small scene, feeds input through Input.SetButton, Input.touchCount and sent
 * messages, and steps the engine. Saved progress lives in PlayerPrefs under keys such as Deaths,
 * Level, EasterEggs and Tutorial; tests set these before Engine.Reset and read them back
 * afterwards. Scene changes are mostly read from Scene after one more fixed step. As in the level
 * tests, event times are placed by checks just before and just after them.
 */
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerJobsTests : SceneTest
{
    [Fact]
    public void RunAndJump()
    {
        // After spawning and 0.1 s in the air the animator is OnAir. A Ground collider touching
        // the feet then sets ground, plays the feet's landing sound and the hero's particles, and
        // switches the animator to Idle.
        Spawn();
        Engine.Run(0.1f);
        var feet = Hero.GetComponentInChildren<GoundDetecScript>();
        var animator = Hero.GetComponent<Animator>();
        Assert.Equal("OnAir", animator.state);

        var ground = Box("Ground", "Ground");
        feet.gameObject.SendMessage("OnTriggerEnter2D", ground);
        Engine.Run(0.04f);
        Assert.True(feet.ground && feet.GetComponent<AudioSource>().isPlaying && Hero.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("Idle", animator.state);

        // Holding Right for 1 s moves the hero to x 5, a run speed of 5 units per second; Left for
        // 0.4 s then takes 2 back, to x 3, and flips the sprite.
        Input.SetButton("Right", true);
        Engine.Run(1);
        Assert.Equal(5, Hero.transform.position.x, 3);
        Assert.Equal("Run", animator.state);
        Input.SetButton("Right", false);
        Input.SetButton("Left", true);
        Engine.Run(0.4f);
        Input.SetButton("Left", false);
        Assert.Equal(3, Hero.transform.position.x, 3);
        Assert.True(Hero.GetComponent<SpriteRenderer>().flipX);

        // On the ground, Jump sets velocity to exactly (0, 8), arms doubleJump and plays the jump
        // sound.
        Input.SetButton("Jump", true);
        Engine.Step(Engine.FixedStep);
        var player = Hero.GetComponent<PlayerScript>();
        Assert.Equal(new Vector2(0, 8), Hero.GetComponent<Rigidbody2D>().velocity);
        Assert.True(player.doubleJump && Hero.GetComponent<AudioSource>().isPlaying);

        // Jump must be released and pressed again, since holding it adds no new press and a press
        // counts as down only in the frame after SetButton. With the feet off the ground, this
        // second jump uses up the double jump and clears doubleJump.
        Input.SetButton("Jump", false);
        feet.gameObject.SendMessage("OnTriggerExit2D", ground);
        Input.SetButton("Jump", true);
        Engine.Run(0.04f);
        Assert.False(feet.ground || player.doubleJump);
        Assert.Equal("OnAir", animator.state);
        var body = Hero.GetComponent<Rigidbody2D>();
        // Velocity is zeroed so that a third jump would show. A release and press in the same
        // frame still counts as a new press, yet with the double jump spent the velocity stays
        // zero.
        body.velocity = new Vector2();
        Input.SetButton("Jump", false);
        Input.SetButton("Jump", true);
        Engine.Step(Engine.FixedStep);
        Assert.Equal(new Vector2(), body.velocity);
    }

    [Fact]
    public void EnemyContactKillsAndCountsDeaths()
    {
        // Deaths is set to 41 first, so the kill can be seen to add exactly one.
        PlayerPrefs.SetInt("Deaths", 41);
        Spawn(2, 1);
        Engine.Run(0.1f);
        var player = Hero;
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // Touching an object tagged Enemy destroys the hero within one step and leaves Blood and
        // DeadIcon clones at its position of (2, 1); the camera is moved off zero and is back
        // there within 0.1 s.
        player.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("Spikes", "Enemy")));
        Engine.Step(Engine.FixedStep);
        Assert.True(player == null);
        Assert.Equal(42, PlayerPrefs.GetInt("Deaths"));
        Assert.Equal(new Vector3(2, 1), GameObject.Find("Blood(Clone)").transform.position);
        Assert.Equal(new Vector3(2, 1), GameObject.Find("DeadIcon(Clone)").transform.position);
        Assert.NotEqual(Vector3.zero, camera.position);
        Engine.Run(0.1f);
        Assert.Equal(Vector3.zero, camera.position);
    }

    [Fact]
    public void EveryEnemyContactKillsAndOthersDoNot()
    {
        // timeToSpawn 0.1 puts each respawn inside the 0.2 s runs below, so Hero is a new player
        // on each pass of the loop.
        Spawn(timeToSpawn: 0.1f);
        Engine.Run(0.1f);
        var enemy = Obj("Enemy", "Enemy");
        var acid = Obj("Acid").AddComponent<AcidDropScript>();
        var flame = Obj("Flame").AddComponent<FlameThrowerParticles>();
        // A collision with a plain rock, a particle hit from an untagged object and an acid drop
        // hitting something other than the player all leave the hero alive.
        Hero.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("Rock")));
        Hero.SendMessage("OnParticleCollision", Obj("Smoke"));
        acid.gameObject.SendMessage("OnParticleCollision", Obj("Rat"));
        Engine.Step(Engine.FixedStep);
        Assert.True(Hero != null);
        // The four ways an enemy kills: its trigger collider, its particles, an acid drop's
        // particles and a flame thrower's particles hitting the player.
        Action<GameObject>[] kills =
        {
            player => player.SendMessage("OnTriggerEnter2D", enemy.AddComponent<BoxCollider2D>()),
            player => player.SendMessage("OnParticleCollision", enemy),
            player => acid.gameObject.SendMessage("OnParticleCollision", player),
            player => flame.gameObject.SendMessage("OnParticleCollision", player),
        };
        foreach (var kill in kills)
        {
            var player = Hero;
            kill(player);
            Engine.Run(0.2f);
            Assert.True(player == null);
        }
        // Four kills give a Deaths count of 4.
        Assert.Equal(4, PlayerPrefs.GetInt("Deaths"));
    }

    [Fact]
    public void SpawnRespawnAndTorch()
    {
        // The spawn at (2, 1) places the hero there, points the Cinemachine camera's Follow at it
        // and moves the torch to it.
        var spawn = Spawn(2, 1);
        var torch = Obj("Torch").AddComponent<PlayerTorch>();
        var follow = Object.FindObjectOfType<CinemachineVirtualCamera>();
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(2, 1), Hero.transform.position);
        Assert.Equal(Hero.transform, follow.Follow);
        Assert.Equal(new Vector3(2, 1), torch.transform.position);

        // SavePosition stores (2, 1), so moving the spawn afterwards does not change what
        // LoadPosition restores at the end.
        spawn.SavePosition();
        Object.Destroy(Hero);
        spawn.transform.position = new Vector3(5, 5);
        // With the hero destroyed, no new one exists at 0.9 s and exactly one Player clone exists
        // at 1.1 s. One more step puts it at the spawn's new (5, 5) and binds the camera and torch
        // to it again.
        Engine.Run(0.9f);
        Assert.Null(Hero);
        Engine.Run(0.2f);
        Assert.Equal(1, Count("Player(Clone)"));
        Engine.Step(Engine.FixedStep);
        Assert.Equal(new Vector3(5, 5), Hero.transform.position);
        Assert.Equal(Hero.transform, follow.Follow);
        Assert.Equal(new Vector3(5, 5), torch.transform.position);

        spawn.LoadPosition();
        Assert.Equal(new Vector3(2, 1), spawn.transform.position);
    }

    /// <summary>
    /// Checkpoint at x 10 with a trigger collider, a hidden text object and the objects it shows
    /// once reached.
    /// </summary>
    static CheckPointScript CheckPoint(out GameObject text, params GameObject[] active)
    {
        var checkPoint = Obj("CheckPoint", x: 10);
        checkPoint.AddComponent<SpriteRenderer>();
        checkPoint.AddComponent<BoxCollider2D>().isTrigger = true;
        text = Obj("CheckPointText");
        text.SetActive(false);
        return checkPoint.AddComponent<CheckPointScript>().Set("checkPointText", text).Set("active", active);
    }

    [Fact]
    public void CheckPointMovesSpawnAndShowsItsObjects()
    {
        var spawn = Spawn();
        var shown = Obj("Torches");
        shown.SetActive(false);
        var gone = Obj("Wall");
        var checkPoint = CheckPoint(out var text, shown).Set("destroy", new[] { gone });
        var sprite = checkPoint.GetComponent<SpriteRenderer>();
        // Before the hero arrives, the checkpoint's sprite, text and shown objects are all off and
        // the spawn has not moved.
        Engine.Run(0.1f);
        Assert.False(sprite.enabled || text.activeSelf || shown.activeSelf);
        Assert.Equal(Vector3.zero, spawn.transform.position);

        // Entering the box moves the spawn to (11, -0.5), not to the hero's (11, 0.5). The
        // collider stops being a trigger, so the checkpoint becomes solid; the text and shown
        // objects appear and the objects in destroy are gone.
        Hero.transform.position = new Vector3(11, 0.5f);
        Engine.Step(Engine.FixedStep);
        Assert.Equal(new Vector3(11, -0.5f), spawn.transform.position);
        Assert.False(checkPoint.GetComponent<Collider2D>().isTrigger);
        Assert.True(text.activeSelf && shown.activeSelf && gone == null);

        // After that, the sprite shows only while the hero's collision lasts.
        checkPoint.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Hero));
        Assert.True(sprite.enabled);
        checkPoint.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(Hero));
        Assert.False(sprite.enabled);
    }

    /// <summary>
    /// Spawn x becomes 11 and the text shows only when x is strictly between 10.5 and 12 and y
    /// strictly between -1 and 1; the cases at 10.5, 12 and y ±1 sit on the edges and do not count.
    /// </summary>
    [Theory]
    [InlineData(10.5f, 0, false)]
    [InlineData(10.6f, 0.9f, true)]
    [InlineData(11.9f, -0.9f, true)]
    [InlineData(12, 0, false)]
    [InlineData(11, 1, false)]
    [InlineData(11, -1, false)]
    public void CheckPointBoxEdges(float x, float y, bool moves)
    {
        var spawn = Obj("Spawn", "Spawn", 0, 5);
        Obj("Player", "Player", x, y);
        CheckPoint(out var text);
        Engine.Run(0.04f);
        Assert.Equal(moves, spawn.transform.position.x == 11);
        Assert.Equal(moves, text.activeSelf);
    }

    /// <summary>
    /// sceneToGo defaults to empty for managers that only save or show progress.
    /// </summary>
    static SceneManagerScript Manager(out TextMesh levelText, string sceneToGo = "")
    {
        levelText = Obj("LevelText").AddComponent<TextMesh>();
        return Obj("SceneManager").AddComponent<SceneManagerScript>().Set("SceneToGo", sceneToGo).Set("levelText", levelText);
    }

    [Fact]
    public void SavingNewGameAndDoors()
    {
        // Starting in Dungeon_3 saves it as Level and shows it in levelText; each AddEasterEgg
        // adds one to EasterEggs.
        Engine.Reset("Dungeon_3");
        var manager = Manager(out var levelText, "Dungeon_4");
        var door = Obj("Door").AddComponent<DoorScript>();
        Engine.Run(0.04f);
        Assert.Equal("Dungeon_3", PlayerPrefs.GetString("Level"));
        Assert.Equal("Dungeon_3", levelText.text);
        manager.AddEasterEgg();
        manager.AddEasterEgg();
        Assert.Equal(2, PlayerPrefs.GetInt("EasterEggs"));
        // A Player entering the door's trigger loads the manager's SceneToGo.
        door.gameObject.SendMessage("OnTriggerEnter2D", Box("Player", "Player"));
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Dungeon_4", Scene);

        // In the Menu scene the manager leaves Level as it is and shows the saved Dungeon_3;
        // NewGame loads Dungeon_1 and saves that as Level.
        Engine.Reset("Menu");
        manager = Manager(out levelText);
        Engine.Run(0.04f);
        Assert.Equal("Dungeon_3", levelText.text);
        manager.NewGame();
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Dungeon_1", Scene);
        Assert.Equal("Dungeon_1", PlayerPrefs.GetString("Level"));
    }

    [Fact]
    public void ContinueWithNoSavedLevelStartsNewGame()
    {
        Engine.Reset("Menu");
        var manager = Manager(out _);
        Engine.Run(0.04f);
        // With no Level saved, LoadLevel falls back to a new game: Dungeon_1, which it also saves
        // as Level.
        manager.LoadLevel();
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Dungeon_1", Scene);
        Assert.Equal("Dungeon_1", PlayerPrefs.GetString("Level"));
    }

    /// <summary>
    /// The menu button runs its function when the pressure button it watches is pressed.
    /// </summary>
    static ButtonScript MenuButton(string function)
    {
        var button = PressureButton();
        Obj("MenuButton").AddComponent<MenuButtonsScript>().Set("button", button.gameObject).Set("function", function);
        return button;
    }

    [Fact]
    public void MenuShowsCountsAndContinues()
    {
        // Progress is saved before the scene reset, and the menu then reads it.
        PlayerPrefs.SetInt("EasterEggs", 3);
        PlayerPrefs.SetInt("Deaths", 42);
        PlayerPrefs.SetString("Level", "Dungeon_2");
        PlayerPrefs.SetFloat("StartPositionX", 7);
        PlayerPrefs.SetFloat("StartPositionY", 1);
        Engine.Reset("Menu");
        Manager(out _);
        var spawn = Spawn();
        Text eggs = Obj("Eggs").AddComponent<Text>(), deaths = Obj("Deaths").AddComponent<Text>();
        Obj("Menu").AddComponent<MenuScript>().Set("easterEggs_t", eggs).Set("deaths_t", deaths);
        var version = Obj("Version").AddComponent<Text>();
        version.gameObject.AddComponent<GameVersion>();
        var button = MenuButton("Continue");
        Engine.Run(0.04f);
        // Eggs show as found out of 10. Deaths are zero-padded to eight digits with comma groups,
        // so 42 becomes 00,000,042. The version text is Application.version after a "Version: "
        // prefix, read from the calling assembly's informational version up to any '+'.
        Assert.Equal("3/10", eggs.text);
        Assert.Equal("00,000,042", deaths.text);
        Assert.Equal("Version: 1.0", version.text);

        // Continue loads the saved Level and moves the spawn to the saved StartPositionX and
        // StartPositionY, (7, 1).
        Press(button);
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Dungeon_2", Scene);
        Assert.Equal(new Vector3(7, 1), spawn.transform.position);
    }

    /// <summary>
    /// Each function's scene after the press and whether Application.Quit was asked for; Exit and
    /// Options stay in Menu.
    /// </summary>
    [Theory]
    [InlineData("NewGame", "Dungeon_1", false)]
    [InlineData("Credits", "Credits", false)]
    [InlineData("Exit", "Menu", true)]
    [InlineData("Options", "Menu", false)]
    public void MenuButtonFunctions(string function, string scene, bool quits)
    {
        Engine.Reset("Menu");
        Manager(out _);
        var button = MenuButton(function);
        Engine.Run(0.04f);
        Press(button);
        Engine.Step(Engine.FixedStep);
        Assert.Equal(scene, Scene);
        Assert.Equal(quits, Application.quitRequested);
    }

    /// <summary>
    /// A layout with three child Buttons and a hidden canvas; the pause script collects the
    /// layout's buttons.
    /// </summary>
    static PauseScript Pause(out GameObject canvas)
    {
        var layout = Obj("Layout").AddComponent<VerticalLayoutGroup>();
        for (int i = 0; i < 3; i++)
            Obj("Button").AddComponent<Button>().transform.SetParent(layout.transform);
        canvas = Obj("PauseCanvas");
        canvas.SetActive(false);
        return Obj("Pause").AddComponent<PauseScript>().Set("layOut", layout).Set("pauseCanvas", canvas);
    }

    [Fact]
    public void PauseResumeSuicideMenuRestart()
    {
        Engine.Reset("Dungeon_2");
        Spawn();
        var pause = Pause(out var canvas);
        var platform = Obj("Platform", y: -0.3f).AddComponent<BoxCollider2D>();
        platform.gameObject.AddComponent<JumpPlatformsScript>();
        Engine.Run(0.04f);
        Assert.Equal(3, pause.buttons.Length);

        // Pausing shows the canvas, sets the static pause flag and sets timeScale to 0, and
        // holding Down meanwhile does not drop the player through the platform; Resume undoes all
        // three.
        pause.Pause();
        Input.SetButton("Down", true);
        Engine.Step(Engine.FixedStep);
        Assert.True(canvas.activeSelf && PauseScript.pause && platform.enabled);
        Assert.Equal(0, Time.timeScale);
        pause.Resume();
        Input.SetButton("Down", false);
        Assert.False(canvas.activeSelf || PauseScript.pause);
        Assert.Equal(1, Time.timeScale);

        pause.Pause();
        var player = Hero;
        // Suicide from the pause menu kills the hero and also unpauses.
        pause.Suicide();
        Engine.Step(Engine.FixedStep);
        Assert.True(player == null && !canvas.activeSelf && !PauseScript.pause && Time.timeScale == 1);

        pause.Pause();
        // Menu unpauses and loads the Menu scene.
        pause.Menu();
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Menu", Scene);
        Assert.True(!PauseScript.pause && Time.timeScale == 1);

        // A new pause object is needed after the scene change. Restart reloads the current scene,
        // now Menu, which destroys the pause object, and restores timeScale to 1.
        pause = Pause(out _);
        Engine.Step(Engine.FixedStep);
        pause.Pause();
        pause.Restart();
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Menu", Scene);
        Assert.True(pause == null && Time.timeScale == 1);
    }

    [Fact]
    public void PauseFreezesCoroutinesAndFixedUpdate()
    {
        var pause = Pause(out _);
        // The one step before pausing turns the roll platform by 1.8 degrees, which is 90 degrees
        // per second over the step, to 358.2. The paused second adds no rotation, and the 0.5 s
        // drip wait does not run out during it.
        var roll = Obj("Roll").AddComponent<RollPlatformScript>().Set("rollSpeed", 90f);
        var site = Obj("Site").AddComponent<AudioSource>();
        Obj("Drips").AddComponent<ParticleAudioScript>().Set("audioSite", site.gameObject).Set("timeToWait", 0.5f);
        Engine.Step(Engine.FixedStep);
        pause.Pause();
        Engine.Run(1);
        Assert.Equal(358.2f, roll.transform.eulerAngles.z, 2);
        Assert.False(site.isPlaying);
        // After Resume, 0.6 s finishes the drip wait and the platform turns on past 358.
        pause.Resume();
        Engine.Run(0.6f);
        Assert.True(site.isPlaying);
        Assert.True(roll.transform.eulerAngles.z < 358);
    }

    /// <summary>
    /// An egg with its id, the parent that takes its fireworks and a hidden FireWorks child.
    /// </summary>
    static EasterEggScript Egg(string id, GameObject parent, out GameObject fireWorks)
    {
        var egg = Obj("Egg " + id);
        fireWorks = Obj("FireWorks");
        fireWorks.transform.SetParent(egg.transform);
        fireWorks.SetActive(false);
        return egg.AddComponent<EasterEggScript>().Set("id", id).Set("parent", parent.transform).Set("fireWorks", fireWorks);
    }

    [Fact]
    public void EasterEggsCounterAndEndScene()
    {
        // An Egg2 value of -1 marks that egg as already found, so it starts inactive.
        PlayerPrefs.SetInt("Egg2", -1);
        Manager(out _);
        var parent = Obj("Parent");
        var egg = Egg("Egg1", parent, out var fireWorks);
        var found = Egg("Egg2", parent, out _);
        Engine.Run(0.04f);
        Assert.True(egg.gameObject.activeSelf && !found.gameObject.activeSelf);

        // The player touching the egg moves the fireworks to the parent and shows them, hides the
        // egg, adds one to EasterEggs and stores -1 under the egg's id.
        egg.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("Player", "Player")));
        Assert.Equal(parent.transform, fireWorks.transform.parent);
        Assert.True(fireWorks.activeSelf && !egg.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("EasterEggs"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Egg1"));
        // The egg is destroyed between 4.9 and 5.1 s, while the fireworks survive because they are
        // no longer its child.
        Engine.Run(4.9f);
        Assert.True(egg != null);
        Engine.Run(0.2f);
        Assert.True(egg == null && fireWorks != null);

        // EndSceneManager hides the cursor on its first step; AddEasterEgg adds one egg, GoToScene
        // loads SceneToGo, and Credits loads the Credits scene.
        var end = Obj("End").AddComponent<EndSceneManager>().Set("SceneToGo", "Extra");
        Engine.Step(Engine.FixedStep);
        Assert.False(Cursor.visible);
        end.AddEasterEgg();
        Assert.Equal(2, PlayerPrefs.GetInt("EasterEggs"));
        end.GoToScene();
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Extra", Scene);
        end = Obj("End").AddComponent<EndSceneManager>();
        end.Credits();
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Credits", Scene);

        Engine.Reset("Extra");
        var counter = Obj("Counter").AddComponent<Text>();
        counter.gameObject.AddComponent<EasterEggsCounter>();
        // The counter shows the stored 2 of 10 and moves on to Credits between 32.9 and 33.1 s.
        Engine.Run(32.9f);
        Assert.Equal("You found 2 of 10", counter.text);
        Assert.Equal("Extra", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Credits", Scene);
    }

    static EndTriggersScript EndSceneTrigger(bool end, out AudioSource music)
    {
        var trigger = Obj("Trigger").AddComponent<EndTriggersScript>().Set("end", end);
        music = Obj("Music").AddComponent<AudioSource>();
        music.enabled = false;
        music.transform.SetParent(trigger.transform);
        return trigger;
    }

    [Fact]
    public void EndTriggers()
    {
        // With all 10 eggs, the player reaching the end trigger goes to Extra.
        PlayerPrefs.SetInt("EasterEggs", 10);
        var end = Obj("EndTrigger").AddComponent<EndTriggerScript>();
        Engine.Step(Engine.FixedStep);
        end.gameObject.SendMessage("OnTriggerEnter2D", Box("Player", "Player"));
        Engine.Step(Engine.FixedStep);
        Assert.Equal("Extra", Scene);

        // A trigger with end set enables its child music on contact and loads Credits between 1.9
        // and 2.1 s later.
        var trigger = EndSceneTrigger(true, out var music);
        Engine.Step(Engine.FixedStep);
        trigger.gameObject.SendMessage("OnTriggerEnter2D", Box("Player", "Player"));
        Assert.True(music.enabled);
        Engine.Run(1.9f);
        Assert.Equal("Extra", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Credits", Scene);
    }

    [Fact]
    public void FewerThanTenEggsEndAndTriggerWithoutEndStays()
    {
        // With nine eggs a crate entering is ignored, and the trigger without end plays music but
        // the scene stays Dungeon_1 for 3 s. The player reaching the end trigger then goes to End
        // rather than Extra.
        PlayerPrefs.SetInt("EasterEggs", 9);
        var end = Obj("EndTrigger").AddComponent<EndTriggerScript>();
        var trigger = EndSceneTrigger(false, out var music);
        Engine.Step(Engine.FixedStep);
        end.gameObject.SendMessage("OnTriggerEnter2D", Box("Crate"));
        trigger.gameObject.SendMessage("OnTriggerEnter2D", Box("Player", "Player"));
        Engine.Run(3);
        Assert.True(music.enabled);
        Assert.Equal("Dungeon_1", Scene);
        end.gameObject.SendMessage("OnTriggerEnter2D", Box("Player", "Player"));
        Engine.Step(Engine.FixedStep);
        Assert.Equal("End", Scene);
    }

    [Fact]
    public void IntroTutorialCredits()
    {
        // Intro moves to Tutorial between 12.9 and 13.1 s; on a first run the tutorial stays and
        // stores Tutorial as 1.
        Engine.Reset("Intro");
        Obj("Intro").AddComponent<IntroScript>();
        Engine.Run(12.9f);
        Assert.Equal("Intro", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Tutorial", Scene);
        Obj("Tutorial").AddComponent<tutorialScript>();
        Engine.Run(0.04f);
        Assert.Equal("Tutorial", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

        Engine.Reset("Credits");
        // Credits scroll up at speed 2, reaching y 2 after 1 s, and go to Menu between 24.9 and
        // 25.1 s from the start.
        var credits = Obj("Credits").AddComponent<GameCreditsScript>().Set("speed", 2f);
        Engine.Run(1);
        Assert.Equal(2, credits.transform.position.y, 3);
        Engine.Run(23.9f);
        Assert.Equal("Credits", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Scene);
    }

    [Theory]
    [InlineData("Intro", "Tutorial")]
    [InlineData("Credits", "Menu")]
    public void TouchSkipsIntroAndCredits(string scene, string next)
    {
        Engine.Reset(scene);
        if (scene == "Intro")
            Obj(scene).AddComponent<IntroScript>();
        else
            Obj(scene).AddComponent<GameCreditsScript>();
        Engine.Step(Engine.FixedStep);
        Assert.Equal(scene, Scene);
        // One touch skips to the next scene within a single step.
        Input.touchCount = 1;
        Engine.Step(Engine.FixedStep);
        Assert.Equal(next, Scene);
    }

    /// <summary>
    /// Once Tutorial is 1, a later run goes straight to Menu; with test set, the tutorial stays and
    /// does not store the flag.
    /// </summary>
    [Theory]
    [InlineData(1, false, "Menu", 1)]
    [InlineData(0, true, "Tutorial", 0)]
    public void TutorialLaterRunOrTestRun(int tutorial, bool test, string scene, int stored)
    {
        PlayerPrefs.SetInt("Tutorial", tutorial);
        Engine.Reset("Tutorial");
        Obj("Tutorial").AddComponent<tutorialScript>().Set("test", test);
        Engine.Run(0.04f);
        Assert.Equal(scene, Scene);
        Assert.Equal(stored, PlayerPrefs.GetInt("Tutorial"));
    }
}
