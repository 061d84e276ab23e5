/*
 * Exercises the gameplay scene that the host builds: the health HUD, how the prey and the human
 * react to the snake's distance, the den trigger, and the den panel's rest buttons. Each test
 * opens the scene and drives it with host command strings such as move, frames, and object method
 * value. It then reads components back by object name. With the stub's fixed step, 60 frames make
 * one game second, and the frame counts below rely on this.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CreatureTests
{
    /// <summary>
    /// Gives the clip name only while the source reports playing, and null otherwise.
    /// </summary>
    static string Playing(string name) => Get<AudioSource>(name).isPlaying ? Get<AudioSource>(name).clip.name : null;
    static string Animation(string name) => Get<Animation>(name).playing;

    [Fact]
    public void TheHealthBarsFollowTheSnake()
    {
        Open("gameplay", ("StartLevel", 2), ("Level", 4));
        // 58 then 2 frames make one second. LevelTxt stays empty until then and reads 4
        // afterwards.
        Do("frames 58");
        Assert.Equal("", Text("LevelTxt"));
        Do("frames 2");
        Assert.Equal("4", Text("LevelTxt"));
        Do("frames 1");
        Assert.Equal(("300/300", "100/100"), (Text("hpText"), Text("mpText")));
        var status = Get<StatusC>("Snake0");
        status.health = 150;
        status.mana = 25;
        Do("frames 1");
        Assert.Equal(("150/300", "25/100"), (Text("hpText"), Text("mpText")));
        // 0.9875 is Lerp(1, 0.5, 0.025), one frame's step of the bar from full toward half health.
        Assert.Equal(1 - 0.5f * 0.025f, Get<Image>("healthSlider").fillAmount, 4);
        Do("frames 600");
        Assert.Equal(0.5f, Get<Image>("healthSlider").fillAmount, 2);
        Assert.Equal(0.25f, Get<Image>("energySlider").fillAmount, 2);
        // After RevivePlayer is sent false, health reads 270 of 300, which is 90 percent of the
        // max.
        Do("gameplay RevivePlayer false", "frames 1");
        Assert.Equal("270/300", Text("hpText"));
    }

    [Fact]
    public void ThePreyRunsAndCriesNearTheSnake()
    {
        Open("gameplay");
        Assert.Equal("naturesounds 1", Playing("SceneCam"));
        // The prey stands at (0, 0, 30), so this snake is 17 away. At z 11 it is 19 away and the
        // prey still runs; at the origin, 30 away, the prey stops.
        Do("move Snake0 0 0 13", "frames 1");
        Assert.True(Get<PatrollingAiC>("prey").Run);
        Assert.Equal("alarm", Playing("prey"));
        // The cry is gone after 120 frames and stays silent through 540, then sounds again on the
        // next frame.
        Do("frames 120");
        Assert.Null(Playing("prey"));
        Do("frames 420");
        Assert.Null(Playing("prey"));
        Do("frames 1");
        Assert.Equal("alarm", Playing("prey"));
        Do("move Snake0 0 0 11", "frames 1");
        Assert.True(Get<PatrollingAiC>("prey").Run);
        Assert.Equal("alarm", Playing("prey"));
        // After the scene sound is stopped, moving away restarts naturesounds 1. Stopped again
        // with no move, it stays off.
        Get<AudioSource>("SceneCam").Stop();
        Do("move Snake0 0 0 0", "frames 1");
        Assert.False(Get<PatrollingAiC>("prey").Run);
        Assert.Null(Playing("prey"));
        Assert.Equal("naturesounds 1", Playing("SceneCam"));
        Get<AudioSource>("SceneCam").Stop();
        Do("frames 1");
        Assert.Null(Playing("SceneCam"));
    }

    [Fact]
    public void TheHumanWakesUpNearTheSnake()
    {
        Open("gameplay", ("StartLevel", 2), ("Level", 3));
        Do("frames 1");
        Assert.Equal("Idle", Animation("human"));
        Assert.False(Get<ownAI>("human").enabled || Get<ownPatrollingAi>("human").enabled);
        // The human is at (30, 0, 0). At x 11 the snake is 19 away and the human only wakes; at x
        // 13 it is 17 away and the human runs and screams.
        Do("move Snake0 11 0 0", "frames 1");
        Assert.Equal("Run", Animation("human"));
        Assert.True(Get<ownAI>("human").enabled && Get<ownPatrollingAi>("human").enabled);
        Assert.False(Get<ownPatrollingAi>("human").Run);
        Do("move Snake0 13 0 0", "frames 1");
        Assert.True(Get<ownPatrollingAi>("human").Run);
        Assert.Equal("scream", Playing("human"));
        Do("frames 120");
        Assert.Null(Playing("human"));
        Do("move Snake0 0 0 0", "frames 1");
        Assert.Equal("Idle", Animation("human"));
        Assert.False(Get<ownPatrollingAi>("human").Run || Get<ownAI>("human").enabled);
    }

    [Fact]
    public void TheDenPanelShowsWhileTheSnakeIsInside()
    {
        Open("gameplay");
        Assert.False(Shown("pati"));
        // The entry counts only while TagPlayer is true; with false, pati stays hidden.
        Do("gameplay TagPlayer false", "den OnTriggerEnter Snake0", "frames 1");
        Assert.False(Shown("pati"));
        Do("gameplay TagPlayer true", "den OnTriggerEnter Snake0", "frames 1");
        Assert.True(Shown("pati"));
        Do("den OnTriggerExit Snake0", "frames 1");
        Assert.False(Shown("pati"));
    }

    /// <summary>
    /// Checks the snake's clip and that mate and child play the same clip. Both AIfriendC scripts
    /// must be enabled exactly when familyFree is true.
    /// </summary>
    static void AssertDen(string snake, string family, bool familyFree)
    {
        Assert.Equal(snake, Animation("Snake0"));
        Assert.Equal((family, family), (Animation("mate"), Animation("child")));
        Assert.Equal((familyFree, familyFree), (Get<AIfriendC>("mate").enabled, Get<AIfriendC>("child").enabled));
    }

    [Fact]
    public void SleepRestsTheWholeFamilyUntilPressedAgain()
    {
        Open("gameplay");
        Do("denui sleep");
        AssertDen("StartRest", "StartRest", false);
        Assert.False(Shown("cfpp") || Get<PlayerAnimationC>("Snake0").enabled);
        Do("frames 60");
        AssertDen("Go To Sleep", "Go To Sleep", false);
        Do("denui sleep");
        AssertDen("EndRest", "EndRest", true);
        Assert.True(Shown("cfpp") && Get<PlayerAnimationC>("Snake0").enabled);
    }

    [Fact]
    public void TheFamilyStaysOrSitsInTheDen()
    {
        Open("gameplay");
        Do("denui stayinDen");
        AssertDen(null, "StartRest", false);
        Do("denui stayinDen");
        AssertDen(null, "EndRest", true);
        Do("denui SitinDen");
        AssertDen("Rest", "Rest", false);
        Do("denui SitinDen");
        AssertDen("End Rest", "End Rest", true);
        Assert.True(Shown("cfpp") && Get<PlayerAnimationC>("Snake0").enabled);
    }
}
