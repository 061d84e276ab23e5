/*
 * Runs the main menu scene and checks its opening state, the sound toggle, the rate and quit
 * prompts, and the store links. Results are read from active objects, button states, the audio
 * volume and the captured log. The tests follow the quit path step by step: the rating prompt,
 * then the quit menu, then either back or out. Along that path the menu buttons are disabled and
 * enabled again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Reads whether each of the five main buttons is enabled, in a fixed order, so the quit
    /// prompts can check they are disabled and restored together.
    /// </summary>
    static bool[] ButtonsEnabled() =>
        new[] { "play", "rate", "more", "volumeBtn", "exit" }.Select(b => Get<Button>(b).enabled).ToArray();

    [Fact]
    public void MenuStartsWithPromptsHiddenAndSessionsBegun()
    {
        Open("mainmenu");
        Assert.True(Shown("Mainmenu"));
        Assert.False(Shown("quitMenu"));
        Assert.False(Shown("rateUs"));
        Assert.Contains("ConsoliAds: initialize True", Log);
        Assert.Contains("GameAnalytics: StartSession", Log);
    }

    [Fact]
    public void PlayOpensTheShop()
    {
        Open("mainmenu");
        // Play leads to the shop scene, not straight to a level, and needs 2 frames for the load.
        Do("menu PlayGame", "frames 2");
        Assert.Equal("inaap", SceneManager.GetActiveScene().name);
        Assert.True(Shown("playbtn"));
    }

    [Fact]
    public void SoundTurnsOffAndOnWithItsIcon()
    {
        Open("mainmenu");
        // Each call flips the listener volume between 0 and 1 and swaps the button sprite to
        // match.
        Do("menu triggerAudio");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("off", Get<Image>("volumeBtn").sprite.name);
        Do("menu triggerAudio");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("on", Get<Image>("volumeBtn").sprite.name);
    }

    [Fact]
    public void QuitAsksForARatingThenCanGoBack()
    {
        Open("mainmenu");
        Do("menu ExitGame");
        Assert.False(Shown("Mainmenu"));
        Assert.True(Shown("rateUs"));
        // The menu buttons stay disabled while a prompt is open.
        Assert.All(ButtonsEnabled(), Assert.False);
        Do("menu rateNow");
        Assert.Contains("GameAnalytics: Rate Rate / Yes", Log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.snakegame", Log);
        Assert.False(Shown("rateUs"));
        Assert.True(Shown("quitMenu"));
        Do("menu NoPress");
        Assert.False(Shown("quitMenu"));
        Assert.True(Shown("Mainmenu"));
        Assert.All(ButtonsEnabled(), Assert.True);
    }

    [Fact]
    public void QuitWithoutRatingEndsTheSession()
    {
        Open("mainmenu");
        Do("menu ExitGame", "menu noRate");
        Assert.DoesNotContain("Rate", Log);
        Assert.False(Shown("rateUs"));
        Assert.True(Shown("quitMenu"));
        Do("menu ok");
        Assert.All(ButtonsEnabled(), Assert.True);
        // The quit flag is cleared first, so only YesPress can set it.
        Program.quit = false;
        Do("menu YesPress");
        Assert.Contains("GameAnalytics: EndSession", Log);
        Assert.True(Program.quit);
    }

    [Fact]
    public void LinksOpenTheStorePages()
    {
        Open("mainmenu");
        // rateWindow logs a Yes rating and opens the game's page, and moreApps opens the
        // developer's page.
        Do("menu rateWindow", "menu moreApps");
        Assert.Contains("GameAnalytics: Rate Rate / Yes", Log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.snakegame", Log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", Log);
    }
}
