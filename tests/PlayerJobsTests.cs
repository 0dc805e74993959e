using UnityEngine;
using Xunit;

public class PlayerJobsTests : SceneTest
{
    [Fact]
    public void Job1_RunAndJump()
    {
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

        Input.SetButton("Jump", true);
        Engine.Step(0.02f);
        var player = Hero.GetComponent<PlayerScript>();
        Assert.Equal(new Vector2(0, 8), Hero.GetComponent<Rigidbody2D>().velocity);
        Assert.True(player.doubleJump && Hero.GetComponent<AudioSource>().isPlaying);

        Input.SetButton("Jump", false);
        feet.gameObject.SendMessage("OnTriggerExit2D", ground);
        Input.SetButton("Jump", true);
        Engine.Run(0.04f);
        Assert.False(feet.ground || player.doubleJump);
        Assert.Equal("OnAir", animator.state);
    }
}
