// The two scenes, built in code from the project's classes with blank placeholder art and wired
// as the scene files would wire them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Scene 0, which Player.Start loads first, builds the main menu; scene 1 builds the game.
        Engine.RegisterScene(0, "Main Menu", MainMenuScene);
        Engine.RegisterScene(1, "Game", GameScene);
    }

    /// <summary>
    /// The parent is set before the active flag. An object made inactive keeps itself and its
    /// children out of look's output, and keeps their components out of press's search, until
    /// something activates it.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent != null ? parent.transform : null;
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button is named by the call that it makes, so that `press` can be read off the screen.
    /// </summary>
    static Button Press(string call, GameObject parent)
    {
        // Only the name ties the button to its call. Player.Press finds the component by its type
        // name on any active object and never reads the button, so the call works even while this
        // button is hidden. Text after a space is converted to the method's parameter type, so
        // "press GameController.SetPaused true" passes true.
        return Make(call, parent).AddComponent<Button>();
    }

    static AudioSource Sound(string name, GameObject parent, float length, bool loop = false)
    {
        // Without loop, the clip length sets how long isPlaying stays true: a 0.2 s click shows in
        // look for about 12 frames of 1/60 s. A looped sound counts as playing until it is stopped
        // or paused.
        AudioSource sound = Make(name, parent).AddComponent<AudioSource>();
        sound.clip = new AudioClip(length);
        sound.loop = loop;
        return sound;
    }

    static CanvasGroup Panel(string name, bool active, params string[] clips)
    {
        // Panels sit at the root. The Animation gets a 0.5 s state for each named clip, because
        // Animation.Play refuses any name it was not given. The CanvasGroup is what makes look
        // print the object as a panel.
        GameObject panel = Make(name, null, active);
        Animation animation = panel.AddComponent<Animation>();
        foreach (string clip in clips)
            animation.AddClip(clip, 0.5F);
        return panel.AddComponent<CanvasGroup>();
    }

    static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera");
        // Camera.main finds the camera by this tag, so Look and Shows depend on it.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        // With the camera at y 0 and orthographic size 5, world y from -5 to 5 spans the screen
        // height, the range Shows accepts. The cake at y -3.5 maps to (-3.5 / 5 + 1) / 2 = 0.15 of
        // the screen height.
        camera.AddComponent<Camera>().orthographicSize = 5;
        return camera;
    }

    static void MainMenuScene()
    {
        MainCamera();
        GameObject menu = Make("Main Menu");
        AudioSource music = menu.AddComponent<AudioSource>();
        music.clip = new AudioClip(60);
        music.loop = true;
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        mainMenu.mainPanel = Panel("Main Panel", true, "hide_panel", "show_panel");
        GameObject panel = mainMenu.mainPanel.gameObject;
        mainMenu.textScores = Label("Scores", panel);
        mainMenu.CopyrightText = Label("Copyright", panel);
        // The cross image starts disabled, so look lists it only once it is enabled.
        mainMenu.sounButtonCrossImage = Make("Sound Cross", panel).AddComponent<Image>();
        mainMenu.sounButtonCrossImage.enabled = false;
        Press("MainMenu.PlayButtonEvent", panel);
        Press("MainMenu.SoundButtonEvent", panel);
        Press("MainMenu.RecordsButtonEvent", panel);
        Press("MainMenu.RateAppButtonEvent", panel);
        Press("MainMenu.ExitButtonEvent", panel);
        mainMenu.loadingPanel = Panel("Loading Panel", false, "show_panel");
        mainMenu.clickSound = Sound("Click Sound", menu, 0.2F);

        GPGDemo playGames = Make("Play Games", panel).AddComponent<GPGDemo>();
        playGames.txtStatus = Label("Play Games Status", playGames.gameObject);
        playGames.goLogin = Make("Login", playGames.gameObject);
        playGames.btnLogin = Press("GPGDemo.LogIn", playGames.goLogin);
        // Logout starts inactive, so look shows only the Login button until Logout is activated.
        playGames.goLogout = Make("Logout", playGames.gameObject, false);
        playGames.btnLogout = Press("GPGDemo.OnLogOut", playGames.goLogout);
        playGames.goBikeLb = Make("Leaderboards", playGames.gameObject);
        playGames.btnBikeLb = Press("GPGDemo.btnLeaderboardBike", playGames.goBikeLb);
        // The car and bike leaderboard fields share one object. Activating or hiding either one
        // also changes the other and the achievements button under it.
        playGames.goCarLb = playGames.goBikeLb;
        playGames.btnCarLb = Press("GPGDemo.btnLeaderboardCar", playGames.goBikeLb);
        Press("GPGDemo.OnShowAchievements", playGames.goBikeLb);
    }

    /// <summary>
    /// Insect prefabs by type id: 0 Beetle, 1 SmartBeetle, 2 PowerBeetle, 3 Fly, 4 Hornet.
    /// </summary>
    static GameObject Insect<T>(string name, string tag) where T : Beetle, new()
    {
        GameObject insect = Engine.Prefab(new GameObject(name));
        // Only the tags Beetle and Hornet make look print an object as an insect, so the fly and
        // the smart and power beetles are all listed as Beetle.
        insect.tag = tag;
        insect.layer = LayerMask.NameToLayer("Insects");
        T beetle = insect.AddComponent<T>();
        beetle.animator = insect.AddComponent<Animator>();
        insect.AddComponent<AudioSource>().clip = new AudioClip(0.3F);
        // The collider keeps its default 1 by 1 size, so a point within half a world unit of the
        // insect's position on each axis hits it.
        insect.AddComponent<BoxCollider2D>();
        insect.AddComponent<SpriteRenderer>();
        return insect;
    }

    static void GameScene()
    {
        MainCamera().AddComponent<Animation>().AddClip("camera_shake", 0.5F);
        GameController game = Make("Game Controller").AddComponent<GameController>();
        GameObject powerBeetle = Insect<PowerBeetle>("PowerBeetle", "Beetle");
        powerBeetle.GetComponent<PowerBeetle>().smashClip = new AudioClip(0.5F);
        game.insectPrefabs = new GameObject[] {
            Insect<Beetle>("Beetle", "Beetle"),
            Insect<SmartBeetle>("SmartBeetle", "Beetle"),
            powerBeetle,
            Insect<Fly>("Fly", "Beetle"),
            Insect<Hornet>("Hornet", "Hornet") };

        GameObject cake = Make("Cake");
        cake.transform.position = new Vector3(0, -3.5F, 0);
        game.cakePosition = cake.transform;
        // Three pieces, as many as CVarSaved.iCakeWas starts with, each with a 0.5 s hide_cake
        // clip.
        game.cakePieces = new GameObject[3];
        for (int i = 0; i < game.cakePieces.Length; i++)
        {
            game.cakePieces[i] = Make("Cake Piece " + (i + 1), cake);
            game.cakePieces[i].AddComponent<Animation>().AddClip("hide_cake", 0.5F);
        }

        GameObject hud = Make("HUD");
        game.scoreLabel = Label("Score", hud);
        game.levelLabel = Label("Level", hud);
        Press("GameController.SetPaused true", hud);
        game.GOTextVanishingGameObject = Make("Advert Notice", hud);
        game.VanishingText = Label("Advert Notice Text", game.GOTextVanishingGameObject);

        // The pause, in-game, game-over and loading panels all start inactive, so look lists them
        // and their buttons only once something activates them.
        game.pausePanel = Panel("Pause Panel", false, "show_panel");
        Press("GameController.SetPaused false", game.pausePanel.gameObject);
        Press("GameController.RestartGame", game.pausePanel.gameObject);
        Press("GameController.ExitGame", game.pausePanel.gameObject);

        game.inGamePanel = Panel("In Game Panel", false, "show_panel");
        game.InGamePanelText = Label("In Game Text", game.inGamePanel.gameObject);
        Press("GameController.SetPaused false", game.inGamePanel.gameObject);

        game.gameOverPanel = Panel("Game Over Panel", false, "show_panel");
        GameObject gameOver = game.gameOverPanel.gameObject;
        game.highscoreText = Label("High Score Text", gameOver, "New High Score!");
        game.recordsButton = Press("GameController.ShowHighScoreBoard", gameOver);
        game.goContinueBtn = Make("Continue", gameOver);
        game.goContinueText = Label("Continue Text", game.goContinueBtn, "Continue?").gameObject;
        game.Ad1Button = Press("GameController.ContinueGame", game.goContinueBtn);
        game.Ad2Button = Press("GameController.ContinueGame2", game.goContinueBtn);
        Press("GameController.RestartGame", gameOver);
        Press("GameController.ExitGame", gameOver);

        game.loadingPanel = Panel("Loading Panel", false, "show_panel");

        GameObject sounds = Make("Sounds");
        game.clickSound = Sound("Click Sound", sounds, 0.2F);
        game.eatSound = Sound("Eat Sound", sounds, 0.5F);
        game.levelUpSound = Sound("Level Up Sound", sounds, 1);
        game.ouchSound = Sound("Ouch Sound", sounds, 0.5F);
        game.gamOverSound = Sound("Game Over Sound", sounds, 2);
        // The fly and hornet sounds loop, so isPlaying stays true from Play until Stop or Pause.
        game.flySound = Sound("Fly Sound", sounds, 1, true);
        game.hornetSound = Sound("Hornet Sound", sounds, 1, true);

        Make("Unity Ads").AddComponent<UnityAdShow>();
    }
}
