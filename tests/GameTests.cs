/*
 * Tests the game scripts through the stub engine. Each test rebuilds scene 0 with Play, which can
 * also pick papa from the menu. The test then moves objects by hand and steps frames with Run, and
 * finally checks positions, score text, lives, sounds, the saved record and ads. Input and the
 * audio and ad logs are static and outlive a test, so Play resets them. Tests that need a stored
 * record set it before Play.
 */
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

public class GameTests
{
    static Menu Menu => GameObject.Find("Canvas").GetComponent<Menu>();

    /// <summary>
    /// With pick false the menu stays up, as the menu and freeze tests need. Host.build must be set
    /// before Load, since Load calls it.
    /// </summary>
    static Gamemanager Play(bool pick = true)
    {
        Input.held = false;
        AudioSource.played.Clear();
        Monetization.shown.Clear();
        Host.build = Scene.Build;
        Host.Load();
        if (pick)
        {
            Menu.papaClick();
        }
        return GameObject.Find("Main Camera").GetComponent<Gamemanager>();
    }

    static Transform At(string name) => GameObject.Find(name).transform;

    static float X(string name) => At(name).position.x;

    /// <summary>
    /// Run stops after the given count or as soon as done returns true. Because done is checked
    /// before each frame, a test can wait for an event without knowing its frame.
    /// </summary>
    static void Run(int frames, System.Func<bool> done = null)
    {
        for (; frames > 0 && !(done?.Invoke() ?? false); frames--)
        {
            Scene.Frame();
        }
    }

    static void Hit(string name)
    {
        // Putting shark and bubble on the target's spot lets the next frame's trigger pass find
        // both overlaps.
        At("shark").position = At("bubble").position = At(name).position;
        Run(1);
    }

