/*
 * Checks the scripts that work around the boss fight: the road start, the moving road, the titles,
 * a breaking enemy, auto-destroy and the back key. Four tests start from Fresh and step frames
 * through the Scene helpers. The auto-destroy and back-key tests clear the loop and build only the
 * objects they need. Results are read from component fields, animator states, the loop's
 * LoadedScene and Quit flags, and console text captured by Screen.
 */
using UnityEngine;
using Xunit;
using static Scene;

// The scripts beside the boss: the road start, the road, the titles, a breaking enemy, auto-destroy and the back key.
public class ScriptTests
{
    /// <summary>
    /// Each row gives a direction, the player's expected left and right angles, and whether the
    /// camera follows up or sideways. Only Up, Left, Down and Right give the camera the road as its
    /// target.
    /// </summary>
    [Theory]
    [InlineData("Up", 90, 270, true, false)]
    [InlineData("Left", 180, 0, false, true)]
    [InlineData("Down", 270, 90, true, false)]
    [InlineData("Right", 0, 180, false, true)]
    [InlineData("Back", 0, 0, false, false)]
    public void RoadStartHandsThePlayerItsDirection(string Napravlenie, int Left, int Right, bool Up, bool Side)
    {
        Level L = Fresh();
        L.RoadStart.NapravlenieString = Napravlenie;
        Run(0.02f);
        Assert.Equal(Napravlenie, L.PC.NapravlenieString);
        Assert.Equal((Left, Right, true), (L.PC.NewAngleLeft, L.PC.NewAngleRight, L.PC.NewAngleBool));
        Assert.Equal((-4f, 4f), (L.PC.LeftWallForAnchor.x, L.PC.RightWallForAnchor.x));
        Assert.Equal(L.RoadStart.FirstPointOpora.transform, L.PC.VyravnivanieVector);
        Assert.Equal((Up, Side), (L.PC.CamToPlayer.Up, L.PC.CamToPlayer.Side));
        Assert.Equal(Up || Side ? L.Road.transform : null, L.PC.CamToPlayer.TargetRoad);
    }

    [Fact]
    public void RoadMovesAheadEachTimeThePlayerPasses()
    {
        Level L = Fresh();
        // The road jumps 150 ahead each time: to 150 once the player passes 100, and to 300 once
        // the player passes 250.
        Until(() => L.PC.transform.position.y > 100, 11);
        Assert.Equal(150, L.Road.transform.localPosition.y);
        Until(() => L.PC.transform.position.y > 250, 16);
        Assert.Equal(300, L.Road.transform.localPosition.y);
    }

    [Fact]
    public void TitlesIgnoreExitForTenSecondsThenExitByThemselvesAtThirty()
    {
        Level L = Fresh();
        Titles T = L.Menus.TitleGo.GetComponent<Titles>();
        L.Menus.TitleGo.SetActive(true);
        // With timeScale at 0 the titles still advance. An Exit call at 5 s is ignored, and they
        // exit by themselves about 25 s later, at 30 s in all.
        Time.timeScale = 0;
        Run(5);
        T.Exit();
        Assert.False(Is(T, "Exit"));
        Assert.InRange(Until(() => Is(T, "Exit"), 26), 24.9f, 25.1f);
        Assert.Null(Loop.LoadedScene);
        // Scene 0 is loaded about a second after the exit, timeScale is back at 1, and the player
        // is gone one frame later.
        Assert.InRange(Until(() => Loop.LoadedScene == 0, 1.1f), 0.95f, 1.05f);
        Assert.Equal(1, Time.timeScale);
        Run(0.02f);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void EnemyBreaksAndItsRootGoes()
    {
        Level L = Fresh();
        var Out = Screen();
        // The clone is placed far below the player. DestroyVoid plays Play, turns the collider off
        // and logs the break sound. The clone is gone between 0.48 s and 0.54 s, while the prefab
        // it came from remains.
        GameObject Stone = Object.Instantiate(L.Stone);
        Stone.transform.position = new Vector3(0, -500, 0);
        Run(0.02f);
        Stone.GetComponent<DamageEnemy>().DestroyVoid();
        Assert.True(Is(Stone.transform, "Play"));
        Assert.False(Stone.GetComponent<SphereCollider>().enabled);
        Assert.Contains("sound StoneBreak", Out.ToString());
        Run(0.46f);
        Assert.True(Stone);
        Run(0.06f);
        Assert.False(Stone);
        Assert.True(L.Stone);
    }

    [Fact]
    public void AutoDestroyPlaysDestroyThenRemovesTheObject()
    {
        Loop.Clear();
        GameObject Go = new GameObject("Effect");
        Go.AddComponent<Animator>();
        AutoDestroy A = Go.AddComponent<AutoDestroy>();
        // With TimeDestoryed at 0.7, the object still exists at 0.66 s and is gone by 0.72 s.
        A.TimeDestoryed = 0.7f;
        A.StartAutoDestroy();
        Assert.True(Is(A, "Destroy"));
        Run(0.66f);
        Assert.True(Go);
        Run(0.06f);
        Assert.False(Go);
    }

    [Fact]
    public void BackKeyQuitsOnlyWhileTheMainMenuShows()
    {
        Loop.Clear();
        // Escape is ignored while the main menu object is inactive, and it sets Quit once the menu
        // is active.
        GameObject WinOsnMenu = Level.BuildMenu();
        WinOsnMenu.SetActive(false);
        Loop.Press(KeyCode.Escape);
        Run(0.02f);
        Assert.False(Loop.Quit);
        WinOsnMenu.SetActive(true);
        Loop.Press(KeyCode.Escape);
        Run(0.02f);
        Assert.True(Loop.Quit);
    }
}
