/*
 * Plays the boss fight frame by frame through the Scene helpers. Each test builds a level with
 * Fresh, advances time in 0.02 s frames with Run or Until, and then checks the boss script, the
 * player controller, tagged objects, animator states and saved PlayerPrefs. The private helpers at
 * the top put the fight into states that several tests share. Grown waits out the boss's growth,
 * LastHit forces the final hit, PhaseTwoVolley waits for a phase-two volley, and Win also lets the
 * ending play. Fresh resets the scene, the saved values, the sign-in state and the random seed
 * before each build.
 */
using System.Linq;
using System.Text.RegularExpressions;
using SA.CrossPlatform.GameServices;
using UnityEngine;
using Xunit;
using static Scene;

// The boss fight, played in the start's level.
public class BossTests
{
    /// <summary>
    /// Counts from Stones include revert stones, which are the EnemyStone objects whose DamageEnemy
    /// has OnlyBoss set. RevertStone returns the first of these, or null when there is none.
    /// </summary>
    static GameObject[] Stones() { return GameObject.FindGameObjectsWithTag("EnemyStone"); }
    static GameObject RevertStone() { return Stones().FirstOrDefault(s => s.GetComponent<DamageEnemy>().OnlyBoss); }
    /// <summary>
    /// The revert button counts as offered while the player's button animator is in the Dob state.
    /// </summary>
    static bool Offered(Level L) { return Is(L.PC.AnimButStoneRevert, "Dob"); }
    /// <summary>
    /// Waits up to 6 s until the boss is active and UvelSize has gone false, after which the boss
    /// can be hit.
    /// </summary>
    static void Grown(Level L) { Until(() => !L.BossScr.UvelSize && L.BossScr.Active, 6); }
    /// <summary>
    /// With health forced to 8 and UsedShagBoss at 2, the single DobDamage call brings health to 9,
    /// which is the value the full-level test ends on.
    /// </summary>
    static void LastHit(Level L)
    {
        Grown(L);
        L.BossScr.HelthBoss = 8;
        L.BossScr.UsedShagBoss = 2;
        L.BossScr.DobDamage();
    }
    /// <summary>
    /// Zeroes the fire timer in phase two and waits up to 3 s for it to pass 50. After that wait
    /// the tests expect phase-two volley stones in the scene.
    /// </summary>
    static void PhaseTwoVolley(Level L)
    {
        Grown(L);
        L.BossScr.UsedShagBoss = 2;
        L.BossScr.UsedTimeFire = 0;
        Until(() => L.BossScr.UsedTimeFire > 50, 3);
    }
    /// <summary>
    /// The ending takes about 14.02 s after the last hit: about 2 s until the coins appear, then 12
    /// s until the level is saved. The 14.1 s run therefore covers the save.
    /// </summary>
    static void Win(Level L)
    {
        LastHit(L);
        Run(14.1f);
    }

    [Fact]
    public void StartPlaysTheLevelThroughToTheQuit()
    {
        Level L = Fresh();
        // Play runs the whole level from the start to the quit. Afterwards the boss health is 9
        // and three is saved under Level0.
        Assert.True(L.Play(30000));
        Assert.Equal(9, L.BossScr.HelthBoss);
        Assert.Equal(3, PlayerPrefs.GetInt("Level0"));
    }

    [Fact]
    public void BossAppearsOnceWhenThePlayerReachesTheTrigger()
    {
        Level L = Fresh();
        // At 0.3 s the boss is still inactive, and it must become active within the next 0.5 s.
        Run(0.3f);
        Assert.False(L.BossScr.Active);
        Until(() => L.BossScr.Active, 0.5f);
        Assert.True(Is(L.PC.PointTargetCameraForBoss, "Boss"));
        Assert.True(L.BossScr.SprBoss.enabled);
        Run(0.02f);
        // One frame after the boss appears, the trigger object is destroyed, so the boss cannot
        // appear a second time.
        Assert.False(L.BossTrigger);
    }

