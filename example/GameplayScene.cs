using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Gameplay scene: menu, settings, the game and the tutorial.
/// Geometry from the scripts: ball lanes at x = -2, 0, 0.8 and 2.5 at z = -2 (Ball.cs); a slice in
/// its pillar at z = 0 and slid out at z = -2 (Slice.cs).
/// </summary>
public static class GameplayScene
{
    public static readonly float[] PillarX = { -2f, 0.4f, 2.5f };
    public const float FirstSliceY = -6f, SliceDistance = 1.2f;
    public const int SlicesPerPillar = 16;

    static readonly int SliceMask = 1 << Layers.slice;

    public static void Create()
    {
        PersistentRoot.Create();

        var main = Go("GameManager");
        var gameManager = main.AddComponent<GameManager>();
        var buttons = main.AddComponent<Buttons>();
        main.AddComponent<GameEvents>();

        // Camera rig: CameraFollow moves it, HeightCalculator measures it.
        var rig = Go("CameraRig");
        var camHolder = Go("CamHolder", rig.transform, 0, 9, 0);
        var camObject = Go("Main Camera", camHolder.transform, 0, 0, -10);
        var cam = camObject.AddComponent<Camera>();
        cam.orthographicSize = 8f;
        var background = Go("Background", camHolder.transform, 0, 0, 10);
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<ChangeCameraBackground>();
        var cameraDown = Go("CameraDown", rig.transform, 0, -8, 0);
        var cameraUp = Go("CameraUp", rig.transform, 0, 9, -2);
        var boostSpawnArea = Go("BoostSpawnArea", rig.transform, 0, 9, -2);
        var follow = rig.AddComponent<CameraFollow>();
        follow.camComponents = rig.transform;
        follow.cam = cam;
        follow.cameraDown = cameraDown.transform;
        rig.AddComponent<HeightCalculator>()._transform = rig.transform;
        var fallerHolder = Go("FallerHolder", rig.transform, 0, -3.5f, 0);
        var faller = Go("Faller", fallerHolder.transform, 0, -8, -1);
        Box(faller, Layers.faller, new Vector3(9f, 0.5f, 4f), true);
        faller.AddComponent<Faller>();
        faller.AddComponent<FallerManager>();

        // Three pillars of slices, a recycler under each.
        var pillers = Go("Pillers");
        var pillerManager = pillers.AddComponent<PillerManager>();
        var mesh = new[] { new Mesh { name = "slice0" }, new Mesh { name = "slice1" }, new Mesh { name = "slice2" } };
        var meshLight = new[] { new Mesh { name = "sliceLight0" }, new Mesh { name = "sliceLight1" }, new Mesh { name = "sliceLight2" } };
        Add<SliceManager>(pillers, ("sliceMeshes", mesh), ("sliceMeshesLighter", meshLight),
            ("backgroundColors", new[] { Color.white, Color.black, Color.white }),
            ("backgroundSprites", new[] { Sprite("background0"), Sprite("background1"), Sprite("background2") }));
        var piller = new Piller[3];
        string[] side = { "Left", "Middle", "Right" };
        for (int p = 0; p < 3; p++)
        {
            piller[p] = Pillar("Piller_" + side[p], pillers.transform, PillarX[p], (SlicePosition)p);
            var recycler = Go("Recycler_" + side[p], rig.transform, PillarX[p], -10, -1);
            Box(recycler, Layers.recycler, new Vector3(1.6f, 1f, 4f), true);
            recycler.AddComponent<Recycler>().piller = piller[p];
        }
        pillerManager.leftPiller = piller[0];
        pillerManager.middlePiller = piller[1];
        pillerManager.rightPiller = piller[2];

        // Balls: the second and third wait inactive until Difficulty splits them off.
        var balls = Go("Balls");
        var ballScripts = new Ball[3];
        for (int i = 0; i < 3; i++)
        {
            var ballObject = Go("Ball" + (i + 1), balls.transform, 0, 4, -2);
            var ball = ballObject.AddComponent<Ball>();
            ball.layerMask = SliceMask;
            ball.ballPosition = BallPosition.Middle_Left;
            ball.ballNumber = (BallNumber)i;
            ball._transform = ballObject.transform;
            var character = PersistentRoot.Character("Character", ballObject.transform);
            ball.character = character.GetComponent<Character>();
            var ballCollider = Go("BallCollider", ballObject.transform);
            Box(ballCollider, Layers.ballCollider, new Vector3(0.6f, 0.6f, 0.6f), false);
            ballCollider.AddComponent<BallCollider>().ball = ball;
            ballObject.SetActive(i == 0);
            ballScripts[i] = ball;
        }
        var ballManager = balls.AddComponent<BallManager>();
        ballManager.ballScripts = ballScripts;
        ballManager.ballTransforms = new[] { ballScripts[0].transform, ballScripts[1].transform, ballScripts[2].transform };
        ballManager.ballObjects = new[] { ballScripts[0].gameObject, ballScripts[1].gameObject, ballScripts[2].gameObject };
        balls.AddComponent<Difficulty>();

        // Rubies and boosts, kept as prefabs and pooled by their managers.
        var scenePrefabs = PrefabHolder("ScenePrefabs", null);
        var rubyManager = Go("RubyManager").AddComponent<RubyManager>();
        rubyManager.ruby = Collectable<Ruby>("Ruby", Layers.ruby, scenePrefabs);
        rubyManager.cameraUp = cameraUp.transform;
        var boostManager = Go("BoostManager").AddComponent<BoostManager>();
        boostManager.boost = Collectable<Boost>("Boost", Layers.boost, scenePrefabs);
        boostManager.spawnAreaTransform = boostSpawnArea.transform;
        Go("PowerupManager").AddComponent<PowerupManager>();

        // The tutorial: a trigger below the ball's start, the hand that points at it.
        var tutorialObject = Go("TutorialManager");
        tutorialObject.AddComponent<Rigidbody>();
        var tutorial = tutorialObject.AddComponent<Tutorial>();
        tutorial.layer = SliceMask;
        tutorial.cam = cam;
        tutorial.tutorialCollider = Go("TutorialCollider", tutorialObject.transform, 0.25f, 1f, -2f);
        Box(tutorial.tutorialCollider, Layers.tutorialCollider, new Vector3(9f, 0.5f, 1f), true);
        tutorial.handTransform = Go("HandHolder", null, 0, 0, -3).transform;
        tutorial.hand = Go("Hand", tutorial.handTransform);
        tutorial.hand.AddComponent<Move>();
        tutorial.hand.SetActive(false);

        // The canvas: HUD, menu, settings.
        var canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var hud = Ui("HUD", canvas.transform);
        var gamePlayScore = Label("GamePlayScore", hud.transform, "0m", 0, 800);
        var gamePlayRuby = Label("GamePlayStar", hud.transform, "0", 400, 800);
        Add<ScoreManager>(main, ("UIGamePlayScore", gamePlayScore), ("UIGamePlayStar", gamePlayRuby));
        var fps = Label("FPS", hud.transform, "", -450, 900);
        fps.gameObject.AddComponent<FPS>().FPS_Text = fps;
        Button("Pause", hud.transform, gameManager.Pause, 450, 900);
        var taptap = Ui("TapTap", hud.transform, 0, -500);
        taptap.AddComponent<Image>();
        var input = Go("InputManager").AddComponent<InputManager>();
        input.taptap = taptap;
        input.layer = SliceMask;
        input.cam = cam;
        var tutorialTitle = Label("TutorialTitle", hud.transform, "Tap the slice under the ball", 0, 600).gameObject;
        var tutorialOk = Button("TutorialDone", hud.transform, buttons.TutorialDone, 0, -700);

        var menuView = Ui("MenuView", canvas.transform);
        // Anchors, as the canvas gives them: the top and the bottom edge of the screen.
        var menuTop = Ui("Top", menuView.transform, 0, 960);
        var menuBottom = Ui("Bottom", menuView.transform, 0, -960);
        var logo = Ui("Logo", menuTop.transform);
        logo.AddComponent<Image>();
        Add<ForceResize>(logo, ("rect", Rect(logo)), ("scaleIPhone5", Vector3.one), ("ancorIPhone5", new Vector3(0, -270, 0)),
            ("scaleIPhone4", Vector3.one * 0.9f), ("ancorIPhone4", new Vector3(0, -250, 0)), ("scaleIPad", Vector3.one * 0.8f), ("ancorIPad", new Vector3(0, -230, 0)));
        var play = Button("Play", menuView.transform, buttons.Play);
        var wheel = Button("FortuneWheel", menuBottom.transform, buttons.FortuneWheel);
        var moreGames = Button("Moregames", menuBottom.transform, buttons.Moregames);
        var settings = Button("ShowSettings", menuBottom.transform, buttons.ShowSettings);
        var purchase = Button("Purchase", menuBottom.transform, buttons.Purchase);
        var uiScore = Label("LastScore", menuView.transform);
        var uiBest = Label("BestScore", menuView.transform);
        var menuOverlay = Ui("MenuOverlay", menuView.transform);
        var revival = Button("Resume", logo.transform, buttons.Resume, 0, -450);
        Button("ExpertRevival", logo.transform, gameManager.ExpertRevival, 0, -350);
        Button("WatchAd", logo.transform, buttons.WatchAd, 330, -550);
        Button("Rate", logo.transform, buttons.Rate, -330, -550);
        Button("Share", logo.transform, buttons.Share, 0, -550);
        Button("FreeGift", logo.transform, buttons.FreeGift, 330, -250);
        Button("FreeCharacterOffer", logo.transform, buttons.FreeCharacterOffer, 330, -150);
        Button("GiveVirtualCurrency", logo.transform, buttons.GiveVirtualCurrency, -330, -150);
        Go("AdServer").AddComponent<AdServer>().revivalButton = revival;
        var shaker = Ui("Incentives", menuView.transform, 0, -600);
        shaker.AddComponent<Shaker>();
        var incentives = Incentives(shaker);
        var bestScoreMenu = Ui("BestScoreMenu", menuView.transform, 0, 100);

        var settingsView = Ui("SettingsView", canvas.transform);
        var settingsTitle = Label("SettingsTitle", settingsView.transform, "Settings");
        var achievement = Button("Achievement", settingsView.transform, buttons.Achievement);
        var leaderboard = Button("Leaderboard", settingsView.transform, buttons.Leaderboard);
        var removeAd = Button("RemoveAd", settingsView.transform, buttons.RemoveAd);
        var musicToggle = Button("MusicToggle", settingsView.transform, buttons.MusicToggle);
        var bgMusicToggle = Button("BgMusicToggle", settingsView.transform, buttons.BgMusicToggle);
        var tutorialButton = Button("Tutorial", settingsView.transform, buttons.Tutorial);
        var language = Button("Language", settingsView.transform, buttons.Language);
        var home = Button("CloseSettings", Ui("Bottom", settingsView.transform, 0, -960).transform, buttons.CloseSettings);
        var fbLike = Button("FbLike", settingsView.transform, buttons.FbLike);
        Button("RestorePurchase", achievement.transform, buttons.RestorePurchase, 240, -900);
        Button("ResetGameData", achievement.transform, buttons.ResetGameData, 240, -1000);
        Button("SignIn", achievement.transform, buttons.SignIn, 240, -1100);
        var signOut = Button("SignOut", achievement.transform, buttons.SignOut, 240, -1300);
        signOut.GetComponent<Button>().onClick.AddListener(() => SocialService.instance.SignOut());
        Button("LikeCyravanOnFacebook", achievement.transform, FacebookService.LikeCyravanOnFacebook, 240, -1200);
        Button("PlaySound", achievement.transform, buttons.PlaySound, 240, -1400);
        var toggle = settingsView.AddComponent<SoundToggle>();
        toggle.soundOn = Sprite("soundOn"); toggle.soundOff = Sprite("soundOff"); toggle.soundImage = musicToggle.GetComponent<Image>();
        toggle.musicOn = Sprite("musicOn"); toggle.musicOff = Sprite("musicOff"); toggle.musicImage = bgMusicToggle.GetComponent<Image>();

        Add<Stats>(main, ("UIBestScore", Label("StatsBest", settingsTitle.transform, "", -200, -100)),
            ("UIGamePlayed", Label("StatsGamesPlayed", settingsTitle.transform, "", -200, -150)),
            ("UITotalScore", Label("StatsTotal", settingsTitle.transform, "", -200, -200)),
            ("UIAverageScore", Label("StatsAverage", settingsTitle.transform, "", -200, -250)),
            ("UITimeSpent", Label("StatsTime", settingsTitle.transform, "", -200, -300)));

        var best = Go("BestScoreManager").AddComponent<BestScoreManager>();
        best.bestScoreParent = Ui("BestScoreParent", canvas.transform);
        best.bestScoreParticlesHighEnd = new[] { Particle("BestParticle1", canvas.transform).GetComponent<ParticleSystem>(), Particle("BestParticle2", canvas.transform).GetComponent<ParticleSystem>() };
        best.bestScoreBadgeGO = Ui("BestScoreBadge", canvas.transform, 0, 300);
        best.bestScoreBadgeImage = best.bestScoreBadgeGO.AddComponent<Image>();
        best.bestScoreBadgeRect = Rect(best.bestScoreBadgeGO);
        best.bestScoreText = Label("BestScoreText", canvas.transform, "New best!", 0, 200).gameObject;

        var ui = Go("UIManager").AddComponent<UIManager>();
        ui.menuView = menuView; ui.settingsView = settingsView;
        ui.logo = Rect(logo); ui.tapToPlay = Rect(play); ui.wheel = Rect(wheel); ui.moreGames = Rect(moreGames);
        ui.settings = Rect(settings); ui.purchase = Rect(purchase); ui.score = Rect(uiScore.gameObject); ui.best = Rect(uiBest.gameObject);
        ui.menuOverlay = menuOverlay; ui.periodicRevival = revival;
        ui.settingsTitle = Rect(settingsTitle.gameObject); ui.achievement = Rect(achievement); ui.leaderboard = Rect(leaderboard);
        ui.removeAd = Rect(removeAd); ui.musicToggle = Rect(musicToggle); ui.bgMusicToggle = Rect(bgMusicToggle);
        ui.tutorial = Rect(tutorialButton); ui.language = Rect(language); ui.home = Rect(home); ui.fbLike = Rect(fbLike);
        ui.UIBestScore = uiBest; ui.UIScore = uiScore; ui.bestScoreMenu = Rect(bestScoreMenu); ui.incentiveService = shaker;
        ui.gamePlayScore = gamePlayScore.gameObject; ui.gamePlayRuby = gamePlayRuby.gameObject;
        ui.tutorialOk = tutorialOk; ui.tutorialTitle = tutorialTitle;
        ui.camHolder = camHolder.transform;
        incentives.UIRubyCount = Label("RubyCount", shaker.transform, "", 0, 150);
    }

