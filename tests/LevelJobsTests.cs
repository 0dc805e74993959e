/*
 * Drives the level scripts through the scene engine and checks their states at chosen times:
 * pressure buttons, timed traps, doors, moving hazards, bows, platforms, the rat, lights, audio
 * helpers and coroutine helpers. Each test builds its objects with the local factory helpers,
 * which set private fields through Set. It advances time with Engine.Step for one fixed step or
 * Engine.Run for a span. It reads results from components, animator state names and, through
 * reflection, private fields. Timed checks sit just before and just after the expected switch, so
 * a 1.9 then 2.1 pair places an event at about 2 seconds.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The static helpers below build a new object graph on each call, so no two tests share a trap,
/// button or sound.
/// </summary>
public class LevelJobsTests : SceneTest
{
    [Fact]
    public void PressureButtonFollowsWhatStandsOnIt()
    {
        // Forcing pressed to true first shows that one fixed step with nothing on the button
        // clears it and puts the animator in NoPressed.
        var button = PressureButton().Set("pressed", true);
        var animator = button.GetComponent<Animator>();
        Engine.Step(Engine.FixedStep);
        Assert.False(button.pressed);
        Assert.Equal("NoPressed", animator.state);
        // Once something stands on it, the next fixed step sets pressed, starts its AudioSource
        // and switches the animator to Pressed; releasing reverses both in one step.
        Press(button);
        Engine.Step(Engine.FixedStep);
        Assert.True(button.pressed && button.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Pressed", animator.state);
        Press(button, false);
        Engine.Step(Engine.FixedStep);
        Assert.False(button.pressed);
        Assert.Equal("NoPressed", animator.state);
    }

    [Fact]
    public void ButtonIgnoresEnemiesAndSingleUseStaysPressed()
    {
        var button = PressureButton(false);
        Engine.Step(Engine.FixedStep);
        // A body tagged Enemy does not press the button; no step comes between, so this reads the
        // state right after the contact.
        Press(button, tag: "Enemy");
        Assert.False(button.pressed);
        // Pressing and releasing before any step still leaves this button, built with false,
        // reporting pressed after the step.
        Press(button);
        Press(button, false);
        Engine.Step(Engine.FixedStep);
        Assert.True(button.pressed);
    }

    /// <summary>
    /// Each call makes its own AudioSource on a new object, so play counts stay separate per trap.
    /// </summary>
    static AudioSource Audio() => Obj("Audio").AddComponent<AudioSource>();

    /// <summary>
    /// Shared trap setup: every trap gets an Animator, a BoxCollider2D and the same timing of delay
    /// 1, timeToStart 1 and timeToDisable 2, which the TrapCycles table depends on.
    /// </summary>
    static T Trap<T>(ButtonScript button = null) where T : MonoBehaviour
    {
        var trap = Obj(typeof(T).Name);
        trap.AddComponent<Animator>();
        trap.AddComponent<BoxCollider2D>();
        var script = trap.AddComponent<T>().Set("delay", 1f).Set("timeToStart", 1f).Set("timeToDisable", 2f)
            .Set("disableAudio", Audio());
        // buttonActive is set only when a button is given; otherwise the trap runs on its own
        // timer.
        return button == null ? script : script.Set("buttonActive", button.gameObject);
    }

    /// <summary>
    /// Adds the particle system, light and sound that On(AcidTrapScript) reads to tell whether acid
    /// is flowing.
    /// </summary>
    static AcidTrapScript Acid(ButtonScript button = null) =>
        Trap<AcidTrapScript>(button).Set("acid", Obj("Acid").AddComponent<ParticleSystem>().gameObject)
            .Set("acidLight", Obj("Light")).Set("acidAudio", Audio());

    static flameThowerScript Flame(ButtonScript button = null) =>
        Trap<flameThowerScript>(button).Set("fire", Obj("Fire").AddComponent<ParticleSystem>().gameObject)
            .Set("lightFire", Obj("Light")).Set("fireAudio", Audio());

    /// <summary>
    /// Reads a private instance field by name through reflection and casts it with as, so a field
    /// of another type gives null, and a name with no such field makes GetField return null and the
    /// GetValue call throw.
    /// </summary>
    static T Get<T>(Component c, string field) where T : class =>
        c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(c) as T;

    /// <summary>
    /// Acid counts as on only when its particles play and its light object is active; flame counts
    /// as on when its fire particles play and the trap's collider is enabled.
    /// </summary>
    static bool On(AcidTrapScript acid) =>
        Get<GameObject>(acid, "acid").GetComponent<ParticleSystem>().isPlaying && Get<GameObject>(acid, "acidLight").activeSelf;

    static bool On(flameThowerScript flame) =>
        Get<GameObject>(flame, "fire").GetComponent<ParticleSystem>().isPlaying && flame.GetComponent<Collider2D>().enabled;

    /// <summary>
    /// Animator state, a space and the collider's enabled flag, such as "ActiveSpikes True", the
    /// form the tables compare against.
    /// </summary>
    static string State(Component trap) => trap.GetComponent<Animator>().state + " " + trap.GetComponent<Collider2D>().enabled;

    [Fact]
    public void TrapCycles()
    {
        var acid = Acid();
        var flame = Flame();
        var spikes = Trap<spikeTrapScript>().Set("deployAudio", Audio());
        var large = Trap<LargeSpikeTrapScript>().Set("deployAudio", Audio());
        var kill = Obj("Kill").AddComponent<BoxCollider2D>();
        var platform = Trap<SpikePlatformScript>().Set("deployAudio", Audio()).Set("killCol", kill);
        // Each row gives a time since the start and the states expected then. Acid and flame start
        // between 1.9 and 2.1 s. The spike traps disable by 3.1, deploy by 4.1 and disable again
        // by 6.1. The platform column reads the separate kill collider rather than the trap's own.
        var expected = new[]
        {
            (1.9f, false, "DisableSpikes False", "Idle True", "IdleSpikePlatform True"),
            (2.1f, true, "DisableSpikes False", "Idle True", "IdleSpikePlatform True"),
            (3.1f, true, "DisableSpikes False", "DisableLargeSpikes False", "DisableSpikePlatform False"),
            (4.1f, false, "ActiveSpikes True", "ActiveLargeSpikes True", "ActiveSpikePlatform True"),
            (5.1f, true, "ActiveSpikes True", "ActiveLargeSpikes True", "ActiveSpikePlatform True"),
            (6.1f, true, "DisableSpikes False", "DisableLargeSpikes False", "DisableSpikePlatform False"),
        };
        float now = 0;
        foreach (var (time, burning, spikeState, largeState, platformState) in expected)
        {
            // Run advances only by the gap since the previous row, so time accumulates: 1.9 first,
            // then 0.2 more to reach 2.1, and so on.
            Engine.Run(time - now);
            now = time;
            Assert.Equal(burning, On(acid));
            Assert.Equal(burning, On(flame));
            Assert.Equal(spikeState, State(spikes));
            Assert.Equal(largeState, State(large));
            Assert.Equal(platformState, platform.GetComponent<Animator>().state + " " + kill.enabled);
        }
    }

    [Fact]
    public void ButtonOverridesTraps()
    {
        var button = PressureButton();
        var acid = Acid(button);
        var flame = Flame(button);
        var spikes = Trap<spikeTrapScript>(button).Set("deployAudio", Audio());
        var large = Trap<LargeSpikeTrapScript>(button).Set("deployAudio", Audio());
        AudioSource[] sounds = { Get<AudioSource>(acid, "acidAudio"), Get<AudioSource>(flame, "fireAudio"),
            Get<AudioSource>(spikes, "deployAudio"), Get<AudioSource>(large, "deployAudio") };
        // By 4.1 s the traps in the table above have gone active, yet no trap sound has played
        // here: a trap tied to a button waits for it.
        Engine.Run(4.1f);
        Assert.All(sounds, sound => Assert.Equal(0, sound.plays));
        Press(button);
        Engine.Run(0.1f);
        // One press and 0.1 s make each trap play its sound exactly once and go active, with no
        // start delay.
        Assert.All(sounds, sound => Assert.Equal(1, sound.plays));
        Assert.True(On(acid) && On(flame));
        Assert.Equal("ActiveSpikes True", State(spikes));
        Assert.Equal("ActiveLargeSpikes True", State(large));
        // After release a single step turns every trap off; spike traps show NoPressed with the
        // collider disabled.
        Press(button, false);
        Engine.Step(Engine.FixedStep);
        Assert.False(On(acid) || On(flame));
        Assert.Equal("NoPressed False", State(spikes));
        Assert.Equal("NoPressed False", State(large));
    }

    /// <summary>
    /// Door bound to a button with the given timeToClose; zero is used for a door that simply
    /// follows the button.
    /// </summary>
    static MechanicalDoorScript Door(ButtonScript button, float timeToClose)
    {
        var door = Obj("Door");
        door.AddComponent<Animator>();
        door.AddComponent<BoxCollider2D>();
        return door.AddComponent<MechanicalDoorScript>().Set("button", button.gameObject).Set("timeToClose", timeToClose)
            .Set("openAudio", Audio()).Set("closeAudio", Audio());
    }

    [Fact]
    public void MechanicalDoorFollowsButton()
    {
        var button = PressureButton();
        var door = Door(button, 0);
        Engine.Step(Engine.FixedStep);
        Press(button);
        Engine.Step(Engine.FixedStep);
        // Open reads as OpenMechanicalDoor with the collider disabled, so the doorway can be
        // passed; closing enables it again.
        Assert.Equal("OpenMechanicalDoor False", State(door));
        Assert.True(Get<AudioSource>(door, "openAudio").isPlaying);
        Press(button, false);
        Engine.Step(Engine.FixedStep);
        Assert.Equal("CloseMechanicalDoor True", State(door));
        Assert.True(Get<AudioSource>(door, "closeAudio").isPlaying);
    }

    [Fact]
    public void TimedDoorClosesAfterItsTimeUnlessStillPressed()
    {
        var button = PressureButton();
        var door = Door(button, 1);
        Engine.Step(Engine.FixedStep);
        Press(button);
        // With the button still held, 2 s is well past timeToClose 1, yet the door stays open.
        Engine.Run(2);
        Assert.Equal("OpenMechanicalDoor False", State(door));

        // A second button and door replace the first, so the release case starts from a door that
        // has not yet opened.
        door = Door(button = PressureButton(), 1);
        Engine.Step(Engine.FixedStep);
        Press(button);
        Engine.Step(Engine.FixedStep);
        Press(button, false);
        // After release the door is still open at 0.9 s and closed by 1.1 s, about timeToClose
        // after the release.
        Engine.Run(0.9f);
        Assert.Equal("OpenMechanicalDoor False", State(door));
        Engine.Run(0.2f);
        Assert.Equal("CloseMechanicalDoor True", State(door));
    }

    [Fact]
    public void MovingHazards()
    {
        // The saw starts with its collider disabled; with no button attached it is enabled and
        // spinning after the run.
        var saw = Obj("Saw");
        saw.AddComponent<CircleCollider2D>().enabled = false;
        saw.AddComponent<SawBladeScript>().speed = 2;
        var balance = Obj("Balance");
        balance.transform.Rotate(new Vector3(0, 0, 10));
        balance.AddComponent<BalanceSawScript>().Set("gain", 30f).Set("speed", MathF.PI);
        var roll = Obj("Roll").AddComponent<RollPlatformScript>().Set("rollSpeed", 90f);
        var ball = Obj("Ball");
        ball.transform.Rotate(new Vector3(0, 0, 90));
        ball.AddComponent<MagicBallScript>().Set("speed", 5f);
        var floor = Obj("Floor", "FallGround", 3, 2);
        floor.transform.SetParent(Obj("Floors", x: 1, y: 1).transform);
        var body = floor.AddComponent<Rigidbody2D>();
        floor.AddComponent<FallingGroudnScript>();
        Engine.Run(0.52f);
        // After 0.52 s the saw is at 308 degrees, 52 turned clockwise, which is 100 degrees per
        // second for speed 2. The balance is at 40, which is gain 30 above its starting 10. The
        // roll platform is at 313.2, turned 90 × 0.52 = 46.8 clockwise. The ball, turned 90
        // degrees, has risen 5 × 0.52 = 2.6 units.
        Assert.Equal(308, saw.transform.eulerAngles.z, 2);
        Assert.True(saw.GetComponent<Collider2D>().enabled);
        Assert.Equal(40, balance.transform.eulerAngles.z, 2);
        Assert.Equal(313.2f, roll.transform.eulerAngles.z, 2);
        Assert.Equal(2.6f, ball.transform.position.y, 3);
        // Before any player touches it, the falling floor stays Kinematic.
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);

        // A collision with a Player makes the floor a Dynamic body with gravityScale 3.
        floor.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("Player", "Player")));
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.Equal(3, body.gravityScale);
        // The floor is moved, tilted and given a downward velocity so that the reset below can be
        // seen to undo each change.
        floor.transform.position = new Vector3(3, -4);
        floor.transform.Rotate(new Vector3(0, 0, 30));
        body.velocity = new Vector2(0, -5);
        // The floor is still falling at 1.9 s and has reset by 2.1 s: Kinematic again, with zero
        // velocity, zero rotation and its original position of (3, 2).
        Engine.Run(1.9f);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Engine.Run(0.2f);
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Assert.Equal(0, floor.transform.eulerAngles.z, 3);
        Assert.Equal(new Vector3(3, 2), floor.transform.position);

        // Counting from the ball's start, it still exists at 0.52 + 1.9 + 0.2 + 2.3 = 4.92 s and
        // compares as null, being destroyed, by 5.12 s.
        Engine.Run(2.3f);
        Assert.True(ball != null);
        Engine.Run(0.2f);
        Assert.True(ball == null);
    }

    [Fact]
    public void SawWithButtonRampsAndFollowsIt()
    {
        var button = PressureButton();
        var saw = Obj("Saw");
        var collider = saw.AddComponent<CircleCollider2D>();
        saw.AddComponent<SawBladeScript>().Set("buttonActive", button.gameObject).speed = 10;
        // With the button up, half a second leaves the saw still and its collider off.
        Engine.Run(0.5f);
        Assert.False(collider.enabled);
        Assert.Equal(0, saw.transform.eulerAngles.z, 3);
        Press(button);
        Engine.Run(1);
        Assert.True(collider.enabled);
        // One second after the press the saw has turned only 25.5 degrees, far below speed 10, as
        // it ramps up; the check is to one decimal place.
        Assert.Equal(360 - 25.5f, saw.transform.eulerAngles.z, 1);
        Press(button, false);
        // After release and 1.1 s the saw has stopped: another half second leaves the angle
        // unchanged and the collider disabled.
        Engine.Run(1.1f);
        float stopped = saw.transform.eulerAngles.z;
        Engine.Run(0.5f);
        Assert.False(collider.enabled);
        Assert.Equal(stopped, saw.transform.eulerAngles.z, 3);
    }

    static BowBlockScript Bow(ButtonScript button = null)
    {
        // The arrow is a prefab, so the bow spawns clones named Arrow(Clone), and Count and Find
        // look them up by that name.
        var arrow = Engine.Prefab("Arrow");
        arrow.AddComponent<Rigidbody2D>();
        arrow.AddComponent<ArrowScript>().Set("arrowImpulse", 10f).Set("hitAudio", arrow.AddComponent<AudioSource>())
            .Set("hitParticle", arrow.AddComponent<ParticleSystem>());
        // buttonActive is null when no button is passed.
        return Obj("Bow", x: 1).AddComponent<BowBlockScript>().Set("arrow", arrow).Set("arrowRotation", 90f)
            .Set("fireRate", 0.5f).Set("startDelay", 1f).Set("buttonActive", button?.gameObject);
    }

    [Fact]
    public void BowArrowsAndShot()
    {
        Bow().enable = true;
        // There is no arrow at 0.9 s and one at 1.1 s, so the first shot follows startDelay 1.
        Engine.Run(0.9f);
        Assert.Equal(0, Count("Arrow(Clone)"));
        Engine.Run(0.2f);
        var arrow = GameObject.Find("Arrow(Clone)");
        // The arrow spawns at the bow's (1, 0), turned 90 degrees and moving at -10 on x, which is
        // arrowImpulse pointed toward negative x.
        Assert.Equal(new Vector3(1, 0), arrow.transform.position);
        Assert.Equal(90, arrow.transform.eulerAngles.z, 3);
        Assert.Equal(-10, arrow.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(1, Count("Arrow(Clone)"));
        // At 1.6 s the count is still 1.
        Engine.Run(0.5f);
        Assert.Equal(1, Count("Arrow(Clone)"));

        // Hitting a wall plays the arrow's particles and hit sound and stops its body from
        // simulating; the arrow is destroyed between 2.9 and 3.1 s later.
        arrow.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("Wall")));
        Assert.True(arrow.GetComponent<ParticleSystem>().isPlaying && arrow.GetComponent<AudioSource>().isPlaying);
        Assert.False(arrow.GetComponent<Rigidbody2D>().simulated);
        Engine.Run(2.9f);
        Assert.True(arrow != null);
        Engine.Run(0.2f);
        Assert.True(arrow == null);

        Obj("Shooter", x: 3, y: 2).AddComponent<ShotScript>().Set("fireball", Engine.Prefab("Fireball"));
        Engine.Step(Engine.FixedStep);
        // Click marks the click down in the frame after the current one, so the following step is
        // when the shooter sees it and spawns a Fireball clone at its own (3, 2).
        Input.Click(0);
        Engine.Step(Engine.FixedStep);
        Assert.Equal(new Vector3(3, 2), GameObject.Find("Fireball(Clone)").transform.position);
    }

    [Fact]
    public void BowWithButtonShootsOnlyWhilePressedAndArrowIgnoresSelf()
    {
        var button = PressureButton();
        Bow(button).Set("canShoot", true);
        // canShoot is set to true, yet with the button up no arrow appears in 2 s.
        Engine.Run(2);
        Assert.Equal(0, Count("Arrow(Clone)"));
        Press(button);
        Engine.Run(0.1f);
        var arrow = GameObject.Find("Arrow(Clone)");
        Assert.Equal(1, Count("Arrow(Clone)"));
        Press(button, false);
        Engine.Run(1);
        // A second after release, Count finds no Arrow(Clone).
        Assert.Equal(0, Count("Arrow(Clone)"));

        // A collision with an object tagged Self does not stop the arrow: 3.5 s later, past the 3
        // s removal seen in the previous test, it still exists and still simulates.
        arrow.SendMessage("OnCollisionEnter2D", new Collision2D(Obj("Bow", "Self")));
        Engine.Run(3.5f);
        Assert.True(arrow != null && arrow.GetComponent<Rigidbody2D>().simulated);
    }

    static Collider2D Platform()
    {
        var platform = Obj("Platform").AddComponent<BoxCollider2D>();
        platform.gameObject.AddComponent<JumpPlatformsScript>();
        return platform;
    }

    [Fact]
    public void JumpThroughPlatform()
    {
        var player = Obj("Player", "Player", 0, 1);
        // The collider starts disabled to show that one step with the player above it, at y 1,
        // enables it.
        var platform = Platform();
        platform.enabled = false;
        Engine.Step(Engine.FixedStep);
        Assert.True(platform.enabled);
        // Just below the platform, at y -0.1, it disables so the player can pass up through it. At
        // 0.6 above it enables again, and holding Down disables it so the player drops through.
        player.transform.position = new Vector3(0, -0.1f);
        Engine.Step(Engine.FixedStep);
        Assert.False(platform.enabled);
        player.transform.position = new Vector3(0, 0.6f);
        Engine.Step(Engine.FixedStep);
        Assert.True(platform.enabled);
        Input.SetButton("Down", true);
        Engine.Step(Engine.FixedStep);
        Assert.False(platform.enabled);
    }

    [Fact]
    public void PlatformKeepsItsStateBetweenYAndHalfAbove()
    {
        var player = Obj("Player", "Player", 0, 0.4f);
        var platform = Platform();
        Engine.Step(Engine.FixedStep);
        Assert.True(platform.enabled);
        // Between the platform's y and half a unit above it, at 0.1 here, the script leaves the
        // collider as it finds it, so the manual disable holds.
        platform.enabled = false;
        player.transform.position = new Vector3(0, 0.1f);
        Engine.Step(Engine.FixedStep);
        Assert.False(platform.enabled);
    }

    [Fact]
    public void RatRunsToTheSewerAndGoes()
    {
        Sprite[] sprites = { new Sprite(), new Sprite() };
        // The player starts 10 units away: after 0.5 s the rat shows one of its sprites, has not
        // squeaked and has not moved.
        var player = Obj("Player", "Player", 10, 0);
        var rat = Obj("Rat");
        var sprite = rat.AddComponent<SpriteRenderer>();
        rat.AddComponent<Rigidbody2D>();
        AudioSource squeak = Audio(), sewerDoor = Audio();
        rat.AddComponent<RatScript>().Set("ratSprites", sprites).Set("speed", 1f).Set("sewer", Obj("Sewer", x: 2, y: 5))
            .Set("ratAudio", squeak).Set("sewerMetalDoor", sewerDoor);
        Engine.Run(0.5f);
        Assert.Contains(sprite.sprite, sprites);
        Assert.False(squeak.isPlaying);
        Assert.Equal(Vector3.zero, rat.transform.position);

        // With the player at 2.5 units, the rat squeaks within one step and starts for the sewer.
        player.transform.position = new Vector3(2.5f, 0);
        Engine.Step(Engine.FixedStep);
        Assert.True(squeak.isPlaying);
        // At speed 1, the 2 units to the sewer's x take about 2 s. The rat ends at (2, 0), keeping
        // its own y of 0 rather than the sewer's 5, then plays the sewer door sound and hides its
        // sprite.
        Engine.Run(2.1f);
        Assert.Equal(new Vector3(2, 0), rat.transform.position);
        Assert.True(sewerDoor.isPlaying && !sprite.enabled);
        // The rat is destroyed between 3.8 and 4.1 s after reaching the sewer.
        Engine.Run(3.8f);
        Assert.True(rat != null);
        Engine.Run(0.3f);
        Assert.True(rat == null);
    }

    [Fact]
    public void LightsAndRenderingHelpers()
    {
        Color[] colors = { new Color(1, 0, 0), new Color(0, 0, 1) };
        var lamp = Obj("Lamp");
        var light = lamp.AddComponent<Light>();
        // The color is picked from Colors, so the test checks only that it is one of them.
        lamp.AddComponent<ChangeLightColorScript>().Set("Colors", colors);
        lamp.AddComponent<TurnOffLightScript>();
        var water = Obj("Water").AddComponent<SpriteRenderer>();
        water.materials = new[] { new Material(), new Material(), new Material() };
        // Two queues for three materials: the first two get 3000 and 3100, and the third keeps 0.
        water.gameObject.AddComponent<SetRenderQueue>().Set("m_queues", new[] { 3000, 3100 });
        var path = Obj("Path");
        path.AddComponent<PathScript>();
        Engine.Step(Engine.FixedStep);
        Assert.Contains(light.color, colors);
        Assert.Equal(new[] { 3000, 3100, 0 }, water.materials.Select(m => m.renderQueue));
        // PathScript deactivates its own object on the first step.
        Assert.False(path.activeSelf);
        // TurnOffLightScript disables the light on OnBecameInvisible and enables it again on
        // OnBecameVisible.
        lamp.SendMessage("OnBecameInvisible");
        Assert.False(light.enabled);
        lamp.SendMessage("OnBecameVisible");
        Assert.True(light.enabled);
    }

    [Fact]
    public void AudioHelpers()
    {
        // Pitch is always randomized here; changeWithTime and randomVolume follow the argument.
        // Both waits are 1 s, pitch ranges over 2 to 3 and volume over 0.2 to 0.4.
        AudioSource Randomized(bool changeWithTime)
        {
            var audio = Audio();
            var script = audio.gameObject.AddComponent<RandomPitchScript>();
            script.randomPitch = true;
            script.changeWithTime = script.randomVolume = changeWithTime;
            (script.timeToWaitP, script.minPitch, script.maxPitch) = (1, 2, 3);
            (script.timeToWaitV, script.minVolume, script.maxVolume) = (1, 0.2f, 0.4f);
            return audio;
        }
        AudioSource once = Randomized(false), timed = Randomized(true), site = Audio();
        var plain = Audio();
        plain.gameObject.AddComponent<RandomPitchScript>();
        Obj("Drips").AddComponent<ParticleAudioScript>().Set("audioSite", site.gameObject).Set("timeToWait", 1f);
        Engine.Step(Engine.FixedStep);
        // Without changeWithTime, pitch is set once on the first step and volume stays 1 because
        // randomVolume is off. The timed source keeps pitch 1 until its wait ends, and a default
        // script changes nothing.
        Assert.InRange(once.pitch, 2, 3);
        Assert.Equal(1, once.volume);
        Assert.Equal(1, timed.pitch);
        Assert.Equal(1, plain.pitch);
        Assert.False(site.isPlaying);
        // After 1.1 s the timed source has a new pitch and volume in range, and the drip script,
        // which waits 1 s, has played the site audio.
        Engine.Run(1.1f);
        Assert.InRange(timed.pitch, 2, 3);
        Assert.InRange(timed.volume, 0.2f, 0.4f);
        Assert.True(site.isPlaying);
    }

    /// <summary>
    /// Yields null, a 0.1 s wait, an int and two strings, or throws after the wait when fail is
    /// set.
    /// </summary>
    static IEnumerator Yields(bool fail)
    {
        yield return null;
        yield return new WaitForSeconds(0.1f);
        if (fail)
            throw new InvalidOperationException("broken");
        yield return 7;
        yield return "seven";
        yield return "eight";
    }

    [Fact]
    public void ScriptHelpers()
    {
        var host = Obj("Host");
        var script = host.AddComponent<DoorScript>();
        // StartCoroutine<string> returns a handle whose Value comes from the routine's yields.
        var found = script.StartCoroutine<string>(Yields(false));
        Engine.Run(0.2f);
        // Value is "seven": the int 7 is passed over, and the later "eight" does not replace it.
        Assert.Equal("seven", found.Value);
        // GetOrAddComponent returns the existing component when there is one and otherwise adds
        // one, so the Light it adds is the one GetComponent then finds.
        Assert.Same(script, host.transform.GetOrAddComponent<DoorScript>());
        Assert.Same(host.transform.GetOrAddComponent<Light>(), host.GetComponent<Light>());

        // Console output goes to a StringWriter and is restored before the assertion, so a failing
        // assertion is not written into the capture.
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        ConsoleProDebug.LogToFilter("hit", "Combat");
        ConsoleProDebug.Watch("hp", "3");
        ConsoleProDebug.Search("boss");
        Console.SetOut(output);
        // Each call prints its message line and then a CPAPI command line; Watch prints name :
        // value, and Search prints an empty line before its command.
        Assert.Equal("hit\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"Combat\"}\nhp : 3\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"hp\"}\n" +
            "\nCPAPI:{\"cmd\":\"Search\" \"text\":\"boss\"}\n", log.ToString());

        // A second initSenCos keeps the same array instance. The table has one entry per degree,
        // 360 in all, with sin 90° = 1 and cos 180° = -1.
        TablaSenoCoseno.initSenCos();
        float[] sines = TablaSenoCoseno.SenArray;
        TablaSenoCoseno.initSenCos();
        Assert.Same(sines, TablaSenoCoseno.SenArray);
        Assert.Equal(360, sines.Length);
        Assert.Equal(1, sines[90], 5);
        Assert.Equal(-1, TablaSenoCoseno.CosArray[180], 5);
    }

    [Fact]
    public void CoroutineValueRethrowsTheRoutinesException()
    {
        var broken = Obj("Host").AddComponent<DoorScript>().StartCoroutine<string>(Yields(true));
        Engine.Run(0.2f);
        // Reading Value after the routine threw rethrows the same exception type and message.
        Assert.Equal("broken", Assert.Throws<InvalidOperationException>(() => broken.Value).Message);
    }
}
