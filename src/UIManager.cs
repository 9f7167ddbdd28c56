/*
 * Drives the main menu and settings screens by sliding their RectTransforms between fixed shown
 * and hidden anchored positions, and lowers a camera holder when play starts. The show and hide
 * methods only change target positions, while Update eases every element and the camera toward its
 * target each frame, so elements can reverse mid-flight. GameManager events switch it into play
 * mode: the menu slides out, the gameplay score and ruby counters appear, and after three seconds
 * the views and this object are deactivated. Best and last scores come from Stats with localized
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    // Positions
    #region For Positions
    static Vector3 camHolder_initPos = new Vector3(0, 9, 0);
    static Vector3 camHolder_finalPos = new Vector3(0, 0, 0);

    // Menu

    static Vector2 showPos_logo = new Vector3(0, -270);
    static Vector2 showPos_tapToPlay = new Vector3(0, -250);
    static Vector2 showPos_wheel = new Vector3(-330, 0);
    static Vector2 showPos_moreGames = new Vector3(-110, 0);
    static Vector2 showPos_settings = new Vector3(110, 0);
    static Vector2 showPos_purchase = new Vector3(330, 0);
    static Vector2 showPos_score = new Vector3(0, 0);
    static Vector2 showPos_best = new Vector3(0, -85);

    static Vector2 hidePos_logo = new Vector3(0, 1000);
    static Vector2 hidePos_tapToPlay = new Vector3(0, -1150);
    static Vector2 hidePos_wheel = new Vector3(-1000, -330);
    static Vector2 hidePos_moreGames = new Vector3(-700, -700);
    static Vector2 hidePos_settings = new Vector3(700, -700);
    static Vector2 hidePos_purchase = new Vector3(1000, -330);
    static Vector2 hidePos_score = new Vector3(-800, 0);
    static Vector2 hidePos_best = new Vector3(800, -85);

    // Settings

    static Vector2 showPos_settingsTitle = new Vector3(0, 700);
    static Vector2 showPos_achievement = new Vector3(-240, 380);
    static Vector2 showPos_leaderboard = new Vector3(0, 380);
    static Vector2 showPos_removeAd = new Vector3(240, 380);
    static Vector2 showPos_musicToggle = new Vector3(-240, 160);
    static Vector2 showPos_bgMusicToggle = new Vector3(240, 160);
    static Vector2 showPos_tutorial = new Vector3(0, -90);
    static Vector2 showPos_language = new Vector3(0, -338);
    static Vector2 showPos_home = new Vector3(0, 360);
    static Vector2 showPos_fbLike = new Vector3(0, 160);

    static Vector2 hidePos_settingsTitle = new Vector3(0, 1650);
    static Vector2 hidePos_achievement = new Vector3(-900, 380);
    static Vector2 hidePos_leaderboard = new Vector3(0, 1500);
    static Vector2 hidePos_removeAd = new Vector3(900, 380);
    static Vector2 hidePos_musicToggle = new Vector3(-740, 100);
    static Vector2 hidePos_bgMusicToggle = new Vector3(740, 100);
    static Vector2 hidePos_tutorial = new Vector3(0, -1450);
    static Vector2 hidePos_language = new Vector3(0, -1700);
    static Vector2 hidePos_home = new Vector3(0, -650);
    static Vector2 hidePos_fbLike = new Vector3(0, 1350);

    #endregion

    [Header("View")]
    public GameObject menuView, settingsView;

    [Header("Flags")]
    public bool isSettingsOpen;

    /// <summary>
    /// Fraction of the remaining distance covered this frame, recomputed in Update.
    /// </summary>
    private float amount;

    [Header("Menu Objects")]
    public RectTransform logo;
    public RectTransform tapToPlay, wheel, moreGames, settings, purchase, score, best;
    public GameObject menuOverlay, periodicRevival;

    [Header("Settings Objects")]
    public RectTransform settingsTitle;
    public RectTransform achievement, leaderboard, removeAd, musicToggle, bgMusicToggle, tutorial, language, home, fbLike;

    [Header("Menu Scores_BestScore_Incentive")]
    public Text UIBestScore;
    public Text UIScore;
    public RectTransform bestScoreMenu;   
    public GameObject incentiveService;

    [Header("GamePLay Things")]
    public GameObject gamePlayScore;
    public GameObject gamePlayRuby;
    public GameObject tutorialOk, tutorialTitle;

    [Header("Camera")]
    public Transform camHolder;
    /// <summary>
    /// Set to the raised position in OnEnable and to the origin in OnGamePlay.
    /// </summary>
    private Vector3 camHolder_targetPos;

    /// <summary>
    /// Positions the elements are currently easing toward; Update reads them every frame.
    /// </summary>
    private Vector2 targetPos_logo, targetPos_tapToPlay, targetPos_wheel, targetPos_moreGames, targetPos_settings, targetPos_purchase, targetPos_score, targetPos_best;
    private Vector2 targetPos_settingsTitle, targetPos_achievement, targetPos_leaderboard, targetPos_removeAd, targetPos_musicToggle, targetPos_bgMusicToggle, targetPos_tutorial, targetPos_language,targetPos_home,targetPos_fbLike;

    [Header("UI Move Speed")]
    [Range(1, 20)]
    public int speed = 8;

    void Awake()
    {
        instance = (instance == null) ? this : instance;
    }

    void OnEnable() 
    {
        GameManager.OnGamePlay += OnGamePlay;
        GameManager.OnGameOver += OnGameOver;
        GameManager.OnTutorial += OnTutorial;

        ScoreManager.OnScoreIncreased += OnScoreIncreased;
        ScoreManager.OnStarIncreased += OnStarIncreased;

        // Settings elements are snapped off screen and their targets also set to hidden, so they
        // stay out of view until ShowSettingsUI runs.
        MoveSettingUIObjectsToHiddenPos();
        HideSettingsUI();

        // Menu elements are snapped off screen first so that ShowMenuUI makes them slide in rather
        // than appear in place.
        MoveMenuUIObjectsToHiddenPos();

        // Only Show the Menu UI when we are not playing or in gameplay
        if (!GlobalData.disableMenuUI)
            ShowMenuUI();
        else HideMenuUI();

        HideGamePlayUI();

        // Reset on each enable, so the camera eases back to the raised position if it had been
        // lowered.
        camHolder_targetPos = camHolder_initPos;

        // Tutorial prompts start hidden; Start shows them again when a tutorial is running.
        HideTutorial();
    }

    void Start()
    {
        // Runs after OnEnable, so it overrides the HideTutorial done there.
        if (GlobalData.isInTutorial)
            ShowTutorial();

        ShowLastGameScores();
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
        GameManager.OnGameOver -= OnGameOver;
        GameManager.OnTutorial -= OnTutorial;

        ScoreManager.OnScoreIncreased -= OnScoreIncreased;
        ScoreManager.OnStarIncreased -= OnStarIncreased;
    }

    private void ShowLastGameScores()
    {
        // Each label is the localized word, a space, the stored value and an "m" suffix, for
        // example the localized best label followed by " 42m".
        UIBestScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.best)) + " " + Stats.GetBestScore() + "m";
        UIScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.score)) + " " + Stats.GetLastGamePlayScore() + "m";
    }

   
    public void HideTutorial()
    {
        tutorialOk.SetActive(false);
        tutorialTitle.SetActive(false);
    }

    public void ShowTutorial()
    {
        tutorialOk.SetActive(true);
        tutorialTitle.SetActive(true);

        // The gameplay counters are hidden while the tutorial prompts are up.
        gamePlayScore.SetActive(false);
        gamePlayRuby.SetActive(false);
    }

    public void ShowMenuUI()
    {
        targetPos_logo      = showPos_logo;
        targetPos_tapToPlay = showPos_tapToPlay;
        targetPos_wheel     = showPos_wheel;
        targetPos_moreGames = showPos_moreGames;
        targetPos_settings  = showPos_settings;
        targetPos_purchase  = showPos_purchase;
        targetPos_best      = showPos_best;
        targetPos_score     = showPos_score;

        // The incentive object switches on at once while the menu elements are still sliding.
        ShowIncentive();
    }

    public void HideMenuUI()
    {
        targetPos_logo      = hidePos_logo;
        targetPos_tapToPlay = hidePos_tapToPlay;
        targetPos_wheel     = hidePos_wheel;
        targetPos_moreGames = hidePos_moreGames;
        targetPos_settings  = hidePos_settings;
        targetPos_purchase  = hidePos_purchase;
        targetPos_best      = hidePos_best;
        targetPos_score     = hidePos_score;


        HideIncentive();
    }

    private void MoveMenuUIObjectsToHiddenPos()
    {
        // Snaps positions immediately, unlike ShowMenuUI and HideMenuUI, which only set targets.
        logo.anchoredPosition      = hidePos_logo;
        tapToPlay.anchoredPosition = hidePos_tapToPlay;
        wheel.anchoredPosition     = hidePos_wheel;
        moreGames.anchoredPosition = hidePos_moreGames;
        settings.anchoredPosition  = hidePos_settings;
        purchase.anchoredPosition  = hidePos_purchase;
        score.anchoredPosition     = hidePos_score;
        best.anchoredPosition      = hidePos_best;
    }

    public void ShowSettingsUI()
    {
        targetPos_settingsTitle = showPos_settingsTitle;
        targetPos_achievement   = showPos_achievement;
        targetPos_leaderboard   = showPos_leaderboard;
        targetPos_removeAd      = showPos_removeAd;
        targetPos_musicToggle   = showPos_musicToggle;
        targetPos_bgMusicToggle = showPos_bgMusicToggle;
        targetPos_tutorial      = showPos_tutorial;
        targetPos_language      = showPos_language;
        targetPos_home          = showPos_home;
        targetPos_fbLike        = showPos_fbLike;

        isSettingsOpen = true;
    }

    public void HideSettingsUI()
    {
        targetPos_settingsTitle = hidePos_settingsTitle;
        targetPos_achievement   = hidePos_achievement;
        targetPos_leaderboard   = hidePos_leaderboard;
        targetPos_removeAd      = hidePos_removeAd;
        targetPos_musicToggle   = hidePos_musicToggle;
        targetPos_bgMusicToggle = hidePos_bgMusicToggle;
        targetPos_tutorial      = hidePos_tutorial;
        targetPos_language      = hidePos_language;
        targetPos_home          = hidePos_home;
        targetPos_fbLike        = hidePos_fbLike;

        isSettingsOpen = false;
    }

    public void MoveSettingUIObjectsToHiddenPos()
    {
        settingsTitle.anchoredPosition  = hidePos_settingsTitle;
        achievement.anchoredPosition    = hidePos_achievement;
        leaderboard.anchoredPosition    = hidePos_leaderboard;
        removeAd.anchoredPosition       = hidePos_removeAd;
        musicToggle.anchoredPosition    = hidePos_musicToggle;
        bgMusicToggle.anchoredPosition  = hidePos_bgMusicToggle;
        tutorial.anchoredPosition       = hidePos_tutorial;
        language.anchoredPosition       = hidePos_language;
        home.anchoredPosition           = hidePos_home;
        fbLike.anchoredPosition         = hidePos_fbLike;

        // Clears the flag as HideSettingsUI does but leaves the targets unchanged; if the targets
        // are at the shown positions, Update slides the elements straight back in.
        isSettingsOpen = false;
    }

    private void ShowGamePlayUI()
    {
        gamePlayScore.SetActive(true);
        gamePlayRuby.SetActive(true);
    }

    private void HideGamePlayUI()
    {
        gamePlayScore.SetActive(false);
        gamePlayRuby.SetActive(false);
    }

    private void ShowIncentive()
    {
        incentiveService.SetActive(true);
    }   
    
    private void HideIncentive()
    {
        incentiveService.SetActive(false);
    }

    void Update()
    {
        // Lerp clamps its fraction to 1, so each frame an element covers this share of its
        // remaining distance. At speed 8 and 60 frames per second, amount is about 0.133 and the
        // gap shrinks by roughly 13 percent per frame, slowing as it nears the target. A frame
        // longer than 1/speed seconds snaps elements onto their targets.
        amount = speed * Time.deltaTime;

        logo.anchoredPosition      = Vector2.Lerp(logo.anchoredPosition, targetPos_logo, amount);
        tapToPlay.anchoredPosition = Vector2.Lerp(tapToPlay.anchoredPosition, targetPos_tapToPlay, amount);
        wheel.anchoredPosition     = Vector2.Lerp(wheel.anchoredPosition, targetPos_wheel, amount);
        moreGames.anchoredPosition = Vector2.Lerp(moreGames.anchoredPosition, targetPos_moreGames, amount);
        settings.anchoredPosition  = Vector2.Lerp(settings.anchoredPosition, targetPos_settings, amount);
        purchase.anchoredPosition  = Vector2.Lerp(purchase.anchoredPosition, targetPos_purchase, amount);
        score.anchoredPosition     = Vector2.Lerp(score.anchoredPosition, targetPos_score, amount);
        best.anchoredPosition      = Vector2.Lerp(best.anchoredPosition, targetPos_best, amount);


        settingsTitle.anchoredPosition  = Vector2.Lerp(settingsTitle.anchoredPosition, targetPos_settingsTitle, amount);
        achievement.anchoredPosition    = Vector2.Lerp(achievement.anchoredPosition, targetPos_achievement, amount);
        leaderboard.anchoredPosition    = Vector2.Lerp(leaderboard.anchoredPosition, targetPos_leaderboard, amount);
        removeAd.anchoredPosition       = Vector2.Lerp(removeAd.anchoredPosition, targetPos_removeAd, amount);
        musicToggle.anchoredPosition    = Vector2.Lerp(musicToggle.anchoredPosition, targetPos_musicToggle, amount);
        bgMusicToggle.anchoredPosition  = Vector2.Lerp(bgMusicToggle.anchoredPosition, targetPos_bgMusicToggle, amount);
        tutorial.anchoredPosition       = Vector2.Lerp(tutorial.anchoredPosition, targetPos_tutorial, amount);
        language.anchoredPosition       = Vector2.Lerp(language.anchoredPosition, targetPos_language, amount);
        home.anchoredPosition           = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);
        fbLike.anchoredPosition         = Vector2.Lerp(fbLike.anchoredPosition, targetPos_fbLike, amount);

        // The camera uses a third of the fraction, about 0.044 per frame at the same rate, so it
        // settles more slowly than the UI.
        camHolder.localPosition = Vector3.Lerp(camHolder.localPosition, camHolder_targetPos, amount/3);
    }

    // ---------------------- UI Management -------------------------

    void OnGamePlay()
    {
        HideMenuUI();
        ShowGamePlayUI();

        // From here Update lowers the camera holder from (0, 9, 0) toward the origin.
        camHolder_targetPos = camHolder_finalPos;

        menuOverlay.SetActive(false);

        // Invoke finds the method by its name string, so renaming DisableViews stops this call.
        // The three-second delay gives the menu time to slide out before the views are switched
        // off.
        Invoke("DisableViews", 3f);
    }

    void SetGamePlayVariables()
    {
        GlobalData.isInGamePlay = true;
    }

    void OnGameOver()
    {
    }

    void OnTutorial()
    {
        ShowTutorial();
    }

    void OnScoreIncreased()
    {

    }

    void OnStarIncreased()
    {

    }

    void DisableViews()
    {
        // Deactivating this object stops Update and triggers OnDisable, which unsubscribes from
        // the game and score events until the object is enabled again; OnEnable then resets every
        // position.
        menuView.SetActive(false);
        settingsView.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
