/*
 * Runs the main menu. On start it plays or mutes the music according to the saved sound setting,
 * shows the version line and the saved high and last scores, and brings up the ad banner. Play
 * hides the banner and the menu panel, fades in the loading panel, and loads scene 1 once that
 * animation's clip length has passed. The first Back press asks for confirmation and a second one
 * quits, while any touch or other key cancels the prompt. CheckHiScore saves scores to PlayerPrefs
 * and posts new highs to the leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour {

	public CanvasGroup mainPanel;
	public CanvasGroup loadingPanel;
	public Image sounButtonCrossImage;
	public AudioSource clickSound;
	public Text CopyrightText;

	private const string strCopyright = "(c) Belvodor Tech 2019";
	private const string strPressBack = "Press [Back] Again to Quit";
	private bool m_bBackPressed = false;

	void Awake()
	{
	}

	void Start ()
	{
		Debug.Log("UniqueDeviceID= " + SystemInfo.deviceUniqueIdentifier);

		// The sound preference defaults to 1 (on) when it has never been saved; 0 mutes music,
		// click sounds and insect sounds.
		if(PlayerPrefs.GetInt("sound", 1) == 1)
		{
			GetComponent<AudioSource>().Play();
		} else {
			sounButtonCrossImage.enabled = true;
		}

		UpdateCopyright();
		loadScores();
		showScores();

		GoogleMobileAdsBanner.InitAdmobFirstScene ();
		GoogleMobileAdsBanner.instance.showBanner (true);
	}

	private void UpdateCopyright()
	{
		if(this.CopyrightText!=null)
		{
			this.CopyrightText.text = strCopyright + " v" + Application.version;
		}


	}


	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// back has been pressed
			// ask for a quit confirm
			if(!this.m_bBackPressed )
			{
				this.m_bBackPressed = true;
				CopyrightText.text = strPressBack;
			}
			else
			{
				Application.Quit();
			}

		}
		else if(Input.touchCount>0)
		{
			if(this.m_bBackPressed )
			{
				this.m_bBackPressed = false;
				this.UpdateCopyright();
			}
		}
		else if(Input.anyKeyDown )
		{
			if(this.m_bBackPressed )
			{
				this.m_bBackPressed = false;
				this.UpdateCopyright();
			}
		}
	}


	public void PlayButtonEvent()
	{
		GoogleMobileAdsBanner.instance.showBanner (false);

		if(PlayerPrefs.GetInt("sound", 1) == 1)
		{
			this.clickSound.Play();
		}

		StartCoroutine(this.StartGame());
	}

	IEnumerator StartGame()
	{
		this.mainPanel.blocksRaycasts = false;
		this.mainPanel.GetComponent<Animation>()["hide_panel"].speed = 1.5f;
		this.mainPanel.GetComponent<Animation>().Play("hide_panel");

		this.loadingPanel.gameObject.SetActive(true);

		this.loadingPanel.GetComponent<Animation>()["show_panel"].speed = 1.5f;
		this.loadingPanel.GetComponent<Animation>().Play("show_panel");

		// Waits for the clip's stored length; the clip plays at 1.5 times speed, so the wait lasts
		// longer than the visible fade.
		yield return new WaitForSeconds(this.loadingPanel.GetComponent<Animation>()["show_panel"].length);

		Application.LoadLevel(1);

	}

	public void ExitButtonEvent()
	{
		Application.Quit();
	}

	public void SoundButtonEvent()
	{
		if(PlayerPrefs.GetInt("sound", 1) == 1)
		{
			PlayerPrefs.SetInt("sound", 0);
			this.sounButtonCrossImage.enabled = true;
			GetComponent<AudioSource>().Pause();
		}
		else
		{
			PlayerPrefs.SetInt("sound", 1);
			this.sounButtonCrossImage.enabled = false;
			GetComponent<AudioSource>().Play();
			this.clickSound.Play();
		}
	}

	public void RecordsButtonEvent()
	{
		AnWrapDS.FirebaseLog ("show_leaderboard_mainmenu");
		GPGDemo.showLeaderBoard ();
	}

	public void RateAppButtonEvent()
	{
		AnWrapDS.FirebaseLog ("rate_app_button_mainmenu");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.belvodortech.bugkillsmash");
	}

	/// <summary>
	/// These are static, so they survive scene loads and CheckHiScore works without a menu
	/// instance.
	/// </summary>
	private static int m_siHighScore;
	private static int m_siLastScore;

	public static bool CheckHiScore(int iLast)
	{
		bool bIsNewHiScore = false;
		FirebaseAnalytics.SetUserProperty("lastscore", iLast.ToString());
		// Because the test is <=, a score that ties the high score also counts as new and is
		// posted to the leaderboard again.
		if(m_siHighScore <= iLast)
		{
			FirebaseAnalytics.SetUserProperty("hiscore", iLast.ToString());
			m_siHighScore = iLast;
			PlayerPrefs.SetInt("hiscore", m_siHighScore);
			bIsNewHiScore = true;

			try {
				// Scores go to the bike leaderboard; a UnityException is logged and swallowed so
				// that the saves below still run.
				GPGDemo.OnAddScoreToLeaderBoard(iLast,  true);
			} catch(UnityException) {
				Debug.Log("CheckHiScore: caught unity exception");
			}
		}
		m_siLastScore = iLast;
		PlayerPrefs.SetInt("lastscore", m_siLastScore);
		PlayerPrefs.Save();

		return bIsNewHiScore;
	}

	public void loadScores() {
		// The current in-memory values serve as defaults, so a missing key keeps what is already
		// held.
		m_siHighScore = PlayerPrefs.GetInt("hiscore", m_siHighScore);
		m_siLastScore = PlayerPrefs.GetInt("lastscore", m_siLastScore);
	}

	public Text textScores;
	public void showScores() {
		textScores.text = "High Score: " + m_siHighScore + "\nLast Score: " + m_siLastScore;
	}
}