    [Fact]
    public void BossGrowsInAndCanBeHitOnlyAtFullSize()
    {
        Level L = Fresh();
        Until(() => L.BossScr.Active, 1);
        // Two seconds into growth, the sprite is near size 2.5 and alpha 0.5, with the collider
        // and animator still off. The collider turns on about 2 s later, so the whole growth takes
        // about 4 s.
        Run(2);
        BoxCollider Col = L.BossScr.GetComponent<BoxCollider>();
        Assert.InRange(L.BossScr.SprBoss.size.x, 2.45f, 2.55f);
        Assert.InRange(L.BossScr.SprBoss.color.a, 0.48f, 0.52f);
        Assert.False(Col.enabled || L.BossScr.GetComponent<Animator>().enabled);
        Assert.InRange(Until(() => Col.enabled, 3), 1.9f, 2.1f);
        Assert.True(L.BossScr.GetComponent<Animator>().enabled);
        Assert.Equal((0.68f, 6f, 4.65f), (Col.center.y, Col.size.x, Col.size.y));
    }

    [Fact]
    public void BossSpeedsUpWhenNearAndSlowsDownWhenFar()
    {
        Level L = Fresh();
        Grown(L);
        Rigidbody Rb = L.BossScr.GetComponent<Rigidbody>();
        // At 10 units above the player the boss climbs at 15, and at 60 units it climbs at 5.
        L.BossScr.transform.position = L.PC.transform.position + new Vector3(0, 10, 0);
        Run(1);
        Assert.Equal(15, Rb.velocity.y, 3);
        L.BossScr.transform.position = L.PC.transform.position + new Vector3(0, 60, 0);
        Run(1);
        Assert.Equal(5, Rb.velocity.y, 3);
    }

    [Fact]
    public void VolleyThenOneRevertStoneThatHoldsTheFireTimer()
    {
        Level L = Fresh();
        // The first volley holds three stones. The last one spawns at the boss's y, and all of
        // them lie within x of ±3 under Roditel. At that moment the fire timer reads 1 to 2.
        Until(() => Stones().Length == 3, 10);
        GameObject Last = Stones().Last();
        Assert.Equal(L.BossScr.transform.position.y, Last.transform.position.y, 3);
        Assert.All(Stones(), s => Assert.InRange(s.transform.position.x, -3f, 3f));
        Assert.All(Stones(), s => Assert.Equal(L.BossScr.Roditel, s.transform.parent));
        Assert.InRange(L.BossScr.UsedTimeFire, 1f, 2f);
        // Within 2.1 s a fourth stone, the revert stone, appears. For the next 3 s no further
        // stones come and the timer stays at 96 to 100.
        Until(() => RevertStone(), 2.1f);
        Assert.Equal(4, Stones().Length);
        Run(3);
        Assert.Equal(4, Stones().Length);
        Assert.InRange(L.BossScr.UsedTimeFire, 96f, 100f);
    }

    [Fact]
    public void MissedRevertStoneGivesANewDelayExceptInPhaseTwo()
    {
        Level L = Fresh();
        Until(() => RevertStone(), 10);
        // When the revert stone leaves unhit, the timer drops to a new delay of 0.9 to 2. In phase
        // two it stays at 90 to 100 instead.
        Until(() => !RevertStone(), 10);
        Assert.InRange(L.BossScr.UsedTimeFire, 0.9f, 2f);
        Until(() => RevertStone(), 10);
        L.BossScr.UsedShagBoss = 2;
        Until(() => !RevertStone(), 10);
        Assert.InRange(L.BossScr.UsedTimeFire, 90f, 100f);
    }

    [Fact]
    public void RevertButtonIsOfferedForHalfASecond()
    {
        Level L = Fresh();
        // The offered button belongs to the current revert stone. At 0.48 s it is still offered
        // with its zone collider on, and by 0.52 s the button is in Ubr and the zone is off.
        Until(() => Offered(L), 15);
        Assert.Equal(RevertStone(), L.PC.StoneToRevert);
        Collider Zone = RevertStone().GetComponentInChildren<RevertStoneBoss>().GetComponent<BoxCollider>();
        Run(0.48f);
        Assert.True(Offered(L) && Zone.enabled);
        Run(0.04f);
        Assert.True(Is(L.PC.AnimButStoneRevert, "Ubr"));
        Assert.False(Zone.enabled);
    }

