/*
 * Drives the gameplay scene through the Play helpers and checks what a player would see and keep.
 * Each test rebuilds the scene with fresh saved values and a cleared log, then sends text commands
 * and frame counts. After that it checks active objects, saved ints, coin funds and the captured
 * console log. Kills, EnemiesOn and AssertPlaying are shared probes for kills, active enemies and
 * the playing HUD. Many checks depend on exact frame counts, such as the result panels appearing
 * within a set window after a kill or death.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Sets the kill flag once per frame, so count kills take count frames and each one lands in
    /// its own frame.
    /// </summary>
    static void Kills(int count)
    {
        for (int n = 0; n < count; n++)
        {
            Do("set gameplay.Isdead true", "frames 1");
        }
    }

    /// <summary>
    /// Looks up Enemy0 through Enemy24 by name, so all 25 must exist or the lookup throws. It
    /// returns the indices of the active ones in ascending order as strings, ready to be joined and
    /// compared against lists like "0 3 4".
    /// </summary>
    static string[] EnemiesOn() => Enumerable.Range(0, 25).Where(k => Shown("Enemy" + k)).Select(k => "" + k).ToArray();

    /// <summary>
    /// The playing HUD is three parts: the cfpp object, the enabled Map canvas and the score
    /// canvas, and all three must match the flag together.
    /// </summary>
    static void AssertPlaying(bool playing)
    {
        Assert.Equal(playing, Shown("cfpp"));
        Assert.Equal(playing, Get<Canvas>("Map").enabled);
        Assert.Equal(playing, Shown("scorecanvas"));
    }

    [Fact]
    public void TheFirstLevelStartsWithTheChosenSnake()
    {
        // Build skips the first frame, so the coins added next are already there when the scene
        // starts and show up as "700" in the total score.
        Build("gameplay", ("Player", 2), ("AttackCount", 1));
        SIS.DBManager.IncreaseFunds("coins", 700);
        Engine.Frame();
        Assert.True(Shown("Snake2"));
        Assert.False(Shown("Snake0") || Shown("Snake1") || Shown("human"));
        Assert.Same(Obj("Snake2").transform, Get<bl_MiniMap>("minimap").Target);
        Assert.Equal(new[] { "8", "9" }, EnemiesOn());
        // Only Player and AttackCount were saved, yet after the first frame Level reads 1 and
        // StartLevel reads 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, PlayerPrefs.GetInt("StartLevel"));
        Assert.Equal("700", Text("totalScoreScene"));
        Assert.Equal("1", Text("AttacksLeft"));
        Assert.DoesNotContain("ShowInterstitial", Log);
    }

    [Theory]
    [InlineData(2, "0 3 4", false)]
    [InlineData(3, "0 10 11 15 16 17 18", true)]
    [InlineData(10, "0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20 21 22 23 24", true)]
    public void EachLevelTurnsOnItsEnemies(int level, string enemies, bool human)
    {
        // StartLevel 2 is saved next to Level, matching what a fresh start writes, so the saved
        // Level is the one the scene uses.
        Open("gameplay", ("StartLevel", 2), ("Level", level));
        Assert.Equal(enemies, string.Join(" ", EnemiesOn()));
        Assert.Equal(human, Shown("human"));
    }

    [Fact]
    public void EveryThirdLevelShowsAnInterstitialUnlessAdsAreBought()
    {
        // Level 6 logs an interstitial and level 4 does not.
        Open("gameplay", ("StartLevel", 2), ("Level", 6));
        Assert.Contains("ConsoliAds: ShowInterstitial 0", Log);
        Open("gameplay", ("StartLevel", 2), ("Level", 4));
        Assert.DoesNotContain("ShowInterstitial", Log);
        // The purchase is undone in finally, even when an assertion fails, so later tests still
        // see interstitials.
        SIS.DBManager.SetPurchased("no_ads", true);
        try
        {
            Open("gameplay", ("StartLevel", 2), ("Level", 6));
            // Restart also shows an interstitial when ads are not bought, so it is checked here
            // under the same purchase.
            Do("gameplay Restart");
            Assert.DoesNotContain("ShowInterstitial", Log);
        }
        finally
        {
            SIS.DBManager.SetPurchased("no_ads", false);
        }
    }

    [Fact]
    public void AKillFillsTheBarAndPaysOnce()
    {
        // With nothing saved this is level 1, where one kill fills the bar completely.
        Open("gameplay");
        Kills(1);
        // An extra frame with the bar still full must not pay again, so coins stay at 300.
        Do("frames 1");
        Assert.Equal(1, Get<UnityEngine.UI.Image>("lvlimg").fillAmount);
        Assert.Equal("100%", Text("lvltxt"));
        Assert.Equal(300, Coins);
        Assert.Equal("300", Text("totalScoreScene"));
        Assert.All(new[] { "LevelScoreSucces", "LevelScorepaz", "LevelScorefail" }, t => Assert.Equal("300", Text(t)));
    }

    [Theory]
    [InlineData(2, 0.5f)]
    [InlineData(3, 0.3f)]
    [InlineData(15, 0.05f)]
    [InlineData(21, 0f)]
    public void EachLevelHasItsStepPerKill(int level, float step)
    {
        // The fill per kill depends on the level: level 2 fills halfway per kill and level 21 not
        // at all. Each kill still pays 300 coins, whatever the step.
        Open("gameplay", ("StartLevel", 2), ("Level", level));
        Kills(1);
        // Compared to 5 decimal places, because the fill is a float.
        Assert.Equal(step, Get<UnityEngine.UI.Image>("lvlimg").fillAmount, 5);
        Assert.Equal(300, Coins);
    }

    [Theory]
    [InlineData(1, 1, false)]
    [InlineData(2, 2, true)]
    public void AFullBarEndsTheLevelThreeSecondsLater(int level, int kills, bool doubleReward)
    {
        Open("gameplay", ("StartLevel", 2), ("Level", level));
        // The completion entry is logged at once with 300 per kill. Level 2 has two kills, so its
        // score is 600.
        Kills(kills);
        Assert.Contains("GameAnalytics: Complete Levels / Level" + level + " / Score " + 300 * kills, Log);
        // The success panel is still hidden after 170 frames and shown after 180, so it appears
        // within those last 10 frames.
        Do("frames 170");
        Assert.False(Shown("Success"));
        Do("frames 10");
        Assert.True(Shown("Success"));
        Assert.Equal(doubleReward, Shown("DblRwrd"));
        // The kills' coins plus a 300 completion bonus. For level 2 that is 600 + 300 = 900.
        Assert.Equal(300 * kills + 300, Coins);
        AssertPlaying(false);
    }

    [Theory]
    [InlineData(1, 1, 2, "0 3 4")]
    [InlineData(20, 20, 1, "8 9")]
    public void TheNextLevelReloadsWithItsEnemies(int level, int kills, int next, string enemies)
    {
        // Level 20 needs 20 kills and wraps back to level 1. Level 1 moves on to level 2.
        Open("gameplay", ("StartLevel", 2), ("Level", level));
        Kills(kills);
        // 180 frames are enough for the success panel. CompleteMission then needs 2 frames for the
        // scene to reload.
        Do("frames 180", "gameplay CompleteMission", "frames 2");
        Assert.Contains("ConsoliAds: ShowInterstitial 1", Log);
        // The next level's analytics entry is not logged by the reload itself.
        Assert.DoesNotContain("Level" + next + " /", Log);
        Assert.Equal(next, PlayerPrefs.GetInt("Level"));
        // After the reload, the static instance must point at the new scene's component.
        Assert.Same(Get<gameplay>("gameplay"), gameplay.ins);
        Assert.Equal(next, gameplay.ins.Currentlevel);
        Assert.Equal(enemies, string.Join(" ", EnemiesOn()));
        Assert.False(Shown("Success"));
    }

    /// <summary>The snake hurt to 50 HP and 10 MP, then killed.</summary>
    static StatusC Die()
    {
        Open("gameplay");
        // Enemy8 is active on level 1. It is pointed at the snake so the death tests can check
        // that dying clears its target.
        Get<AIsetC>("Enemy8").followTarget = Obj("Snake0").transform;
        var status = Get<StatusC>("Snake0");
        status.health = 50;
        status.mana = 10;
        // Setting the death flag and running one frame starts the death. The same StatusC is
        // returned, so the revive tests can read it afterward.
        Do("set gameplay.playerdead true", "frames 1");
        return status;
    }

    [Fact]
    public void DeathShowsTheFailPanelTwoSecondsLater()
    {
        Die();
        Assert.Contains("GameAnalytics: Fail Levels / Level1 / Score 0", Log);
        // The fail panel appears between 111 and 120 frames after death.
        Do("frames 110");
        Assert.False(Shown("fail"));
        Do("frames 10");
        Assert.True(Shown("fail"));
        Assert.Equal("Untagged", Obj("Snake0").tag);
        Assert.Null(Get<AIsetC>("Enemy8").followTarget);
        AssertPlaying(false);
    }

    [Fact]
    public void APaidReviveTakes500AndHeals()
    {
        var status = Die();
        // 600 coins against a 500 revive leaves 100. Health goes from 50 to 260 and mana from 10
        // to 80.
        SIS.DBManager.IncreaseFunds("coins", 600);
        Do("frames 120", "gameplay RevivePlayer true");
        Assert.Equal(100, Coins);
        Assert.Equal((260, 80), (status.health, status.mana));
        Assert.Equal("Player", Obj("Snake0").tag);
        Assert.False(Shown("fail"));
        AssertPlaying(true);
    }

    [Fact]
    public void AReviveWithoutCoinsOpensTheShop()
    {
        Die();
        // With no coins the shop opens instead. The snake stays untagged at 50 health.
        Do("frames 120", "gameplay RevivePlayer true");
        Assert.True(Shown("IAPCanvas"));
        Assert.False(Shown("MainCanases"));
        Assert.Equal("Untagged", Obj("Snake0").tag);
        Assert.Equal(50, Get<StatusC>("Snake0").health);
    }

    [Fact]
    public void AnAdRevivesAfterItIsWatched()
    {
        var status = Die();
        Do("frames 120", "gameplay WatchVideoForReviveAndReward 1");
        // The ad revive waits one frame: health stays 50 until the next frame, then becomes 170.
        Assert.Equal(50, status.health);
        Do("frames 1");
        Assert.Equal((170, 50), (status.health, status.mana));
        Assert.False(Shown("fail"));
        Assert.Equal("Player", Obj("Snake0").tag);
    }

    [Fact]
    public void AnAdDoublesTheLevelReward()
    {
        Open("gameplay", ("StartLevel", 2), ("Level", 2));
        Kills(2);
        // Two kills give 600 coins and completion adds 300, for 900. The doubling ad then adds
        // 600, giving 1500 coins and "1200" in the success text.
        Do("frames 180", "gameplay WatchVideoForReviveAndReward 2", "frames 1");
        Assert.Equal(1500, Coins);
        Assert.Equal("1200", Text("LevelScoreSucces"));
        Assert.False(Shown("DblRwrd"));
    }

    [Theory]
    [InlineData("gameplay WatchVideoForReviveAndReward 3", 2)]
    [InlineData("gameplay NowatchVideo", 0)]
    public void TheAttackOfferClosesAndGivesBackControl(string choice, int attacks)
    {
        Open("gameplay");
        // Sets up the attack offer by hand: the offer is shown and the HUD is hidden.
        Obj("watchVideo").SetActive(true);
        Obj("cfpp").SetActive(false);
        Get<Canvas>("Map").enabled = false;
        // TagPlayer false runs first, so the test can confirm that either choice tags the snake as
        // Player again.
        Do("gameplay TagPlayer false", choice, "frames 1");
        Assert.Equal(attacks, PlayerPrefs.GetInt("AttackCount"));
        // Watching the ad sets 2 attacks, while declining leaves 0.
        Assert.Equal(attacks == 0 ? "0" : "2", Text("AttacksLeft"));
        Assert.False(Shown("watchVideo"));
        Assert.Equal("Player", Obj("Snake0").tag);
        Assert.True(Shown("cfpp") && Get<Canvas>("Map").enabled);
    }

    [Fact]
    public void PauseStopsTimeUntilResume()
    {
        Open("gameplay");
        Kills(1);
        // The kill would normally show success within 180 frames. With time stopped, 300 frames
        // pass without it.
        Do("gameplay exit", "frames 300");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pause"));
        Assert.False(Shown("Success"));
        Do("gameplay Resume", "frames 180");
        Assert.False(Shown("pause"));
        Assert.True(Shown("Success"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMenuLeavesIt()
    {
        Open("gameplay");
        var old = gameplay.ins;
        // Restart logs an interstitial, saves Restart as 1, and after 2 frames gives a new
        // gameplay instance.
        Do("gameplay Restart", "frames 2");
        Assert.Contains("ConsoliAds: ShowInterstitial 2", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
        Assert.NotSame(old, gameplay.ins);
        Assert.Same(Get<gameplay>("gameplay"), gameplay.ins);
        Do("gameplay mainmenu", "frames 1");
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheShopButtonOpensTheInGameShop()
    {
        Open("gameplay");
        Do("gameplay GoToShop");
        Assert.False(Shown("MainCanases"));
        Assert.True(Shown("IAPCanvas"));
        // The shop hides the main canvas and untags the snake, the same state as a revive without
        // coins.
        Assert.Equal("Untagged", Obj("Snake0").tag);
    }

    [Fact]
    public void TheLinksOpenTheirStorePages()
    {
        Open("gameplay");
        // rateWindow opens the game's own store page, and each of the other three opens one
        // cross-promoted app's page.
        Do("gameplay rateWindow", "gameplay FuriousSnake", "gameplay FuriousBear", "gameplay Furiousdragon");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.snakegame", Log);
        foreach (var app in new[] { "crossapp1", "crossapp2", "crossapp3" })
        {
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example." + app, Log);
        }
    }
}
