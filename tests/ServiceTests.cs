/*
 * Exercises the Play Games, AdMob, Unity Ads and coin-shop code with the same restartable player
 * harness, by calling static service methods directly and by pressing buttons by name. Coins, ad
 * counters and the remove_ads and coin_doubler flags live in PlayerPrefs, which the harness
 * deletes before each test, so every test starts with zero coins. PendingLevel loads level 1
 * through the ad gate and returns to the menu, which leaves a pending level that a later shop
 * action starts.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : PlayerRun
{
    [Fact]
    public void PlayGamesSignsInAtStartOutByButtonAndInAgainByTheBoards()
    {
        string look = Run("look");
        Assert.Contains("button GPGDemo.OnLogOut", look);
        Assert.DoesNotContain("button GPGDemo.LogIn", look);
        look = Run("press GPGDemo.OnLogOut", "look");
        Assert.Contains("button GPGDemo.LogIn", look);
        Assert.DoesNotContain("button GPGDemo.OnLogOut", look);
        foreach (string board in new string[] { "btnLeaderboardBike", "btnLeaderboardCar", "OnShowAchievements" })
        {
            // Every board is pressed while logged out, so the press must sign in and must not also
            // open the board.
            Run("press GPGDemo.OnLogOut");
            string signIn = Run("press GPGDemo." + board);
            Assert.Contains("signed in", signIn);
            Assert.DoesNotContain("[Play Games] leaderboard", signIn);
            Assert.DoesNotContain("[Play Games] achievements", signIn);
        }
    }

    [Fact]
    public void ScoresAndAchievementsAreKeptOnlyWhenSignedIn()
    {
        // Nothing has logged out yet, so the player is still signed in from start-up and both the
        // score and the achievement are recorded.
        GPGDemo.OnAddScoreToLeaderBoard(42, true);
        GPGDemo.OnAchievement("achievement_1");
        string shown = Run("press GPGDemo.btnLeaderboardBike", "press GPGDemo.btnLeaderboardCar", "press GPGDemo.OnShowAchievements", "press MainMenu.RecordsButtonEvent", "press GPGDemo.doLoadAchievements");
        Assert.Contains("leaderboard YOUR_BIKE_LEADERBOARD_ID: 42", shown);
        // Only the bike board got a score, so the car board reports none.
        Assert.Contains("leaderboard YOUR_CAR_LEADERBOARD_ID: no score", shown);
        Assert.Contains("achievement_1 100%", shown);
        Assert.Contains("show_leaderboard_mainmenu", shown);
        Assert.Contains("Got 1 achievement instances", shown);
        Run("press GPGDemo.OnLogOut");
        // Signed out, a score still logs a Firebase event and the achievement sets an
        // unauthenticated user property, but nothing is printed with the Play Games prefix.
        string notSignedIn = Printed(() =>
        {
            GPGDemo.OnAddScoreToLeaderBoard(50, true);
            GPGDemo.OnAchievement("achievement_2");
            GPGDemo.showLeaderBoard();
        });
        Assert.Contains("[Firebase] event post_score", notSignedIn);
        Assert.Contains("last_achievement__not_auth=unknown_achievement", notSignedIn);
        Assert.DoesNotContain("[Play Games]", notSignedIn);
        // After signing in again the bike board still shows 42, not the 50 posted while signed
        // out.
        Assert.Contains("leaderboard YOUR_BIKE_LEADERBOARD_ID: 42", Run("press GPGDemo.LogIn", "press GPGDemo.OnShowLeaderBoard true"));
    }

    [Fact]
    public void BannerIsMadeOnceAndShowsHidesAndMovesUntilAdsAreRemoved()
    {
        GameObject adObject = GoogleMobileAdsBanner.myGameObject;
        GoogleMobileAdsBanner banner = GoogleMobileAdsBanner.instance;
        // A round trip into the game and back to the menu must reuse the same banner object and
        // instance.
        Run("press MainMenu.PlayButtonEvent", "wait 1", "press GameController.ExitGame", "wait 1");
        Assert.Same(adObject, GoogleMobileAdsBanner.myGameObject);
        Assert.Same(banner, GoogleMobileAdsBanner.instance);
        Assert.Contains(adObject, Engine.objects);
        Assert.Contains("banner hidden", Printed(() => banner.showBanner(false)));
        Assert.Contains("banner shown at Bottom", Printed(() => banner.showBanner(true)));
        Assert.Contains("banner shown at BottomLeft", Printed(() => banner.setPosition(0)));
        // Position 1 is plain Bottom, and the trailing newline keeps this assert from matching
        // BottomLeft or BottomRight.
        Assert.Contains("banner shown at Bottom\n", Printed(() => banner.setPosition(1)));
        Assert.Contains("banner shown at BottomRight", Printed(() => banner.setPosition(2)));
        // Once remove_ads is set and updateRemoveAds has run, showBanner(true) hides the banner
        // instead of showing it.
        PlayerPrefs.SetInt("remove_ads", 1);
        string removed = Printed(() =>
        {
            GoogleMobileAdsBanner.updateRemoveAds();
            banner.showBanner(true);
        });
        Assert.Contains("banner hidden", removed);
        Assert.DoesNotContain("shown", removed);
    }

    [Fact]
    public void InterstitialRunsItsCallbackOnceWhenClosedAndAnotherIsRequested()
    {
        int closed = 0;
        string shown = Printed(() => GoogleMobileAdsBanner.instance.ShowInterstitial(() => closed++));
        // Closing is simulated by calling the handler with a null sender. The callback runs once,
        // and a new interstitial is requested, so one is loaded afterwards.
        GoogleMobileAdsBanner.instance.HandleOnAdClosed(null, System.EventArgs.Empty);
        Assert.Equal(1, closed);
        Assert.Contains("interstitial played", shown);
        Assert.Contains("interstitial loaded", shown);
        Assert.True(GoogleMobileAdsBanner.instance.IsInterstitialLoaded());
    }

    [Fact]
    public void TestDevicesPairByIndex()
    {
        // The index in the device id picks the AdMob test device with the same index:
        // TEST_DEVICE_ID_2 gives ADMOB_TEST_DEVICE_ID_2.
        SystemInfo.deviceUniqueIdentifier = "TEST_DEVICE_ID_2";
        GoogleMobileAdsBanner.addTestDevices();
        Assert.Equal("ADMOB_TEST_DEVICE_ID_2", GameGlobalsDS.cstrAdmobTestDevice);
        Assert.Contains("for test device ADMOB_TEST_DEVICE_ID_2", Printed(GoogleMobileAdsBanner.instance.RequestInterstitial));
        // An unknown device leaves the earlier pairing in place.
        SystemInfo.deviceUniqueIdentifier = "another device";
        GoogleMobileAdsBanner.addTestDevices();
        Assert.Equal("ADMOB_TEST_DEVICE_ID_2", GameGlobalsDS.cstrAdmobTestDevice);
    }

    [Fact]
    public void UnityAdTriggerShowsThePlacementOnceReadyAndKeepsTheResult()
    {
        UnityAdShow.triggerAd(true);
        // Waiting a second at the menu prints nothing from Unity Ads; the placement plays only
        // after Play is pressed.
        Assert.DoesNotContain("[Unity Ads]", Run("wait 1"));
        string shown = Play();
        Assert.Contains("placement 'rewardedVideo' played: Finished", shown);
        Assert.Equal(UnityAdShow.AD_RESULT_FIN, UnityAdShow.siAdRes);
        Assert.True(UnityAdShow.sbAdDone && UnityAdShow.sbToDoReward);
        Assert.Equal(1, PlayerPrefs.GetInt("unity_ad_success_count"));
        // A skipped result with triggerAd(false) plays an empty placement name and marks the ad
        // done without a reward. It counts one skip, and the show count reaches 2 over both runs.
        Advertisement.viewerResult = ShowResult.Skipped;
        UnityAdShow.triggerAd(false);
        Assert.Contains("placement '' played: Skipped", Run("wait 0.1"));
        Assert.Equal(UnityAdShow.AD_RESULT_SKIP, UnityAdShow.siAdRes);
        Assert.True(UnityAdShow.sbAdDone);
        Assert.False(UnityAdShow.sbToDoReward);
        Assert.Equal(1, PlayerPrefs.GetInt("unity_ad_skip_count"));
        Assert.Equal(2, PlayerPrefs.GetInt("unity_ad_show_count"));
    }

    /// <summary>
    /// Only the two Text labels that the tested shop methods write to are attached.
    /// </summary>
    static GameGlobalsCoinShop Shop()
    {
        GameGlobalsCoinShop shop = new GameGlobalsCoinShop();
        shop.TextGamesBeforeForced = new GameObject("Games Before Forced").AddComponent<Text>();
        shop.textCoinsEtc = new GameObject("Coins").AddComponent<Text>();
        return shop;
    }

    /// <summary>
    /// Makes level 1 the pending one and goes back to the main menu.
    /// </summary>
    int PendingLevel()
    {
        // Level 1 loads straight away, then GotoMainMenu loads scene 0. The returned 0 lets
        // callers assert that the menu was reached.
        GameGlobalsCoinShop.ShowAdBeforeLevel(1);
        Run("wait 0.1");
        Assert.Equal(1, Engine.loadedLevel);
        GameGlobalsCoinShop.GotoMainMenu();
        Run("wait 0.1");
        return Engine.loadedLevel;
    }

    [Fact]
    public void PayingFiftyCoinsSkipsTheAd()
    {
        GameGlobalsCoinShop shop = Shop();
        Assert.Equal(0, PendingLevel());
        shop.PayCoinsToSkip();
        // With 0 coins the payment is refused, and the message names the 50-coin price.
        Assert.Equal("Not Enough Coins to Pay Coins and Skip Ad - You Need 50 Coins, You Got 0 coins.", shop.TextGamesBeforeForced.text);
        // 60 coins minus the 50-coin price leaves 10, and the pending level 1 then loads.
        Purchaser.AddCoins(60, false, null);
        shop.PayCoinsToSkip();
        Run("wait 0.1");
        Assert.Equal(10, Purchaser.getCoins());
        Assert.Equal(1, Engine.loadedLevel);
    }

    [Fact]
    public void VideosStartThePendingLevelOrFallBackToAnInterstitial()
    {
        GameGlobalsCoinShop shop = Shop();
        GameGlobalsCoinShop.ShowAdBeforeLevel("Lv 2");
        // With noFill set, the rewarded request gets no ad, and the output of WatchUnityAd shows
        // an interstitial and then the pending 'Lv 2' scene.
        Ad.noFill = true;
        GoogleMobileAdsRewarded.instance.RequestRewarded();
        string fallback = Printed(shop.WatchUnityAd);
        Assert.Contains("interstitial played", fallback);
        Assert.Contains("no_unity_ad_inter_done", fallback);
        Assert.Contains("'Lv 2'", fallback);
        Ad.noFill = false;
        Assert.Equal(0, PendingLevel());
        GoogleMobileAdsRewarded.instance.RequestRewarded();
        // The press output and the wait output are joined because the played message may come from
        // either.
        Assert.Contains("rewarded video played", Printed(shop.WatchGoogleAd) + Run("wait 0.1"));
        Assert.Equal(1, Engine.loadedLevel);
        Assert.Equal(0, PendingLevel());
        Assert.Contains("placement 'rewardedVideo' played", Printed(shop.WatchUnityAd) + Run("wait 0.1"));
        Assert.Equal(1, Engine.loadedLevel);
    }

    [Fact]
    public void VideosEarnCoinsDoubledOnlyWithTheDoubler()
    {
        GameGlobalsCoinShop shop = Shop();
        PendingLevel();
        // Traced: a Google earn takes coins from 0 to 65, and a Unity earn adds 50 (115).
        // m_sbCoinDoublerOnEarned alone still adds 50 (165). With the coin_doubler pref the Unity
        // earn adds 100 (265). The next Google earn adds 65 (330), and ForCoinsWatchGoogleAd adds
        // 130 (460), then loads the pending level.
        shop.EarnCoinsGoogleAd();
        Assert.Equal("Coin Doubler: Not Yet Got\nForced Ads: Not yet Removed\nYou got total 65 Coins!", shop.textCoinsEtc.text);
        shop.EarnCoinsUnityAd();
        Assert.Equal(115, Purchaser.getCoins());
        shop.m_sbCoinDoublerOnEarned = true;
        shop.EarnCoinsUnityAd();
        Assert.Equal(165, Purchaser.getCoins());
        PlayerPrefs.SetInt("coin_doubler", 1);
        shop.EarnCoinsUnityAd();
        Assert.Equal("Coin Doubler: You Own it!\nForced Ads: Not yet Removed\nYou got total 265 Coins!", shop.textCoinsEtc.text);
        shop.EarnCoinsGoogleAd();
        Assert.Equal(330, Purchaser.getCoins());
        shop.ForCoinsWatchGoogleAd();
        Run("wait 0.1");
        Assert.Equal(460, Purchaser.getCoins());
        Assert.Equal(1, Engine.loadedLevel);
    }

    [Fact]
    public void LevelGateLoadsEarlyLevelsDirectlyAndOthersThroughTheAdMenu()
    {
        // Numeric levels up to 5 and "Lv" names up to 4 load directly, while 6 and "Lv 5" go
        // through AdShowMenu. The coin shop also goes there and sets m_sbOpenCoinShop.
        Assert.Contains("'5'", Printed(() => GameGlobalsCoinShop.ShowAdBeforeLevel(5)));
        Assert.Contains("'AdShowMenu'", Printed(() => GameGlobalsCoinShop.ShowAdBeforeLevel(6)));
        Assert.Contains("'Lv 4'", Printed(() => GameGlobalsCoinShop.ShowAdBeforeLevel("Lv 4")));
        Assert.Contains("'AdShowMenu'", Printed(() => GameGlobalsCoinShop.ShowAdBeforeLevel("Lv 5")));
        Assert.Contains("'AdShowMenu'", Printed(GameGlobalsCoinShop.LoadCoinShop));
        Assert.True(GameGlobalsCoinShop.m_sbOpenCoinShop);
        // With m_siRemoveAds set to 1, the gate loads the level itself even above those limits.
        GameGlobalsCoinShop.m_siRemoveAds = 1;
        Assert.Contains("'6'", Printed(() => GameGlobalsCoinShop.ShowAdBeforeLevel(6)));
        Assert.Contains("'Lv 5'", Printed(() => GameGlobalsCoinShop.ShowAdBeforeLevel("Lv 5")));
    }

    [Fact]
    public void UsageCountersReturnTheCountBeforeAndReportIt()
    {
        // UpdateIntProp returns the count from before its increment, 0 and then 1, and reports it
        // as a user property.
        string reported = Printed(() => Assert.Equal(0, AdUtil.UpdateIntProp("games_done")));
        Assert.Contains("user property games_done=0", reported);
        Assert.Equal(1, AdUtil.UpdateIntProp("games_done"));
        // StartAgain saves the prefs, so the count of 2 from the two calls survives the restart.
        StartAgain();
        Assert.Equal(2, PlayerPrefs.GetInt("games_done"));
    }
}