    [Fact]
    public void SentStoneFliesToTheBossAndTheHitCountsTwoSecondsLater()
    {
        Level L = Fresh();
        Until(() => Offered(L), 15);
        Vector3 At = L.PC.StoneToRevert.transform.position;
        // Pressing the button spawns a RevertStone-tagged object at the stone's x and y, and the
        // revert stone is gone one frame later.
        L.PC.ButtonStoneRevert();
        GameObject Fly = GameObject.FindGameObjectWithTag("RevertStone");
        Assert.Equal((At.x, At.y), (Fly.transform.position.x, Fly.transform.position.y));
        Assert.True(Is(L.PC.AnimButStoneRevert, "Ubr"));
        Run(0.02f);
        Assert.Null(RevertStone());
        // The damage effect shows within 2 s, by which time the flying stone is gone and the boss
        // plays PlayDamage. Health moves from 0 to 1 between 1.96 s and 2 s after the effect, and
        // then the fire timer is reset to 0.9 to 2.
        Until(() => L.BossScr.DamageEffectGO.activeSelf, 2);
        Assert.False(Fly);
        Assert.True(Is(L.BossScr, "PlayDamage"));
        Run(1.96f);
        Assert.Equal(0, L.BossScr.HelthBoss);
        Run(0.04f);
        Assert.Equal(1, L.BossScr.HelthBoss);
        Assert.False(L.BossScr.DamageEffectGO.activeSelf);
        Assert.InRange(L.BossScr.UsedTimeFire, 0.9f, 2f);

        // Destroy, unlike Dest, stops the stone and plays its break before it goes.
        Fly = Object.Instantiate(L.RevertStone.GetComponentInChildren<RevertStoneBoss>().StoneFlyToBoss);
        Run(0.02f);
        // After Destroy, the stone holds its y while playing Play for at least 0.96 s and is gone
        // by 1.02 s.
        Fly.GetComponent<FlyStoneToBoss>().Destroy();
        Vector3 Stop = Fly.transform.position;
        Run(0.96f);
        Assert.True(Is(Fly.transform, "Play"));
        Assert.Equal(Stop.y, Fly.transform.position.y);
        Run(0.06f);
        Assert.False(Fly);
    }

    [Fact]
    public void ThirdHitEndsThePhaseWithExplosionsCoinsAndAReturn()
    {
        Level L = Fresh();
        Grown(L);
        // With health at 2, this hit is the third. The loop records the first frame in which each
        // of the five DamageEffectGoTwo objects shows, until the boss reaches Hide, and it gives
        // up after 5 s.
        L.BossScr.HelthBoss = 2;
        L.BossScr.DobDamage();
        float[] Shown = new float[5];
        float t = 0;
        while (!Is(L.BossScr, "Hide"))
        {
            Loop.Frame(0.02f);
            t += 0.02f;
            for (int i = 0; i < 5; i++) if (Shown[i] == 0 && L.BossScr.DamageEffectGoTwo[i].activeSelf) Shown[i] = t;
            Assert.True(t < 5);
        }
        // Only the first three explosions show: at 0.02 s, then at about 1.11 s and 2.22 s. All of
        // them are off again by Hide.
        Assert.Equal(new[] { 0.02f, 0, 0 }, new[] { Shown[0], Shown[3], Shown[4] });
        Assert.InRange(Shown[1] - Shown[0], 1.09f, 1.13f);
        Assert.InRange(Shown[2] - Shown[1], 1.09f, 1.13f);
        Assert.All(L.BossScr.DamageEffectGoTwo, e => Assert.False(e.activeSelf));
        GameObject[] Coins = GameObject.FindGameObjectsWithTag("Money");
        // Ten coins are spawned, the first at the boss's y plus 30. The others stay within x of
        // ±2.75, each stepping 0.2 to 0.5 from the one before.
        Assert.Equal(10, Coins.Length);
        Assert.Equal(L.BossScr.transform.position.y + 30, Coins[0].transform.position.y, 3);
        for (int i = 1; i < Coins.Length; i++)
        {
            Assert.InRange(Coins[i].transform.position.x, -2.75f, 2.75f);
            Assert.InRange(System.Math.Abs(Coins[i].transform.position.x - Coins[i - 1].transform.position.x), 0.2f, 0.5f);
        }
        // The boss shows again about 10 s after Hide, and about 3 s later it starts respawning
        // stones.
        Assert.InRange(Until(() => Is(L.BossScr, "Show"), 11), 9.9f, 10.1f);
        Assert.InRange(Until(() => L.BossScr.UsedAmountRespawnStone > 0, 4), 2.9f, 3.1f);
    }

