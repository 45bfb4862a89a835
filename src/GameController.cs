/*
 * Runs one play session of a touch game. Start reads the camera's world bounds and launches the
 * first wave, GenerateWave spawns insects along shared paths, and touches raycast into the scene
 * to smash beetles or end the game on a hornet. Score, level and insect counts are shared state:
 * AddScore counts a smash and calls DecreaseInsectsCount, which schedules the next wave once the
 * count reaches zero. Score milestones and game over pause play, show an interstitial if one is
 * loaded, and then call AfterInterShowMenu. Continuing after a rewarded ad stores level and score
 * in CVarSaved and reloads the scene, and Start restores them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameController : MonoBehaviour {

	/// <summary>
	/// Update handles touches only in Playing. Once GameOver is set, OnGameOver, DecreaseLife and
	/// SetPaused return early.
	/// </summary>
	public enum GameState {
		Playing,
		Paused,
		GameOver
	}
	
	/// <summary>
	/// Wave speed is min(minWaveSpeed + level / 100, maxWaveSpeed). Level 1 gives 0.04, and the cap
	/// of 0.5 is reached at level 47.
	/// </summary>
	public float minWaveSpeed = 0.03F;
	public float maxWaveSpeed = 0.5F;
	/// <summary>
	/// Wave 0 spawns Random.Range(0, 10) + 1, so 1 to 10 insects. Wave 1 spawns 2 to 10. Wave 6
	/// uses half this value per column.
	/// </summary>
	public int maxInsectsInRow = 10;


    public float waveDelay = 3.0F;
    public GameObject[] insectPrefabs;
    public GameObject[] cakePieces;
    public Transform cakePosition;
    public CanvasGroup pausePanel;
    public CanvasGroup gameOverPanel;
    public CanvasGroup loadingPanel;
    public CanvasGroup inGamePanel;

    public Text levelLabel;
    public Text scoreLabel;
    public RectTransform closeAdButton;

    public AudioSource clickSound;
    public AudioSource eatSound;
    public AudioSource levelUpSound;
    public AudioSource ouchSound;
    public AudioSource gamOverSound;
    public AudioSource flySound;
    public AudioSource hornetSound;

    public ViewBounds viewBounds = new ViewBounds();


    private GameState gameState;
    /// <summary>
    /// Start overwrites this with cakePieces.Length, so the number of cake pieces sets the number
    /// of lives.
    /// </summary>
    private int lives = 3;
    private int level = 1;
    private int score = 0;
    /// <summary>
    /// Counts live insects from waves, but not type 4. When it drops to zero the next wave is
    /// scheduled, so hornets never hold a wave back.
    /// </summary>
    private int insectsCount = 0;
    /// <summary>
    /// Passed to Beetle.Smash as smashedCount + 1. It is reset only when ClearTable removes the
    /// smashed bodies.
    /// </summary>
    private int smashedCount = 0;
    private int flyCount = 0;
    private int hornetCount = 0;
    /// <summary>
    /// Holds the score from before the last AddScore, so that crossing 10 points can be detected
    /// exactly once.
    /// </summary>
    private int prevScore = -1;
    private int prevLevel = -1;

    /// <summary>
    /// xShift spaces the insects of a group horizontally, and yShift spaces the insects stacked in
    /// a column vertically.
    /// </summary>
    private float xShift = 1.5F;
    private float yShift = 1.5F;
    
    /// <summary>
    /// The next level is reached when score &gt;= level * 50. For example, level 2 needs 100
    /// points.
    /// </summary>
    private const int scoreToNextLevel = 50;
    
    void Start()
    {
        // Starts with the advert notice hidden. The high score label and records button appear
        // only after a new high score in OnGameOver.
        GOTextVanishingGameObject.SetActive(false);
        goContinueBtn.SetActive(true);

        if (highscoreText != null)
            highscoreText.gameObject.SetActive(false);

        if (recordsButton != null)
            recordsButton.gameObject.SetActive(false);

        lives = cakePieces.Length;

        // Set before a scene reload by a rewarded continue. doContinue restores level and score
        // and clears the flag, so later reloads start fresh.
        if (CVarSaved.bContinue)
            doContinue();

        // determine camera view bounds
        viewBounds.left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        viewBounds.right = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        viewBounds.top = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        // Both left and bottom come from the screen origin, i.e. the bottom-left corner in world
        // units.
        viewBounds.bottom = Camera.main.ScreenToWorldPoint(Vector3.zero).y;
        // With value 0 and bUpdateOnly true, AddScore only refreshes both labels and changes no
        // counters.
        AddScore(0, true);
        // game started
        inGamePanel.gameObject.SetActive(false);
        // The first wave spawns without delay. Later waves wait waveDelay seconds.
        StartCoroutine(GenerateWave(0));
    }

    void doContinue()
    {
        level = CVarSaved.iLevelWas;
        score = CVarSaved.iScoreWas;
        CVarSaved.bContinue = false;
    }
    #region Main events
    void Update () {
        if (gameState==GameState.GameOver)
        {
            // While the game is over, the ad button visibility is re-checked when the whole second
            // changes or on every 16th frame. The static counter survives scene reloads.
            siFrameCount++;
            if ((int)Time.time!=iTime || siFrameCount%16==0)
            {
                iTime = (int)Time.time;
                if (Ad1Button != null && Ad2Button != null)
                {
                    Ad1Button.gameObject.SetActive(Advertisement.IsReady());
                    Ad2Button.gameObject.SetActive(GoogleMobileAdsRewarded.isVideoLoadedStatic());
                }
            }

        }
    	// Escape toggles pause during play and returns to scene 0 from the game-over screen.
    	if (Input.GetKeyDown(KeyCode.Escape)) {
            if (gameState!=GameState.GameOver)
    		    SetPaused(!isPaused());
            else
            {
                ExitGame();
            }
        }

        if (gameState != GameState.Playing)
        {
            // While play is stopped, the only work is to watch for a finished Unity rewarded ad.
            // bAdTriggered ensures that only an ad started by ContinueGameTrigger leads to a
            // continue.
            if (bAdTriggered && UnityAdShow.sbAdDone && UnityAdShow.sbToDoReward)
            {
                bAdTriggered = false;
                if (UnityAdShow.sbToDoReward)
                {
                    ContinueGameDo();
                }
            }
            return;
        }

		foreach (Touch touch in Input.touches) {
			// Only the Began phase counts, so each finger press gives at most one hit.
			if (touch.phase == TouchPhase.Began) {
				OnScreenTouch(touch.position);
			}
		}


    }

    void OnScreenTouch(Vector3 touchPosition) {
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(touchPosition);
        // A zero-length raycast returns the 2D collider under the point. Tags other than Beetle
        // and Hornet are ignored.
        RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
        if (hit.collider != null) {
        	if (hit.collider.tag == "Beetle") {
                hit.collider.GetComponent<Beetle>().Smash(smashedCount + 1);
            } else if (hit.collider.tag == "Hornet") {
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                    ouchSound.Play();
                Camera.main.GetComponent<Animation>().Play("camera_shake");
                // Touching a hornet ends the game after a one-second delay, after the camera
                // shake.
                OnGameOver(1f);
            }
        }
    }
    #endregion

    void CreateInsect(Vector3 position, int typeID, float moveSpeed, BasePath movePath) {
        // z is forced to 0 so the insect lies in the plane that the touch raycast tests.
        position.z = 0.0F;
        GameObject newInsect = Instantiate(insectPrefabs[typeID], position, Quaternion.identity);

        // Type 1 ignores the given path and gets a RandomPath across the view, which is why wave 5
        // passes null. Every prefab is expected to carry a Beetle component.
        if (typeID!=1)
            newInsect.GetComponent<Beetle>().Move(moveSpeed, movePath, this);
        else
            newInsect.GetComponent<Beetle>().Move(moveSpeed, new RandomPath(viewBounds.left, viewBounds.right, position),this);

        // Hornets (type 4) go to their own counter. Flies (type 3) count both as insects and as
        // flies, which drives the looping fly sound.
        if(typeID==4)
            IncreaseHornetsCount();
        else
            insectsCount ++;

        if (typeID == 3)
            IncreaseFliesCount();
    }
	
	IEnumerator GenerateWave(float delay) {
		yield return new WaitForSeconds(delay);
		
		// Random.Range with int arguments excludes the upper bound, so pathType is 0 to 3 and
		// waveType is 0 to 6.
		float speed = Mathf.Min(minWaveSpeed + level / 100.0F, maxWaveSpeed);
		int pathType = Random.Range(0, 4);
		int waveType = Random.Range(0, 7);
		
		switch (waveType) {

		case 0:
			// wave 1
			int count = Random.Range(0, maxInsectsInRow) + 1;
			float x = viewBounds.left + Random.value * (viewBounds.right - viewBounds.left);
			// The column starts above the top edge. The insects are stacked yShift apart above the
			// path start and all share one path.
			BasePath path = getPath(pathType, new Vector3(x, viewBounds.top + 1));
			for (int i = 0; i < count; i ++) {
				float y = viewBounds.top + yShift * i + 1.0F;
				CreateInsect(new Vector3(x, y), 0, speed, path);
			}
			break;
			
		case 1:
			// wave 2
			count = Random.Range(1, maxInsectsInRow) + 1;
			// Exactly one random slot in the column becomes a fly or a hornet instead of a beetle.
			int jammedIndex = Random.Range(0, count);
			x = viewBounds.left + Random.value * (viewBounds.right - viewBounds.left);
			path = getPath(pathType, new Vector3(x, viewBounds.top));
			for (int i = 0; i < count; i ++) {
				float y = viewBounds.top + yShift * i + 1.0F;
				if (i==jammedIndex)
					CreateInsect(new Vector3(x, y), randomID(new int[] {3, 4}), speed, path);
				else
					CreateInsect(new Vector3(x, y), 0, speed, path);
				
			}
			break;
			
		case 2:
			// triangle
			x = viewBounds.left + 0.5f + Random.value * (viewBounds.right - viewBounds.left-0.5f);
			path = getPath(pathType, new Vector3(x, viewBounds.top + 2));
			CreateInsect(new Vector3(x, viewBounds.top + 2), 2, speed, path);
			break;
			
		case 3:
				// 3 ladybugs shifted
				x = viewBounds.left + xShift + Random.value * (viewBounds.right - viewBounds.left-2*xShift);
				int side=1;
				// side only decides which flank gets the original path. For example, with left -3,
				// right 3 and x -1, the right gap (4) exceeds the left gap (2), so side is -1 and
				// the first insect goes to -2.5. The other insects get paths built from that path.
				if ((viewBounds.right - x) > (x - viewBounds.left)) {
					side = -1;
				} else {
					side = 1;
				}
				path = getPath(pathType, new Vector3(x, viewBounds.top + 1));
				CreateInsect(new Vector3(x + side * xShift, viewBounds.top + 1), randomID(new int[] {0,1,3}), speed, path);
				CreateInsect(new Vector3(x, viewBounds.top + 1), randomID(new int[] {0,2,3,4}), speed, getPath(pathType,path));
				CreateInsect(new Vector3(x - side * xShift, viewBounds.top + 1), randomID(new int[] {0,1,3}), speed, getPath(pathType,path));
			break;

		case 4:
				// 5 ladybugs shifted
				x = viewBounds.left + xShift + Random.value * (viewBounds.right - viewBounds.left-2*xShift);
				if ((viewBounds.right - x) > (x - viewBounds.left)) {
					side = -1;
				} else {
					side = 1;
				}
				path = getPath(pathType, new Vector3(x, viewBounds.top + 2));
				CreateInsect(new Vector3(x + side * xShift, viewBounds.top + 2), randomID(new int[] {0,3,4}), speed, path);
				CreateInsect(new Vector3(x, viewBounds.top + 2), randomID(new int[] {0,2,3,4}), speed, getPath(pathType,path));
				CreateInsect(new Vector3(x - side * xShift, viewBounds.top + 2), randomID(new int[] {0,3,4}), speed, getPath(pathType,path));
				// Makes a cross: three insects in a row at top + 2, one further up by yShift, and
				// one lower at top + 1.
				CreateInsect(new Vector3(x, viewBounds.top+yShift + 2), randomID(new int[] {0,3}), speed, getPath(pathType,path));
				CreateInsect(new Vector3(x, viewBounds.top + 1), randomID(new int[] {0,3}), speed, getPath(pathType,path));
			break;

		case 5:
			// move sync
			count = Random.Range(0,Mathf.Min(level,8)) + 1;
			x = viewBounds.left + Random.value * (viewBounds.right - viewBounds.left);
			for (int i = 0; i < count; i ++) {
				float y = viewBounds.top + yShift * i + 1.0F;
				CreateInsect(new Vector3(x, y), 1, speed, null);
			}
			break;
			
		case 6:
			// wave 3
			count = Random.Range(0, maxInsectsInRow/2) + 1;
			x = viewBounds.left + Random.value * (viewBounds.right - viewBounds.left);
			int type = randomID(new int[] {0, 3});
			path = getPath(pathType, new Vector3(x, viewBounds.top + 1));
			for (int i = 0; i < count; i ++) {
				CreateInsect(new Vector3(x, viewBounds.top + yShift * i + 1.0F), type, speed, path);
			}
			path = getPath(pathType, path);
			// Mirrors the second column across world x = 0. That column picks its own insect type
			// and a path built from the first one.
			x=-x;
			type = randomID(new int[] {0, 3});
			for (int i = 0; i < count; i ++) {
				CreateInsect(new Vector3(x, viewBounds.top + yShift * i + 1.0F), type, speed, path);
			}
			break;

		}
	}
	
	int randomID(int[] IDs) {
		// Picks one element uniformly, because the int form of Random.Range excludes IDs.Length.
		return IDs[Random.Range(0, IDs.Length)];
	}
	
	BasePath getPath(int type, Vector3 startPosition) {
		// Types 0 to 3 map to line, sine, triangle and square paths. Any other value falls back to
		// a line.
		if (type == 0)
			return new LinePath(viewBounds.left, viewBounds.right, startPosition);
		else if (type == 1)
			return new SinePath(viewBounds.left, viewBounds.right, startPosition);
		else if (type == 2) 
			return new TrianglePath(viewBounds.left, viewBounds.right, startPosition);
		else if (type == 3)
			return new SquarePath(viewBounds.left, viewBounds.right, startPosition);
		return new LinePath(viewBounds.left, viewBounds.right, startPosition);
	}

	/// <summary>
	/// Same mapping as the overload above, but each path is constructed from an existing path
	/// instead of a start position.
	/// </summary>
	BasePath getPath(int type, BasePath other) {
		if (type == 0)
			return new LinePath(viewBounds.left, viewBounds.right, other);
		else if (type == 1)
			return new SinePath(viewBounds.left, viewBounds.right, other);
		else if (type == 2) 
			return new TrianglePath(viewBounds.left, viewBounds.right, other);
		else if (type == 3)
			return new SquarePath(viewBounds.left, viewBounds.right, other);
		return new LinePath(viewBounds.left, viewBounds.right, other);
	}
    const string cstr10Points = "WOW !\n10 Points Scored.\n\nScore 50 Points for Level 2!";
    const string cstrNextLevel = "WOW !\n{0} Points Scored.\n\nAt Level {1} with {0} points!";
    /// <summary>
    /// Shows a popup with a paused interstitial when the score first crosses 10 and on each level
    /// up. If both happen in one call, the level text replaces the 10-point text. At most one level
    /// is gained per call: for example, 48 + 5 = 53 at level 1 gives level 2, and the next
    /// threshold becomes 100.
    /// </summary>
    public void AddScore(int value, bool bUpdateOnly = false) {
        prevScore = score;
		score += value;
		scoreLabel.text = "Score " + score;
		// A value of 0 is the refresh-only call from Start, so only then is the level label
		// rewritten here.
		if (value==0) levelLabel.text = "LeveL " + level;
        if (prevScore<10 && score>=10)
        {
            InGamePanelText.text = cstr10Points;
            SetPausedV2(true,true);
        }
		if (score >= level * scoreToNextLevel) {
            prevLevel = level;
			level++;
			levelLabel.text = "LeveL " + level;
            // play level up sound

            if (PlayerPrefs.GetInt("sound", 1) == 1)
                levelUpSound.Play();

            InGamePanelText.text = string.Format(cstrNextLevel, score, level);
            SetPausedV2(true,true);
        }

        // A real smash adds to the smash ordinal and removes the insect from the wave count, which
        // may start the next wave.
        if (!bUpdateOnly)
        {
            smashedCount++;
            DecreaseInsectsCount();
        }
	}

	public void DecreaseInsectsCount() {
		insectsCount --;
		// Clamps at zero and never starts a wave after game over. Smashed bodies are cleared
		// before the next wave is scheduled.
		if (insectsCount <= 0 && gameState != GameState.GameOver) {
			insectsCount = 0;
			ClearTable();
			StartCoroutine(GenerateWave(waveDelay));
		}
	}
    public void IncreaseFliesCount()
    {
        flyCount++;
        // The looping sound starts with the first live fly and stops when the last one is gone.
        // The sound preference is checked at both ends.
        if (flyCount == 1 && PlayerPrefs.GetInt("sound", 1) == 1)
        {
            flySound.Play();
        }
    }
    public void DecreaseFliesCount()
    {
        flyCount--;
        if (flyCount == 0 && PlayerPrefs.GetInt("sound", 1) == 1)
        {
            flySound.Stop();
        }
    }
    public void IncreaseHornetsCount() {
        hornetCount++;
        // Uses the same first-on, last-off rule as the fly sound, for hornets.
        if (hornetCount == 1 && PlayerPrefs.GetInt("sound", 1) == 1)
        {
            hornetSound.Play();
        }
    }
    public void DecreaseHornetsCount()
    {
        hornetCount--;
        if (hornetCount == 0 && PlayerPrefs.GetInt("sound", 1) == 1)
        {
            hornetSound.Stop();
        }
    }
    void ClearTable() {
    	// remove if more then 10 items
    	GameObject[] objects = GameObject.FindGameObjectsWithTag("Smashed");
		// Clears only when 10 or more bodies are tagged Smashed. It then destroys all of them and
		// restarts the smash ordinal at 1.
		if (objects.Length >= 10) {
			foreach (GameObject o in objects) {
				o.GetComponent<Beetle>().DestroySelf();
			}
			smashedCount = 0;
		}
    }

    public void DecreaseLife() {
		if (gameState == GameState.GameOver) return;
        
        // Decrementing before indexing keeps the index in range. With 3 pieces it hides index 2,
        // then 1, then 0, and game over follows after 2.25 s so the last animation can play.
        lives--;
        // eat animation
        cakePieces[lives].GetComponent<Animation>().Play("hide_cake");

        if (PlayerPrefs.GetInt("sound", 1) == 1)
            eatSound.Play();

        if (lives <= 0) {
			OnGameOver(2.25f);
		}
    }


    public void OnGameOver(float delay) {
		// The guard makes repeated calls, from a hornet touch or the last life, take effect only
		// once.
		if (gameState == GameState.GameOver) return;

    	gameState = GameState.GameOver;
        //show best score
        m_bIsHigh = MainMenu.CheckHiScore(score);
        if (m_bIsHigh && PlayerPrefs.GetInt("sound", 1) == 1)
        {
            // fireworks!
            levelUpSound.PlayDelayed(5F + levelUpSound.clip.length * 1.8F);
            levelUpSound.PlayDelayed(5F + levelUpSound.clip.length * 4F);
            levelUpSound.PlayDelayed(5F);

            if (highscoreText != null)
                highscoreText.gameObject.SetActive(true);

            if (recordsButton != null)
                recordsButton.gameObject.SetActive(true);
        }

        // The "highscore" preference only ever rises.
        if (PlayerPrefs.GetInt("highscore", 0) < score) {
			PlayerPrefs.SetInt("highscore", score);
		}

    	StartCoroutine(ShowGameOver(delay));
    }
    const string cstrBeforeInterstitialAdvert = "{0}\n\nShowing Skippable Advertisement\n"; // Game Over, achivement
    const string cstrBeforeInterstitialAdvert2 = "{0}\n\nShowing Skippable Advertisement\n\nTo Skip Ad Press[Back]\n"; // Game Over, achivement
    public Text VanishingText;
    public GameObject GOTextVanishingGameObject;
    private int iTime;
    public Button Ad1Button;
    public Button Ad2Button;
    static int siFrameCount = 0;
    bool m_bIsHigh=false;
    /// <summary>
    /// SetPausedV2 stores its arguments here, so AfterInterShowMenu can apply them whether it is
    /// called directly or as the interstitial callback.
    /// </summary>
    bool m_bPaused_Temp=false;
    bool m_bInGamePanel_Temp = false;
    bool bAdTriggered;
    IEnumerator ShowGameOver(float seconds) {
        // Ad availability is checked before the wait, so the advert notice appears during the
        // delay only if an interstitial is already loaded.
        bool bCanShowInter = GoogleMobileAdsBanner.instance.IsInterstitialLoaded();

        VanishingText.text = string.Format(cstrBeforeInterstitialAdvert, "Game Over");
        GOTextVanishingGameObject.SetActive(bCanShowInter);
        yield return new WaitForSeconds(seconds);

        // Hides the Insects layer so the game-over panel is shown over an empty table. The looping
        // sounds are stopped outright.
        Camera.main.cullingMask = ~(1 << LayerMask.NameToLayer("Insects"));
        flySound.Stop();
        hornetSound.Stop();

        gameOverPanel.gameObject.SetActive(true);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("score", score.ToString());

        AdUtil.UpdateIntProp("games_done");
        gameOverPanel.blocksRaycasts = true;
        GOTextVanishingGameObject.SetActive(false);

        AnWrapDS.FirebaseLog("interstitial");
        AdUtil.UpdateIntProp("interstitial_shown");



        // After game over, AfterInterShowMenu's SetPaused call returns early, so here the callback
        // only logs and hides the notice.
        if (bCanShowInter)
            GoogleMobileAdsBanner.instance.ShowInterstitial(AfterInterShowMenu);
        else
            AfterInterShowMenu();

        gameOverPanel.GetComponent<Animation>().Play("show_panel");

        if (PlayerPrefs.GetInt("sound", 1) == 1)
            gamOverSound.Play();

        yield return new WaitForSeconds(gameOverPanel.GetComponent<Animation>()["show_panel"].length);
    }

    public bool isPaused() {
    	return gameState == GameState.Paused;
    }
    void doUnPause() {
        gameState = GameState.Playing;
    }
    public void SetPaused(bool paused) {
        SetPaused(paused, false);
    }
    /// <summary>
    /// The state becomes Paused at once, so touches stop during the two-second notice. The panel
    /// itself appears later, through AfterInterShowMenu and then SetPaused.
    /// </summary>
    public void SetPausedV2(bool paused, bool bInGamePanel)
    {
        gameState = GameState.Paused;
        StartCoroutine(ImplemSetPausedV2(paused, bInGamePanel));
    }
    IEnumerator ImplemSetPausedV2(bool paused, bool bInGamePanel)
    {

        bool bCanShowInter = GoogleMobileAdsBanner.instance.IsInterstitialLoaded();

        VanishingText.text = string.Format(cstrBeforeInterstitialAdvert, "Achievement!!!");
        GOTextVanishingGameObject.SetActive(bCanShowInter);
        yield return new WaitForSeconds(2F);

        AnWrapDS.FirebaseLog("interstitial");
        AdUtil.UpdateIntProp("interstitial_shown");
        m_bPaused_Temp = paused;
        m_bInGamePanel_Temp = bInGamePanel;


        if (bCanShowInter)
            GoogleMobileAdsBanner.instance.ShowInterstitial(AfterInterShowMenu);
        else
            AfterInterShowMenu();
    }

    /// <summary>
    /// Pausing opens either the in-game panel or the pause panel, hides insects, and pauses the
    /// looping sounds. Unpausing shows every layer again (mask -1) and returns to Playing only if
    /// one of the panels was open, checking the pause panel first.
    /// </summary>
    public void SetPaused(bool paused, bool bInGamePanel) {
        if (gameState == GameState.GameOver) return;
        if (PlayerPrefs.GetInt("sound", 1) == 1)
            clickSound.Play();
        if (paused) {
            gameState = GameState.Paused;
            if (bInGamePanel)
            {
                inGamePanel.gameObject.SetActive(true);
            }
            else
            {
                pausePanel.gameObject.SetActive(true);
            }

            Camera.main.cullingMask = ~(1 << LayerMask.NameToLayer("Insects"));

            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                flySound.Pause();
                hornetSound.Pause();
            }
        } else {
            Camera.main.cullingMask = -1;
            if (pausePanel.gameObject.activeSelf)
            {
                gameState = GameState.Playing;
                pausePanel.gameObject.SetActive(false);
            }
            else
                if (inGamePanel.gameObject.activeSelf)
                {
                    inGamePanel.gameObject.SetActive(false);
                    doUnPause();
                }

            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                // Only loops that still have a live fly or hornet are resumed.
                if (flyCount > 0)
                    flySound.UnPause();
                if (hornetCount > 0)
                    hornetSound.UnPause();
            }
        }
    }

    /// <summary>
    /// Reloading the current scene resets every instance field to its initial value, so a new game
    /// starts.
    /// </summary>
    public void RestartGame() {
        gameOverPanel.gameObject.SetActive(false);
        loadingPanel.gameObject.SetActive(true);
        AdUtil.UpdateIntProp("game_count");

        AfterInterImplem();
    }
    public void AfterInterShowMenu()
    {
        AdUtil.UpdateIntProp("interstitial_success_count");
        AnWrapDS.FirebaseLog("interstitial_success");
        GOTextVanishingGameObject.SetActive(false);
        SetPaused(m_bPaused_Temp, m_bInGamePanel_Temp);
    }
    public void AfterInter() {
        AdUtil.UpdateIntProp("interstitial_success_count");
        AnWrapDS.FirebaseLog("interstitial_success");
        AfterInterImplem();
    }
    public void AfterInterImplem()
    {
        // Reloads the scene that is currently loaded.
        Application.LoadLevel(Application.loadedLevel);
    }

    #region UnityAD
    public void ContinueGame()
    {
        AnWrapDS.FirebaseLog("game_continue_unity_ad" + (m_bIsHigh ? "_highscore" : ""));

        // The reward is detected later in Update, which then calls ContinueGameDo.
        ContinueGameTrigger();
    }
    public void ContinueGame2()
    {
        AnWrapDS.FirebaseLog("game_continue_google_ad" + (m_bIsHigh ? "_highscore" : ""));
        // The rewarded-ad callback continues the game directly.
        GoogleMobileAdsRewarded.instance.showAd(ContinueGameDoGoogleAd);
    }

    public void ContinueGameTrigger()
    {
        bAdTriggered = true;
        UnityAdShow.triggerAd(true);
    }
    public void ContinueGameDoGoogleAd()
    {
        // CVarSaved is static, so these values outlive the scene reload, and Start restores level
        // and score from them.
        CVarSaved.bContinue = true;
        CVarSaved.iLevelWas = level;
        CVarSaved.iScoreWas = score;
        CVarSaved.iCakeWas = 3;
        gameOverPanel.gameObject.SetActive(false);
        loadingPanel.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
    }
    public void ContinueGameDo()
    {
        // Same continue as the Google path, reached from Update after a rewarded Unity ad, with
        // its own analytics event.
        AnWrapDS.FirebaseLog("game_continue" +(m_bIsHigh ? "_highscore" : ""));
        CVarSaved.bContinue = true;
        CVarSaved.iLevelWas = level;
        CVarSaved.iScoreWas = score;
        CVarSaved.iCakeWas = 3;
        gameOverPanel.gameObject.SetActive(false);
        loadingPanel.gameObject.SetActive(true);
        Application.LoadLevel(Application.loadedLevel);
    }
    #endregion

    public void ExitGame()
    {
        implemExitGame();
    }
    public void implemExitGame()
    {
        pausePanel.gameObject.SetActive(false);
        gameOverPanel.gameObject.SetActive(false);
        loadingPanel.gameObject.SetActive(true);
        // Scene 0 in the build order is loaded, discarding the current session.
        Application.LoadLevel(0);
    }
    public Button recordsButton;
    public Text highscoreText;

    public Text InGamePanelText;
    public GameObject goContinueBtn;
    public GameObject goContinueText;
    public void ShowHighScoreBoard()
    {
        AnWrapDS.FirebaseLog("show_leaderboard_gameover");
        GPGDemo.showLeaderBoard();
    }

}
