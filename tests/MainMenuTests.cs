/*
 * Drives the main menu through the PlayerRun harness, which restarts the player with start-up
 * statics and the saved prefs file. Each test then checks the printed "look" output and engine
 * state for scores, the sound switch, the banner, quitting with the back button, loading the game
 * and the store and exit buttons.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : PlayerRun
{
    [Fact]
    public void ShowsTheScoresOfTheLastGameAfterANewStartWithCopyrightMusicAndBanner()
    {
        string look = Run("look");
        Assert.Contains("text Scores: High Score: 0\\nLast Score: 0", look);
        Assert.Contains("text Copyright: (c) Belvodor Tech 2019 v" + Application.version + "\n", look);
        Assert.Contains("sound Main Menu", look);
        // The banner line is printed during start-up, so the test looks for it in the output the
        // constructor captured, not in this look.
        Assert.Contains("banner loaded", started);
        Play();
        // Smashing beetles until the score is at least 3 makes the last score nonzero, so the
        // check after the restart can tell a saved score from the initial 0.
        Until(() => Score() >= 3, true);
        Until(GameOver);
        int score = Score();
        // StartAgain saves prefs and resets the statics, so a score shown after it can only come
        // from the prefs file.
        StartAgain();
        Assert.Contains("High Score: " + score + "\\nLast Score: " + score, Run("look"));
    }

    [Fact]
    public void SoundSwitchIsKeptBetweenRuns()
    {
        string off = Run("press MainMenu.SoundButtonEvent", "look");
        Assert.Contains("image Sound Cross", off);
        Assert.DoesNotContain("sound Main Menu", off);
        // The sound switch must survive this restart, so it has to be read back from the saved
        // prefs.
        StartAgain();
        string again = Run("look");
        Assert.Contains("image Sound Cross", again);
        Assert.DoesNotContain("sound Main Menu", again);
        string on = Run("press MainMenu.SoundButtonEvent", "look");
        Assert.DoesNotContain("image Sound Cross", on);
        Assert.Contains("sound Main Menu", on);
    }

    [Fact]
    public void BackTwiceQuitsAndATouchInBetweenCancels()
    {
        Assert.Contains("text Copyright: Press [Back] Again to Quit", Run("back", "look"));
        Assert.Contains("text Copyright: (c)", Run("tap 10 10", "look"));
        // The tap cancelled the first back, so this back only arms the quit again, and the next
        // one quits.
        Run("back");
        Assert.False(Engine.quit);
        Run("back");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PlayHidesTheBannerAnimatesThePanelsAndLoadsTheGame()
    {
        string play = Run("press MainMenu.PlayButtonEvent", "look");
        Assert.Contains("banner hidden", play);
        Assert.Contains("animation Main Panel: hide_panel", play);
        Assert.Contains("animation Loading Panel: show_panel", play);
        // Loading is delayed: the level is still 0 right after the press and 1 after half a
        // second.
        Assert.Equal(0, Engine.loadedLevel);
        Assert.Contains("text Score: Score 0", Run("wait 0.5", "look"));
        Assert.Equal(1, Engine.loadedLevel);
    }

    [Fact]
    public void RateAppOpensTheStoreAndExitQuits()
    {
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", Run("press MainMenu.RateAppButtonEvent"));
        Run("press MainMenu.ExitButtonEvent");
        Assert.True(Engine.quit);
    }
}
