using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests : PlayerRun
{
    /// <summary>
    /// True when the Animation on the object with this name reports clip in its played field, so a
    /// test can tell whether that clip has been started.
    /// </summary>
    static bool Played(string name, string clip)
    {
        return Named(name).GetComponent<Animation>().played == clip;
    }

    [Fact]
    public void WavesComeAfterTheFieldIsClearedWithEveryKindOfInsectAndSpeedByLevel()
    {
        Play();
        GameController game = Find<GameController>();
        HashSet<string> kinds = new HashSet<string>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        // The time at which no Beetle-tagged object was left on the field, or -1 while beetles are
        // present. When beetles reappear, the gap must lie within waveDelay and waveDelay + 0.02;
        // for example, with a waveDelay of 2, the next wave must come between 2 and 2.02 seconds
        // after clearing.
        float cleared = -1;
        Until(() =>
        {
            List<GameObject> field = new List<GameObject>(GameObject.FindGameObjectsWithTag("Beetle"));
            if (field.Count == 0 && cleared < 0)
                cleared = Time.time;
            if (field.Count > 0 && cleared >= 0)
            {
                Assert.InRange(Time.time - cleared, game.waveDelay, game.waveDelay + 0.02F);
                cleared = -1;
            }
            // Hornets are added only after the wave timing check, so hornets on the field don't
            // count as a wave.
            field.AddRange(GameObject.FindGameObjectsWithTag("Hornet"));
            int level = Number("Level");
            foreach (GameObject insect in field)
            {
                kinds.Add(insect.name);
                if (insect.name == "Beetle(Clone)" && seen.Add(insect))
                    Assert.Equal((game.minWaveSpeed + level / 100F) * 33, insect.GetComponent<Animator>().speed, 3);
            }
            // Ends once five distinct clone names have been seen and the score is above 60.
            return kinds.Count == 5 && Score() > 60;
        }, true);
    }

    [Fact]
    public void PathsLeadDownToTheBottomWithinTheirBounds()
    {
        Vector3 start = new Vector3(1, 6);
        foreach (BasePath path in new BasePath[] { new LinePath(-3, 3, start), new SinePath(-3, 3, start), new TrianglePath(-3, 3, start), new SquarePath(-3, 3, start), new RandomPath(-3, 3, start) })
        {
            Vector3 at = start;
            // The step < 10000 check stops a path that never gets below -5 from looping forever;
            // that path fails the assertion instead.
            for (int step = 0; at.y > -5; step++)
            {
                Vector3 next = path.getNextPosition(0.04F, at);
                Assert.True(next.y <= at.y && step < 10000, path + " goes down");
                // A triangle's peak may pass the nearer bound by a fifth of its distance.
                Assert.InRange(next.x, -3.4F, 3.4F);
                at = next;
            }
        }
    }

    [Fact]
    public void TapsAddTheRewardAndAPowerBeetleTakesThree()
    {
        Play();
        GameController game = Find<GameController>();
        Until(() => !game.isPaused() && Insects().Exists(i => i.name == "PowerBeetle(Clone)"), true);
        GameObject power = Insects().Find(i => i.name == "PowerBeetle(Clone)");
        int score = Score();
        // The first two taps must leave both the score and the "Beetle" tag unchanged. Only the
        // third tap smashes it and adds its reward.
        Tap(power);
        Tap(power);
        Assert.Equal(score, Score());
        Assert.Equal("Beetle", power.tag);
        Tap(power);
        Assert.Equal(score + power.GetComponent<Beetle>().reward, Score());
        Assert.Equal("Smashed", power.tag);
    }

    [Fact]
    public void FlyAndHornetSoundsLoopWhileOneIsAbout()
    {
        Play();
        foreach (string kind in new string[] { "Fly", "Hornet" })
        {
            AudioSource sound = Named(kind + " Sound").GetComponent<AudioSource>();
            // A kind counts as about while any of its clones is not tagged Smashed. Its sound must
            // be playing then and stop once none is left.
            System.Func<bool> about = () => Engine.objects.Exists(o => o.name == kind + "(Clone)" && o.tag != "Smashed");
            Until(about, true);
            Assert.True(sound.isPlaying);
            Until(() => !about(), true);
            Assert.False(sound.isPlaying);
        }
    }

    [Fact]
    public void TenSmashedBodiesAreClearedWhenTheNextWaveStarts()
    {
        Play();
        Until(() => GameObject.FindGameObjectsWithTag("Smashed").Length >= 10, true);
        // Waits until at least one smashed body has been given the "hide" trigger. Every body
        // found then must carry it, and after 3.1 more seconds each must be gone from the world.
        Until(() => System.Array.Exists(GameObject.FindGameObjectsWithTag("Smashed"), o => o.GetComponent<Animator>().trigger == "hide"), true);
        GameObject[] smashed = GameObject.FindGameObjectsWithTag("Smashed");
        Assert.True(smashed.Length >= 10);
        Assert.All(smashed, o => Assert.Equal("hide", o.GetComponent<Animator>().trigger));
        Run("wait 3.1");
        Assert.All(smashed, o => Assert.DoesNotContain(o, Engine.objects));
    }

    [Fact]
    public void TenPointsAndEachLevelShowTheNoticeThenTheInGamePanel()
    {
        Play();
        GameController game = Find<GameController>();
        Until(() => Score() >= 10, true);
        Assert.True(game.isPaused());
        Assert.Contains("text Advert Notice Text: Achievement!!!", Run("look"));
        string notice = Run("wait 2", "look");
        Assert.Contains("interstitial played", notice);
        Assert.Contains("panel In Game Panel", notice);
        Assert.Contains("text In Game Text: WOW !\\n10 Points Scored.", notice);
        Assert.DoesNotContain("insect ", notice);
        // Resuming through the button must unpause the game before play continues toward the level
        // 2 notice at 50 points.
        Run("press GameController.SetPaused false");
        Assert.False(game.isPaused());
        Until(() => Score() >= 50, true);
        string level = Run("wait 2", "look");
        Assert.Contains("text Level: LeveL 2", level);
        Assert.Contains("At Level 2 with 50 points!", level);
        Assert.Contains("panel In Game Panel", level);
    }

    [Fact]
    public void EachInsectPastTheCakeEatsAPieceAndTheLastEndsTheGame()
    {
        Play();
        Until(() => Played("Cake Piece 3", "hide_cake"));
        Assert.False(GameOver());
        Until(() => Played("Cake Piece 1", "hide_cake"));
        Assert.True(Played("Cake Piece 2", "hide_cake"));
        Assert.Contains("panel Game Over Panel", Run("wait 2.5", "look"));
    }

    [Fact]
    public void TappingAHornetShakesTheCameraAndEndsTheGame()
    {
        Play();
        Until(() => Insects("Hornet").Count > 0, true);
        Tap(Insects("Hornet")[0]);
        Assert.True(Played("Main Camera", "camera_shake"));
        Assert.Contains("panel Game Over Panel", Run("wait 1.1", "look"));
    }

    [Fact]
    public void GameOverKeepsAndReportsANewHighScoreAndOffersTheReadyVideos()
    {
        Play();
        Until(() => Score() >= 3, true);
        string over = Until(GameOver) + Run("wait 1", "look");
        int score = Score();
        Assert.Contains("interstitial played", over);
        Assert.Contains("text High Score Text: New High Score!", over);
        Assert.Contains("button GameController.ContinueGame\n", over);
        Assert.Contains("button GameController.ContinueGame2\n", over);
        Assert.Contains("leaderboard YOUR_BIKE_LEADERBOARD_ID: " + score, Run("press GameController.ShowHighScoreBoard"));
        // With noFill set, the new rewarded request gets no ad, so the second continue button must
        // disappear from the game-over screen.
        GoogleMobileAds.Api.Ad.noFill = true;
        GoogleMobileAdsRewarded.instance.RequestRewarded();
        Assert.DoesNotContain("button GameController.ContinueGame2", Run("wait 1", "look"));
        Assert.Contains("High Score: " + score, Run("back", "wait 1", "look"));
        // The second round is left to end without first reaching a set score, and its game-over
        // screen must not claim a new high score.
        Play();
        Until(GameOver);
        Assert.DoesNotContain("New High Score!", Run("wait 1", "look"));
    }

    [Fact]
    public void BackAndTheButtonsPauseAndResumeAndPausedInsectsStopUnseen()
    {
        Play();
        Until(() => Insects().Count > 0);
        GameObject insect = Insects()[0];
        string paused = Run("back", "look");
        Vector3 at = insect.transform.position;
        Assert.Contains("panel Pause Panel", paused);
        Assert.DoesNotContain("insect ", paused);
        Run("wait 1");
        // While paused, the insect must not move over a whole second; after resuming through the
        // buttons it must have moved.
        Assert.Equal(at, insect.transform.position);
        Assert.Contains("insect ", Run("back", "look"));
        Assert.Contains("panel Pause Panel", Run("press GameController.SetPaused true", "look"));
        Assert.DoesNotContain("panel Pause Panel", Run("press GameController.SetPaused false", "look"));
        Assert.NotEqual(at, insect.transform.position);
    }

    [Fact]
    public void ContinueByEitherVideoGoesOnAtTheSameLevelAndScoreWithAFullCake()
    {
        Play();
        Until(() => Score() >= 55, true);
        foreach (string video in new string[] { "ContinueGame", "ContinueGame2" })
        {
            // Each pass waits for the next game over and continues with one of the two videos. The
            // score and level 2 must carry over, and no cake piece may stay hidden.
            Until(GameOver);
            int score = Score();
            string back = Run("press GameController." + video, "wait 1", "look");
            Assert.Contains("played", back);
            Assert.Contains("text Score: Score " + score + "\n", back);
            Assert.Contains("text Level: LeveL 2\n", back);
            Assert.DoesNotContain("hide_cake", back);
            Assert.False(GameOver());
        }
    }

    [Fact]
    public void RestartStartsAFreshRoundAndExitGoesToTheMainMenu()
    {
        Play();
        Until(() => Score() >= 3, true);
        Until(GameOver);
        Assert.Contains("text Score: Score 0", Run("press GameController.RestartGame", "wait 1", "look"));
        Assert.Contains("panel Main Panel", Run("press GameController.ExitGame", "wait 1", "look"));
    }
}
