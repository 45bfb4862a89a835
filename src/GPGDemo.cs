/*
 * Connects the game to Google Play Games and Firebase Analytics. Start activates the platform and
 * signs in, and Update switches the login and logout button groups each frame to match the sign-in
 * state. Button handlers for leaderboards and achievements start a login first when the user is
 * signed out. The static helpers log analytics events in every case, but they report scores and
 * achievement progress only for an authenticated local user.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.UI;
using Firebase.Analytics;
using UnityEngine.SocialPlatforms;

public class GPGDemo : MonoBehaviour
{
	//現在の状況をUIのTextに表示する為の参照
	public Text txtStatus;

	//ログインボタンと
	//ログアウトボタンを
	//する為の参照
	public string leaderboard;
	public Button btnLogin;
	public Button btnLogout;

	public Button btnBikeLb;
	public Button btnCarLb;

	public GameObject goLogin;
	public GameObject goLogout;

	public GameObject goCarLb, goBikeLb;

	void SetStatus(string strStatus) {
		txtStatus.text = strStatus;
	}

	void Start () {
		//Google Play Gamesを起動するには
		//ログインの前にまずこれをコール
		PlayGamesPlatform.DebugLogEnabled = true;
		// After Activate, Social.Active is the PlayGamesPlatform instance that the casts in Update
		// and in the button handlers depend on.
		PlayGamesPlatform.Activate();
		//ログイン処理をコール。
		LogIn ();
	}

	void Update() {

		//現在のユーザーがログインしてない状態の時...
		if (!((PlayGamesPlatform)Social.Active).IsAuthenticated()) 
		{
			//ログインボタンを有効にして
			goLogin.SetActive(true);
			//ログアウトボタンを無効化する
			goLogout.SetActive(false);

		} else {
			//ログインボタンを無効にして
			goLogin.SetActive(false);
			//ログアウトボタンを有効化する
			goLogout.SetActive(true);
		} 
	}

	//ユーザーのログイン処理
	public void LogIn() {
		SetStatus("Logging into Google Play Services");
		//Authenticateメソッドによるユーザー認識の要求
		//引数には、認識後に実行するコードを指定する。
		Social.localUser.Authenticate((bool success) => {
			// On success, the login event is logged and the player's name and id are stored as
			// Firebase user properties; achievements are then loaded and written to the log.
			if (success) {
				FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
				FirebaseAnalytics.SetUserProperty ("gpg_username", PlayGamesPlatform.Instance.localUser.userName);
				FirebaseAnalytics.SetUserProperty ("gpg_id", PlayGamesPlatform.Instance.localUser.id);
				Debug.Log ("Login Sucess");

				//ログアウトボタンを有効に（任意）
				btnLogout.enabled = true;
				doLoadAchievements();

			} else {
				Debug.Log ("Login failed");
			}
		});
	}

	// LeaderBoardの入口
	public void btnLeaderboardBike() {
		//現在のユーザーがログインしてない時は
		if (!((PlayGamesPlatform)Social.Active).IsAuthenticated()) {
			//ログイン処理をする。
			LogIn ();
		} else {
			//リーダーボードを表示させるメソッドをコール。
			OnShowLeaderBoard(true);
		}
	}

	public void btnLeaderboardCar() {
		//現在のユーザーがログインしてない時は
		if (!((PlayGamesPlatform)Social.Active).IsAuthenticated()) {
			//ログイン処理をする。
			LogIn ();
		} else {
			//リーダーボードを表示させるメソッドをコール。
			OnShowLeaderBoard(false);
		}
	}

	public static void showLeaderBoard() {
		// Does nothing when the user is signed out, unlike the instance handlers, which start a
		// login; it always opens the bike leaderboard.
		if (((PlayGamesPlatform)Social.Active).IsAuthenticated () && Social.Active != null ) {
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ("YOUR_BIKE_LEADERBOARD_ID");
			return;
		}
	}

	public void OnShowLeaderBoard(bool bIsBike)
	{
		// The event is logged even when the call ends in a login attempt rather than the
		// leaderboard.
		FirebaseAnalytics.LogEvent ("show_leaderboard");

		if(!((PlayGamesPlatform)Social.Active).IsAuthenticated())
		{
			LogIn();
			return;
		}
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(bIsBike? "YOUR_BIKE_LEADERBOARD_ID": "YOUR_CAR_LEADERBOARD_ID");
		return;
	}

	public void OnShowAchievements()
	{
		FirebaseAnalytics.LogEvent ("show_achievements");

		if(!((PlayGamesPlatform)Social.Active).IsAuthenticated())
		{
			LogIn();
			return;
		}
		Social.Active.ShowAchievementsUI();
	}


	public static void OnAddScoreToLeaderBoard(int iScore, bool bIsBike)
	{
		FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventPostScore);
		// The score becomes a string user property before the sign-in check, so scores from
		// signed-out players are still recorded.
		FirebaseAnalytics.SetUserProperty("high_score", iScore.ToString());

		if (Social.localUser.authenticated) {
			
			Social.ReportScore (iScore, bIsBike? "YOUR_BIKE_LEADERBOARD_ID": "YOUR_CAR_LEADERBOARD_ID", (bool success) => {
				if (success) {
					Debug.Log ("Update Score Success");
				} else {
					Debug.Log ("Update Score Fail");
				}
			});
		}

	}

	public static string getAchName(string strAchId) {

		return "unknown_achievement";
	}

	/// <summary>
	/// achProg defaults to 100, which reports the achievement as fully complete.
	/// </summary>
	public static void OnAchievement(string achievementID, double achProg = 100.0d)
	{
		// The third argument encodes sign-in state: 1 signed in, 0 signed out, -1 when there is no
		// local user.
		FirebaseAnalytics.LogEvent ("on_achievement", getAchName (achievementID), Social.localUser != null? (Social.localUser.authenticated ? 1 :0) :-1);

		FirebaseAnalytics.SetUserProperty("last_achievement", getAchName (achievementID));

		if (Social.localUser.authenticated) {
			FirebaseAnalytics.SetUserProperty("auth_last_achievement", getAchName (achievementID));
			Social.ReportProgress (achievementID, achProg, (bool success) => {
				if (success) {
					Debug.Log ("Update Achievement Success");
				} else {
					Debug.Log ("Update Achievement Fail");
				}
			});
		} else {
			FirebaseAnalytics.SetUserProperty ("last_achievement__not_auth", getAchName (achievementID));
		}
	}

	public void emailUs() {
		Application.OpenURL ("");
	}

	public void reviewApp() {
		Application.OpenURL ("");
	}

	public void OnLogOut()
	{
		((PlayGamesPlatform)Social.Active).SignOut();
	}

	public void doLoadAchievements() {
		Social.LoadAchievements((IAchievement[] achievements) => {
			// Builds one tab-indented line per achievement with its id, percent, completed flag
			// and last report date, then logs the whole list at once.
			if (achievements.Length > 0) {
				Debug.Log("Got " + achievements.Length + " achievement instances");
				string myAchievements = "My achievements:\n";

				foreach (IAchievement achievement in achievements) {
					myAchievements += "\t" + achievement.id +
						" " + achievement.percentCompleted +
						" " + achievement.completed +
						" " + achievement.lastReportedDate + "\n";
				}

				Debug.Log(myAchievements);
			} else {
				Debug.Log("No achievements returned");
			}
		});
	}
}