    [Fact]
    public void PhaseTwoVolleysStartFourLasersAndEveryThirdSequenceFiresAllAtOnce()
    {
        Level L = Fresh();
        PhaseTwoVolley(L);
        // The phase-two volley leaves five ordinary stones. The first laser comes about 6 s after
        // the hit.
        L.BossScr.DobDamage();
        Assert.True(L.BossScr.UsedTimeFire > 50, "a hit in phase 2 leaves the fire timer alone");
        Assert.Equal(5, Stones().Count(s => !s.GetComponent<DamageEnemy>().OnlyBoss));
        float Wait = Until(() => GameObject.FindGameObjectWithTag("Laser"), 7);
        Assert.InRange(Wait, 5.9f, 6.1f);
        // Each sequence lasts until the fire timer drops below 50. Lasers already in their Destroy
        // state are skipped. Target offsets from the boss are collected as a set, and the peak
        // number of live lasers is kept.
        for (int Sequence = 0; Sequence < 3; Sequence++)
        {
            var Ends = new System.Collections.Generic.HashSet<float>();
            int Most = 0;
            Until(() =>
            {
                GameObject[] Lasers = GameObject.FindGameObjectsWithTag("Laser").Where(g => !Is(g.transform, "Destroy")).ToArray();
                foreach (GameObject g in Lasers) Ends.Add(g.GetComponent<EnemyLaser>().Target.transform.position.x - L.BossScr.transform.position.x);
                Most = System.Math.Max(Most, Lasers.Length);
                return L.BossScr.UsedTimeFire < 50;
            }, 20);
            // Each sequence aims at offsets -3, -1, 1 and 3. The first two sequences fire them one
            // at a time and the third fires all four together. The lasers are gone 1.1 s later,
            // and the timer must pass 50 again before the next sequence.
            Assert.Equal(new float[] { -3, -1, 1, 3 }, Ends.OrderBy(x => x));
            Assert.Equal(Sequence == 2 ? 4 : 1, Most);
            Run(1.1f);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Laser"));
            Until(() => L.BossScr.UsedTimeFire > 50, 4);
        }
    }

    [Fact]
    public void PhaseTwoMixesTheRevertStoneIntoTheVolleyAlsoWhenEveryVolleyHasOne()
    {
        Level L = Fresh();
        // With ChastotaVystrelaColor at 1 and the seed fixed at 1, the volley holds the revert
        // stone plus four ordinary stones. That is one fewer ordinary stone than the five counted
        // in the plain phase-two test.
        L.BossScr.ChastotaVystrelaColor = 1;
        UnityEngine.Random.InitState(1);
        PhaseTwoVolley(L);
        Assert.NotNull(RevertStone());
        Assert.Equal(4, Stones().Count(s => !s.GetComponent<DamageEnemy>().OnlyBoss));
    }

    [Fact]
    public void CleanUpRemovesWhatPassesBehindThePlayer()
    {
        Level L = Fresh();
        Until(() => Stones().Length == 3, 10);
        GameObject First = Stones()[0];
        GameObject Coin = Object.Instantiate(L.Coin);
        GameObject Laser = Object.Instantiate(L.Laser);
        // A coin and a laser placed 45 below the player behave differently. The coin is removed
        // within 0.6 s, while the laser first enters Destroy and is gone within another second.
        Coin.transform.position = Laser.transform.position = L.PC.transform.position - new Vector3(0, 45, 0);
        Run(0.6f);
        Assert.False(Coin);
        Assert.True(Is(Laser.transform, "Destroy"));
        Run(1);
        Assert.False(Laser);
        Until(() => !First, 10);
        // Stones are removed once they fall 49 to 52 units behind the player.
        Assert.InRange(L.PC.transform.position.y - First.transform.position.y, 49, 52);
    }