    static Piller Pillar(string name, Transform parent, float x, SlicePosition position)
    {
        var go = Go(name, parent, x, 0, 0);
        var piller = go.AddComponent<Piller>();
        piller.totalSlice = SlicesPerPillar;
        piller.sliceToSliceDistance = SliceDistance;
        piller.slices = new GameObject[SlicesPerPillar];
        piller.sliceScripts = new Slice[SlicesPerPillar];
        for (int k = 0; k < SlicesPerPillar; k++)
        {
            var root = Go("Slice", go.transform, 0, FirstSliceY + k * SliceDistance, 0);
            var slice = root.AddComponent<Slice>();
            slice.slicePosition = position;
            slice._transform = root.transform;
            var components = Go("Components", root.transform);
            Box(components, Layers.slice, new Vector3(1.6f, 0.3f, 1.5f), false);
            components.AddComponent<SliceCollider>().slice = slice;
            var meshHolder = Go("MeshHolder", components.transform);
            slice.components = components.transform;
            slice.meshHolderTransform = meshHolder.transform;
            slice.meshFilter = meshHolder.AddComponent<MeshFilter>();
            piller.slices[k] = root;
            piller.sliceScripts[k] = slice;
        }
        piller.lastSlice = piller.slices[SlicesPerPillar - 1];
        piller.lastSliceY = FirstSliceY + (SlicesPerPillar - 1) * SliceDistance;
        return piller;
    }

