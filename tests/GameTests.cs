using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

public class GameTests
{
    static Menu Menu => GameObject.Find("Canvas").GetComponent<Menu>();

    static Gamemanager Play(bool pick = true)
    {
        Random.InitState(1);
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

    static float X(string name) => GameObject.Find(name).transform.position.x;

    static void Run(int frames)
    {
        for (; frames > 0; frames--)
        {
            Scene.Frame();
        }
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
}
