/*
 * Gates level loads behind an ad menu and runs the coin shop and ad results on the "AdShowMenu"
 * scene. ShowAdBeforeLevel records the target level in static fields, then loads either that level
 * or the ad menu. On the menu, the player can watch a rewarded video, get an interstitial as a
 * fallback, or pay coins. Each success path ends in startGameEtc, which loads the recorded level.
 * Coins and the doubler come from Purchaser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class GameGlobalsCoinShop
{
    public static bool m_sbEnableCheats = false;
    public static bool m_sbGodMode = false;
    public static bool m_sbNoDie = false;
    public static bool m_sbUnlockAll = false;
    public static bool m_sbShowAdverts = true;
    public static bool m_sbTizVol = true;
    public static float m_sfVolume = 0.3f;
    public static bool m_sDoAPFlow = true;
    /// <summary>
    /// Number of opening levels that skip the ad menu; both ShowAdBeforeLevel overloads use it.
    /// </summary>
    public static int m_siLevelsBeforeAdShow = 4;
    /// <summary>
    /// When 1, both ShowAdBeforeLevel overloads skip the ad menu.
    /// </summary>
    public static int m_siRemoveAds = 0;
    /// <summary>
    /// Pending target, kept across the switch to the ad menu. ShowAdBeforeLevel sets either the
    /// name or the index and clears the other to null or -1, so startGameEtc knows which one to
    /// load.
    /// </summary>
    static string m_strLevel = "Lv 1";
    static int iLevelBuildIndex = -1;
    /// <summary>
    /// Set true by LoadCoinShop and false by both ShowAdBeforeLevel overloads.
    /// </summary>
    public static bool m_sbOpenCoinShop = false;

    public const string cstrDoIapFlow = "doiapflow";

    public Text textCoinsEtc;
    private const string fmt2 = "Coin Doubler: {0}\nForced Ads: {1}\nYou got total {2} Coins!";

    /// <summary>
    /// Passed as the doubler flag when crediting coins in ForCoinsGoogleAdShowSuccess and
    /// EarnCoinsUnityAdDone.
    /// </summary>
    public bool m_sbCoinDoublerOnEarned = false;

    public Button btnPlayNoAd;
    public GameObject[] agoBtnsToHide;
    public GameObject[] agoMoreToHide;
    public GameObject[] agoBtnsToHideTalsaNex;

    public Text TextGamesBeforeForced;
    public Button btnTest;

    public GameObject goPanel;

    public Button btnCoins2x;

    public Button btnRemoveForced;

    public Button btnPlayCoinShop;

    const string formatStr = "Game ({0}/{1}) - You Must See Video Ad or pay Coins once every {1} games\nYou got {2} coins right now!";
    int gameCount = 1;
    int adEveryXGames = 3;

    private int getCoinMultiplier()
    {
        return Purchaser.getCoinMultiplier();
    }

    private void AddCoins(int iCoins, bool bDoubler)
    {
        Purchaser.AddCoins(iCoins, bDoubler, null);
    }

    private int getCoins()
    {
        return Purchaser.getCoins();
    }

    /// <summary>
    /// Skips the ad for a flat 50 coins. With 70 coins the balance drops to 20 and the level loads;
    /// with 30, the label shows the shortfall instead.
    /// </summary>
    public void PayCoinsToSkip()
    {
        AnWrapDS.FirebaseLog("pay_coins_skip_vid_ad");
        if (getCoins() >= 50)
        {
            AddCoins(-50, false);

            PlayNoWatchAd();
        }
        else
        {
            TextGamesBeforeForced.text = "Not Enough Coins to Pay Coins and Skip Ad - You Need 50 Coins, You Got " + getCoins() + " coins.";
        }

    }



    public void CoinShop()
    {
        
    }

    public void unityAdDone()
    {
        AnWrapDS.FirebaseLog("unity_ad_vid_done");
        Debug.Log("now in func - unityAdDone");
        PlayNoWatchAd();
    }

    public void InterAdDoneNoUnityVid()
    {
        AnWrapDS.FirebaseLog("no_unity_ad_inter_done");
        Debug.Log("now in func - interadDone");
        PlayNoWatchAd();
    }

    public void InterAdDoneNoAdmobVid()
    {
        AnWrapDS.FirebaseLog("no_admob_vid_inter_done");
        Debug.Log("now in func - interadDone");
        PlayNoWatchAd();
    }

    /// <summary>
    /// Tries the Unity rewarded video first. If it can't be shown and neither the AdMob video nor
    /// Unity Advertisement is ready, an AdMob interstitial is shown; otherwise nothing happens.
    /// </summary>
    public void WatchUnityAd()
    {
        if (UnityVideoAd.instance.showAd(unityAdDone))
        {
            AnWrapDS.FirebaseLog("unity_ad_vid_show");
        }
        else
        {
            if (!GoogleMobileAdsRewarded.instance.isVideoLoaded()
                && !Advertisement.IsReady())
            {
                AnWrapDS.FirebaseLog("no_unity_ad_inter_show");
                if (GoogleMobileAdsBanner.instance != null)
                {
                    GoogleMobileAdsBanner.instance.ShowInterstitial(InterAdDoneNoUnityVid);
                }
            }
        }
    }

    public void WatchGoogleAd()
    {
        if (GoogleMobileAdsRewarded.instance.showAd(GoogleAdShowSuccess))
        {
            AnWrapDS.FirebaseLog("admob_ad_vid_show");
        }
        else
        {
            if (!GoogleMobileAdsRewarded.instance.isVideoLoaded()
                && !Advertisement.IsReady())
            {
                AnWrapDS.FirebaseLog("no_admob_vid_inter_show");
                if (GoogleMobileAdsBanner.instance != null)
                {
                    GoogleMobileAdsBanner.instance.ShowInterstitial(InterAdDoneNoAdmobVid);
                }
            }
        }
    }

    public void GoogleAdShowSuccess()
    {
        AnWrapDS.FirebaseLog("admob_ad_vid_done");
        PlayNoWatchAd();
    }

    /// <summary>
    /// Unlike WatchGoogleAd, there is no interstitial fallback here.
    /// </summary>
    public void ForCoinsWatchGoogleAd()
    {
        if (GoogleMobileAdsRewarded.instance.showAd(ForCoinsGoogleAdShowSuccess))
        {
            AnWrapDS.FirebaseLog("admob_ad_vid_show");
        }
    }

    public void ForCoinsGoogleAdShowSuccess()
    {
        AnWrapDS.FirebaseLog("admob_ad_vid_done");
        AddCoins(65, m_sbCoinDoublerOnEarned);
        PlayNoWatchAd();
    }

    public static void LoadCoinShop()
    {
        m_sbOpenCoinShop = true;
        SceneManager.LoadScene("AdShowMenu", LoadSceneMode.Single);
    }

    /// <summary>
    /// With the initial limit of 4, build indices up to 5 load directly, so index 5 loads at once
    /// while index 6 goes to the ad menu.
    /// </summary>
    public static void ShowAdBeforeLevel(int iLevelBuildIndexIn)
    {
        m_sbOpenCoinShop = false;
        m_strLevel = null;
        iLevelBuildIndex = iLevelBuildIndexIn;
        if (m_siRemoveAds == 1 || iLevelBuildIndex <= (m_siLevelsBeforeAdShow + 1))
        {
            SceneManager.LoadScene(iLevelBuildIndex);
        }
        else
        {
            SceneManager.LoadScene("AdShowMenu", LoadSceneMode.Single);
        }
    }

    /// <summary>
    /// Builds the ad-free names, for example "Lv 1|Lv 2|Lv 3|Lv 4|" for a limit of 4.
    /// </summary>
    public static string getCheckIfSkip()
    {
        string strRet = "";
        for (int i1 = 1; i1 <= m_siLevelsBeforeAdShow; i1++)
        {
            strRet += string.Format("Lv {0}|",i1);
        }
        return strRet;
    }

    public static void ShowAdBeforeLevel(string strLevel)
    {
        m_sbOpenCoinShop = false;
        m_strLevel = strLevel;
        iLevelBuildIndex = -1;
        // Substring test against that list: "Lv 3" is found and loads directly, while "Lv 5" and
        // "Lv 10" are not found and go to the ad menu.
        if (m_siRemoveAds == 1 || getCheckIfSkip().Contains(strLevel))
        {
            SceneManager.LoadScene(strLevel, LoadSceneMode.Single);
        }
        else
        {
            SceneManager.LoadScene("AdShowMenu", LoadSceneMode.Single);
        }
    }

    public void PlayNoWatchAd()
    {
        startGameEtc();
    }

    /// <summary>
    /// Loads the level recorded by ShowAdBeforeLevel, preferring a non-empty name over the index;
    /// if neither is set, it only logs.
    /// </summary>
    public void startGameEtc()
    {
        Debug.Log("startGameEtc entered... lev str: " + (m_strLevel!=null? m_strLevel : "(null)") +  " -- levelID-- " + iLevelBuildIndex);
        if (m_strLevel != null && m_strLevel != "")
        {
            SceneManager.LoadScene(m_strLevel, LoadSceneMode.Single);
        }
        else if (iLevelBuildIndex != -1)
        {
            SceneManager.LoadScene(iLevelBuildIndex, LoadSceneMode.Single);
        }
        else
        {
            Debug.Log("startGameEtc - not a valid level to load");
        }
    }

    public static void GotoMainMenu()
    {
        SceneManager.LoadScene("Main Menu", LoadSceneMode.Single);
    }

    /// <summary>
    /// The earn-coins handlers credit coins and refresh the label without leaving the scene.
    /// </summary>
    private void EarnCoinsUnityAdDone()
    {
        AddCoins(50, m_sbCoinDoublerOnEarned);
        UpdateCoinsEtc();
    }

    public void EarnCoinsUnityAd()
    {
        UnityVideoAd.instance.showAd(EarnCoinsUnityAdDone);
    }

    /// <summary>
    /// The AdMob reward is 65 coins and never sets the doubler flag.
    /// </summary>
    private void EarnCoinsGoogleAdDone()
    {
        AddCoins(65, false);
        UpdateCoinsEtc();
    }

    public void EarnCoinsGoogleAd()
    {
        GoogleMobileAdsRewarded.instance.showAd(EarnCoinsGoogleAdDone);
    }

 
    /// <summary>
    /// Disables the purchase buttons for anything already owned. The doubler counts as owned when
    /// the multiplier is exactly 2, and ad removal when the "remove_ads" pref is 1. Each UI
    /// reference is null-checked.
    /// </summary>
    public void UpdateCoinsEtc()
    {
        string strCoinsYesNo;
        string strAdYesNo;
        bool bAdsRemoved = PlayerPrefs.GetInt("remove_ads", 0)==1;
        bool bOwnDoubler = (getCoinMultiplier() == 2);

        strCoinsYesNo = bOwnDoubler?"You Own it!":"Not Yet Got";
        strAdYesNo = bAdsRemoved?"Removed":"Not yet Removed";

        if (btnRemoveForced != null)
            btnRemoveForced.enabled = !bAdsRemoved;
        if (btnCoins2x != null)
            btnCoins2x.enabled = !bOwnDoubler;

        string strText = string.Format(fmt2, strCoinsYesNo, strAdYesNo, getCoins().ToString());
        if (textCoinsEtc != null)
            textCoinsEtc.text = strText;

    }

}