    static GameObject Collectable<T>(string name, int layer, Transform holder) where T : MonoBehaviour
    {
        // The box under Components, so that a caught one, its Components hidden, meets nothing more;
        // the Rigidbody hands its triggers to the script on the root.
        var go = Go(name, holder);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Fall>();
        var components = Go("Components", go.transform);
        Box(components, layer, new Vector3(0.5f, 0.5f, 0.5f), true);
        var particle = Particle("Particle", go.transform);
        particle.SetActive(false);
        var c = go.AddComponent<T>();
        Set(c, "components", components);
        Set(c, "particle", particle);
        return go;
    }

    static IncentiveService Incentives(GameObject panel)
    {
        var service = panel.AddComponent<IncentiveService>();
        service.starParticle = Particle("StarParticle", panel.transform).GetComponent<ParticleSystem>();
        service.starParticleCharacter = Particle("StarParticleCharacter", panel.transform).GetComponent<ParticleSystem>();
        service.starParticleRubyForVideo = Particle("StarParticleRubyForVideo", panel.transform).GetComponent<ParticleSystem>();
        service.firstTimeFreeRubyButton = Button("GiveFirstTimeFreeRuby", panel.transform, service.GiveFirstTimeFreeRuby, -330);
        service.firstTimeFreeRubySuccessButton = Ui("FirstTimeFreeRubySuccess", panel.transform, -330);
        service.dailyRubyOfferButton = Button("GiveDailyFreeRuby", panel.transform, service.GiveDailyFreeRuby, -110);
        service.dailyRubyOfferSuccessButton = Ui("DailyFreeRubySuccess", panel.transform, -110);
        service.rubyForVideoButton = Button("ShowVideoForRuby", panel.transform, service.ShowVideoForRuby, 110);
        service.rubyForVideoSuccessButton = Ui("RubyForVideoSuccess", panel.transform, 110);
        service.characterPurchaseButton = Button("GiveRandomCharacter", panel.transform, service.GiveRandomCharacter, 330);
        service.characterPurchaseSuccessButton = Ui("RandomCharacterSuccess", panel.transform, 330);
        service.characterHolder = Ui("CharacterHolder", panel.transform, 330, 100);
        PersistentRoot.Character("Character", service.characterHolder.transform);
        return service;
    }
}