    [Fact]
    public void NinthHitLeadsToTheWinTwelveSecondsAfterTheLastExplosions()
    {
        Level L = Fresh();
        // LevelInProcess 4 makes the save go to Level4, and signing in allows the achievement
        // flag.
        PlayerPrefs.SetInt("LevelInProcess", 4);
        UM_GameService.SignInClient.PlayerInfo.State = UM_PlayerState.SignedIn;
        LastHit(L);
        Run(0.02f);
        // One frame after the ninth hit, the boss is inactive, all five explosions show and
        // EndBoss plays. Twenty coins exist about 2 s later.
        Assert.False(L.BossScr.Active);
        Assert.All(L.BossScr.DamageEffectGoTwo, e => Assert.True(e.activeSelf));
        Assert.True(Is(L.BossScr, "EndBoss"));
        Assert.InRange(Until(() => GameObject.FindGameObjectsWithTag("Money").Length == 20, 2.1f), 1.99f, 2.03f);
        Run(11.96f);
        // Level4 is still 0 at 11.96 s after the coins and is 3 at 12 s. From that moment the menu
        // buttons are hidden, the player is stopping and WinMusic plays.
        Assert.Equal(0, PlayerPrefs.GetInt("Level4"));
        Run(0.04f);
        Assert.Equal(3, PlayerPrefs.GetInt("Level4"));
        Assert.All(L.Menus.Buttons, b => Assert.False(b.activeSelf));
        Assert.True(L.PC.VyravnivanieInFinish && L.PC.OstanovkaPlayer && L.PC.BreckSpeed);
        Assert.False(L.PC.AutoDestruction || L.PC.StartOtsctetTimeHelth || L.PC.GravityLineRenderer.enabled);
        Assert.True(Is(L.PC.ButtonPause.transform, "Closed") && Is(L.PC.LeftSideButton.transform, "Ubr") && Is(L.PC.RightSideButton.transform, "Ubr"));
        Assert.Equal("WinMusic", L.PC.SM.MusicSource.clip.name);
        Assert.Equal(1, PlayerPrefs.GetInt("AcceptAchievementEndGame"));
        // About 3 s after the save the player's climb has stopped. The titles appear between 2.9 s
        // and 3.1 s.
        Run(2.9f);
        Assert.Equal(0, L.PC.GetComponent<Rigidbody>().velocity.y);
        Assert.False(L.Menus.TitleGo.activeSelf);
        Run(0.2f);
        Assert.True(L.Menus.TitleGo.activeSelf);
    }

    [Fact]
    public void AchievementOnlyWhileSignedInAndAnalyticsOnceALevel()
    {
        // Screen captures the console. The first win is signed out, so the level is saved but no
        // achievement is granted.
        var Out = Screen();
        Level L = Fresh();
        PlayerPrefs.SetInt("LevelInProcess", 4);
        PlayerPrefs.SetInt("AmountPlayingInLevel4", 6);
        Win(L);
        Assert.Equal(3, PlayerPrefs.GetInt("Level4"));
        Assert.Equal(0, PlayerPrefs.GetInt("AcceptAchievementEndGame"));
        Loop.Clear();
        // Rebuilding without Fresh keeps the saved values. The second, signed-in win then grants
        // the achievement, yet the NeedTryForThreeTriangles line appears only once over both wins.
        L = Level.Build();
        UM_GameService.SignInClient.PlayerInfo.State = UM_PlayerState.SignedIn;
        Win(L);
        Assert.Equal(1, PlayerPrefs.GetInt("AcceptAchievementEndGame"));
        Assert.Single(Regex.Matches(Out.ToString(), "NeedTryForThreeTriangles Level=4 AmountTry=6"));
    }

    [Fact]
    public void NoWinWhilePlayerHealthIsBelowZero()
    {
        Level L = Fresh();
        // With player health at -1, the last hit saves nothing, leaves the menu buttons shown and
        // does not stop the player.
        L.PC.UsedHelth = -1;
        Win(L);
        Assert.Equal(0, PlayerPrefs.GetInt("Level0"));
        Assert.All(L.Menus.Buttons, b => Assert.True(b.activeSelf));
        Assert.False(L.PC.OstanovkaPlayer);
    }
}