    [Theory]
    [InlineData("papaClick", "papa")]
    [InlineData("mamaClick", "mama")]
    [InlineData("gmomClick", "grandmama")]
    [InlineData("gdadClick", "grandpapa")]
    public void MenuPickShowsOnlyItsMemberAndStartsPlay(string click, string member)
    {
        Play(false);
        GameObject[] members = { Menu.papa, Menu.mama, Menu.grandmama, Menu.grandpapa };
        Assert.All(members, m => Assert.False(m.activeSelf));
        typeof(Menu).GetMethod(click).Invoke(Menu, null);
        Assert.All(members, m => Assert.Equal(m.name == member, m.activeSelf));
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("container"));
    }

    [Fact]
    public void RoundStartFreezesUntilPickAndShowsScoreRecordAndLives()
    {
        PlayerPrefs.SetInt("record", 7);
        Gamemanager gm = Play(false);
        Assert.False(gm.Gover.enabled);
        Input.held = true;
        gm.currscore = 4;
        Run(1);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, X("family"));
        Assert.Equal("Score: 4\nRecord: 7\nLive: 3", gm.ScoreT.text);
    }

    [Fact]
    public void HeldMouseDrawsFamilyAndChildrenTrail()
    {
        Play();
        // Screen point (600, 300) maps to world ((600 - 400) / 60, 0) = (3.33, 0) with the camera
        // at the origin.
        Input.mousePosition = new Vector3(600, 300);
        Run(6);
        Assert.Equal(0, X("family"));
        Input.held = true;
        Run(6);
        // The expected 2.5 after six held frames works out to 25 units a second, still short of
        // the 3.33 target.
        Assert.Equal(2.5f, X("family"), 3);
        Assert.Equal(2.25f, X("son"), 3);
        Assert.Equal(-2 + 5 / 60f, X("daug"), 3);
    }

    [Fact]
    public void SharkTurnsAtThreeAndMinusThree()
    {
        Play();
        // Seventy frames is about 1.17 s. The ranges check that the shark has climbed toward 3,
        // and that after 130 more frames it is back below -1.
        Run(70);
        Assert.InRange(At("shark").position.y, 2, 2.9f);
        Run(130);
        Assert.InRange(At("shark").position.y, -2.9f, -1);
    }

    [Fact]
    public void SharkFiresBubbleLeftAndAgainOnceSpent()
    {
        Play();
        foreach (string name in new[] { "family", "son", "daug" })
        {
            // Lifting the family and children to y 20 keeps them clear of the bubble, so its
            // flight is not cut short by a hit.
            At(name).position = new Vector3(0, 20);
        }
        // The bubble rests at x -10. This wait catches the frame it is fired, when it must sit on
        // the shark. The test then waits for it to fly back past -9 and to be fired again from the
        // shark at x 8.
        Run(1000, () => X("bubble") > -9);
        Assert.Equal(At("shark").position, At("bubble").position);
        Run(1000, () => X("bubble") < -9);
        Run(1000, () => X("bubble") > -9);
        Assert.Equal(8, X("bubble"));
    }

    [Fact]
    public void BubbleTakesChildrenAndOnlyTheLastLifeOnFamily()
    {
        Gamemanager gm = Play();
        gm.currscore = 15;
        // A hit on the family while lives remain costs nothing. The son's hit costs a life and
        // takes the score from 15 to 5, and the daughter's takes it to 0 rather than -5.
        Hit("family");
        Assert.Equal(3, gm.live);
        Hit("son");
        Assert.Equal((2, 5), (gm.live, gm.currscore));
        Assert.Equal(new[] { "bubble" }, AudioSource.played);
        Hit("daug");
        Assert.Null(GameObject.Find("son") ?? GameObject.Find("daug"));
        Assert.Equal((1, 0), (gm.live, gm.currscore));
        // With one life left, the family hit takes it.
        Hit("family");
        Assert.Equal(0, gm.live);
    }

    [Fact]
    public void JellyfishScoresWhenEatenAndCostsWhenMissed()
    {
        Gamemanager gm = Play();
        Transform jelly = At("jelly0");
        jelly.position = At("shark").position;
        Run(1);
        Assert.Equal(0, gm.currscore);
        // Touching the shark scores nothing. Touching the family scores one, plays the jelly's
        // sound, and moves it to a y between 5 and 15 at a scale between 0.5 and 2.
        jelly.position = At("family").position;
        Run(1);
        Assert.Equal(1, gm.currscore);
        Assert.InRange(jelly.position.y, 5, 15);
        Assert.InRange(jelly.localScale.x, 0.5f, 2);
        Assert.Equal(new[] { "jelly0" }, AudioSource.played);
        for (int i = 0; i < 2; i++)
        {
            // Two misses at y -4.5 take the score from 1 to 0 and hold it there rather than going
            // to -1, and the last one puts the jelly back at y 5.
            jelly.position = new Vector3(0, -4.5f);
            Run(1);
        }
        Assert.Equal(0, gm.currscore);
        Assert.Equal(5, jelly.position.y);
    }

    [Theory]
    [InlineData(2, 5, "New Record!\nClick to Restart")]
    [InlineData(9, 9, "Game Over\nClick to Restart")]
    public void GameOverSavesOnlyABeatenRecordAndShowsTheAdOnce(int record, int saved, string text)
    {
        PlayerPrefs.SetInt("record", record);
        Gamemanager gm = Play();
        gm.currscore = 5;
        gm.live = 0;
        // With the ad service off for the first 100 frames, the ad can only show after
        // initialization. The single LevelComplete entry shows it is not repeated in the later
        // frames.
        Monetization.initialized = false;
        Run(100);
        Monetization.initialized = true;
        Run(20);
        Assert.Equal(saved, PlayerPrefs.GetInt("record", 0));
        Assert.Equal(text, gm.Gover.text);
        Assert.True(gm.Gover.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "LevelComplete" }, Monetization.shown);
    }

    [Fact]
    public void ReleaseThenPressRestartsWithTheSavedRecord()
    {
        PlayerPrefs.SetInt("record", 0);
        Gamemanager gm = Play();
        Input.held = true;
        gm.currscore = 6;
        gm.live = 0;
        // With live 0 and the button still held, three frames bring no restart. A release followed
        // by a new press reloads the scene, and the record of 6 saved at game over survives the
        // reload.
        Run(3);
        Assert.Null(GameObject.Find("container"));
        Input.held = false;
        Run(1);
        Input.held = true;
        Run(2);
        Assert.True(GameObject.Find("container"));
        Assert.StartsWith("Score: 0\nRecord: 6", GameObject.Find("score").GetComponent<UnityEngine.UI.Text>().text);
    }
}
