/*
 * Plays scripted scenes through Game.Start, Game.Run and Game.Find, then checks positions, scene
 * names and saved progress. All tests share the static engine state and PlayerPrefs. Each test
 * begins with Game.Start, which drops every object not kept by DontDestroyOnLoad, and the tests
 * that read progress set Test_A_Level first. Frame counts convert to time at the fixed 0.02 s per
 * frame.
 */
using UnityEngine;
using Xunit;
using static Game;

public class GameTests
{
    static Vector3 At(string name) => Find(name).transform.position;
    /// <summary>
    /// Falls back to 1 when no progress has been stored.
    /// </summary>
    static int Progress => PlayerPrefs.GetInt("Test_A_Level", 1);

    /// <summary>
    /// Placing the player exactly on the object puts them at distance 0, under the engine's contact
    /// distance of 1, so the next frame delivers the collision or trigger.
    /// </summary>
    static void Touch(string name)
    {
        Find("player").transform.position = At(name);
        Run("frames 1");
    }

    [Fact]
    public void Rolling()
    {
        Start("Level1");
        Run("frames 30 1 0");
        Assert.InRange(Find("player").GetComponent<Rigidbody>().velocity.x, 5f, 5.21f);
    }

    [Fact]
    public void DeathByEnemyAndByFalling()
    {
        Start("Level1");
        Run("frames 43 0 1");
        Assert.InRange(At("particle").z, 3f, 4f);
        Assert.Equal(0, At("player").magnitude);
        Start("Level1");
        Run("frames 102 -1 0");
        Assert.True(At("particle").y < -5);
        Assert.True(At("player").magnitude < 0.2f);
    }

    [Fact]
    public void Goal()
    {
        PlayerPrefs.SetInt("Test_A_Level", 1);
        Start("Level1");
        Touch("goal");
        Touch("enemy");
        Assert.Null(Find("particle"));
        Touch("goal");
        Assert.Equal(2, Progress);
        PlayerPrefs.SetInt("Test_A_Level", 3);
        Start("Level1");
        Touch("goal");
        Assert.Equal(3, Progress);
    }

    [Fact]
    public void Camera()
    {
        Start("Level1");
        Vector3 offset = At("camera") - At("player");
        Run("frames 30 1 0");
        Assert.True((At("camera") - At("player") - offset).magnitude < 0.001f);
    }

    [Fact]
    public void EnemyPatrol()
    {
        Start("Level1");
        Run("frames 100");
        Assert.Equal(3, At("enemy").x, 0.1);
        Run("frames 100");
        Assert.Equal(-3, At("enemy").x, 0.1);
    }

    [Fact]
    public void MenuBall()
    {
        Start("Load");
        // With the tag cleared, this enemy no longer appears in
        // GameObject.FindGameObjectsWithTag("Enemy") during the 100 frames.
        Find("enemy").tag = "Untagged";
        Run("frames 100");
        Assert.Equal(0, At("ball").x, 0.1);
        Start("Load");
        Run("frames 83");
        Assert.InRange(At("particle").x, -1f, 0f);
        Assert.Equal(-4, At("ball").x);
    }

    [Fact]
    public void LevelSelect()
    {
        PlayerPrefs.SetInt("Test_A_Level", 1);
        Start("Load");
        // With progress 1, the test expects the Level2 click to do nothing and the Level1 click to
        // load Level1 within 60 frames.
        Run("click Level2");
        Run("click Level1");
        Run("frames 60");
        Assert.Equal("Level1", Engine.scene);
    }

    [Fact]
    public void Pause()
    {
        Start("Level1");
        Run("key Return");
        Assert.NotNull(Find("resume"));
        Run("click resume");
        Assert.Null(Find("resume"));
        Run("click pause");
        Run("click menu");
        Assert.Equal("Load", Engine.scene);
    }

    [Fact]
    public void Fades()
    {
        Start("Level1");
        Run("frames 1");
        var fader = Find("fader").GetComponent<SceneFader>();
        Assert.True(fader.img.color.a > 0.9f);
        Run("frames 60");
        fader.FadeTo("Level2");
        // 25 frames are 0.5 s, and the test expects the fade to be about halfway.
        Run("frames 25");
        Assert.InRange(fader.img.color.a, 0.4f, 0.6f);
    }

    [Fact]
    public void GoalTrigger()
    {
        Start("Level1");
        var player = Find("player").GetComponent<Collider>();
        Find("goal").SendMessage("OnTriggerEnter", player);
        Assert.NotNull(Find("close"));
        Run("click close");
        // A second trigger after close is expected not to reopen the end canvas.
        Find("goal").SendMessage("OnTriggerEnter", player);
        Assert.Null(Find("close"));
        Touch("goal");
        Run("click mainmenu");
        Assert.Equal("Load", Engine.scene);
    }

    [Fact]
    public void Music()
    {
        Start("Load");
        var music = GameObject.FindGameObjectsWithTag("music")[0];
        Start("Level1");
        Run("frames 1");
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("music"));
    }

    [Fact]
    public void ParticlesGo()
    {
        Start("Load");
        Run("frames 83");
        Assert.NotNull(Find("particle"));
        // A 0.5 s lifetime is 25 frames at the 0.02 s step, so these 30 frames outlast it.
        Run("frames 30");
        Assert.Null(Find("particle"));
    }

    [Fact]
    public void Quit()
    {
        Start("Load");
        Run("click quit");
        Assert.True(Application.quit);
    }
}
