// Builds SampleScene in code, doing the engine's part of loading the scene file: it creates the
// objects, adds their components and wires every field their scripts read. Prefabs are kept
// under an inactive holder. Sprites, clips and materials are blank placeholders. No game logic
// lives here.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SampleScene
{
    public const string Name = "SampleScene";

    public static GameObject Player { get; private set; }
    public static GameObject Shark { get; private set; }
    public static GameObject Canvas { get; private set; }

    static Transform prefabs;

    public static void Register() => Engine.RegisterScene(Name, Build);

    /// <summary>
    /// Build creates every object of the scene in one pass, and order matters: the prefab holder
    /// comes first because Prefab and Particles parent to it, and locals such as the Player, trail
    /// and bubblePop are wired into components created further down.
    /// </summary>
    static void Build()
    {
        // Prefab and Particles read the prefabs field set from this holder, so it must exist
        // before any template is made; its children are inactive in the hierarchy while it stays
        // inactive.
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        prefabs = holder.transform;

        // The camera sits 2.5 units above the fish's start height (9.72 against 7.22) and at z
        // -10, in front of the scenery, which uses positive z.
        var camera = Obj("Main Camera", null, "MainCamera", 0, 9.72f, -10);
        var cameraView = camera.AddComponent<Camera>();
        // An orthographic size of 10 shows 10 world units above and below the camera's centre.
        cameraView.orthographicSize = 10;
        camera.AddComponent<UnderwaterEffect>().mat = new Material();

        // The fish is created before anything that references it, since the camera, water,
        // spawners and managers all take Player.
        Player = Obj("boy-wrapper", null, "Player", 0, 7.22f);
        Player.AddComponent<Rigidbody2D>().drag = 1;
        Player.AddComponent<BoxCollider2D>();
        var control = Player.AddComponent<JoystickControl>();
        Player.AddComponent<PlayOuchOnCollide>();
        // Ahead of the fish, but holding its centre, so that the dash's ray starts inside it and passes it by.
        var biteTrigger = Obj("bite-trigger", Player.transform, "bite-trigger", 0.6f).AddComponent<BoxCollider2D>();
        // Centred 0.6 ahead with width 2.4, the box spans x from -0.6 to 1.8 on the fish, so it
        // covers the fish's centre at 0 and reaches ahead of it.
        biteTrigger.size = new Vector2(2.4f, 1.8f);
        biteTrigger.isTrigger = true;
        var trail = Obj("player-trail", Player.transform, "player-trail");
        // Shock is a looping system at the scene root that does not start by itself; it reaches
        // the game manager through game.shock further down.
        var shock = Particles("Shock", null, 1, true, ParticleSystemStopAction.None);
        var shockMain = shock.main;
        shockMain.playOnAwake = false;
        camera.AddComponent<CamController>().player = Player;

        // The shark starts 100 units behind the fish at the same height, so Status first reports
        // it about 100.0 away. Being kinematic, its body is moved by script rather than by physics
        // forces.
        Shark = Obj("Shark", null, "Shark", -100, 7.22f);
        Shark.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Shark.AddComponent<BoxCollider2D>().size = new Vector2(8, 3);
        Shark.AddComponent<Animator>();
        var sharkControl = Shark.AddComponent<SharkControl>();
        sharkControl.followSpeed = 0.4f;
        sharkControl.lookAtTarget = true;
        sharkControl.lookSpeed = 5;
        sharkControl.chomp = Clip("chomp");
        sharkControl.omnom = Clip("omnom");
        control.shark = Shark;
        // dashFx goes through Wire, so it can be set whether the field is public or private; its
        // burst lasts 0.5 seconds and then disables its object.
        Wire(control, "dashFx", Particles("bubble-dash", prefabs, 0.5f, false, ParticleSystemStopAction.Disable).gameObject);

        // The water's root sits 16 units up, and its Trigger child, at local zero, shares that
        // position.
        var water = Obj("Water", null, null, 0, 16);
        water.AddComponent<FollowObjectX>().player = Player;
        Obj("Trigger", water.transform).AddComponent<WaterSurface>().player = Player;

        // The canvas, in screen pixels.
        Canvas = Ui("Canvas", null, 0, 0, Screen.width, Screen.height);
        // Every menu, HUD and dialog below is parented to this transform, which Status walks to
        // list texts, panels and buttons.
        var canvas = Canvas.transform;

        // UI objects are placed by position in the same pixel space as the full-screen canvas, not
        // relative to their parent.
        var mainMenu = Ui("MainMenu", canvas, 960, 540, 600, 400, "MainMenu");
        mainMenu.AddComponent<CanvasGroup>();
        var startButton = Ui("StartButton", mainMenu.transform, 960, 600, 300, 100);
        startButton.AddComponent<Image>();
        startButton.AddComponent<MainMenuStartBtn>();
        startButton.AddComponent<AudioSource>().clip = Clip("start");
        var noSharkButton = UiButton("NoSharkButton", mainMenu.transform, 960, 450, null);
        // The label starts as "OFF" and is later handed to the game manager as noSharkModeText.
        var noSharkModeText = Label("NoSharkModeText", noSharkButton.transform, "OFF", 960, 450);

        var selectors = Ui("PlayerSelectors", canvas, 960, 200, 1200, 150, "selectors");
        var playerSelectors = selectors.AddComponent<CanvasGroup>();
        // The six types and six names are paired by index, so the two arrays must stay the same
        // length and order; the loop runs over selectorTypes.Length and indexes selectorNames with
        // the same i.
        var selectorTypes = new[] { PlayerType.GOLDFISH, PlayerType.PIKE, PlayerType.SAILFISH, PlayerType.ORCA, PlayerType.WHALE, PlayerType.SHARK };
        var selectorNames = new[] { "GoldfishButton", "PikeButton", "SailfishButton", "OrcaButton", "WhaleButton", "SharkButton" };
        var selectButtons = new PlayerSelectBtn[selectorTypes.Length];
        for (int i = 0; i < selectorTypes.Length; i++)
        {
            // Buttons are 200 pixels apart: i = 0 sits at x 460 and i = 5 at 460 + 5 × 200 = 1460.
            var selector = Ui(selectorNames[i], selectors.transform, 460 + i * 200, 200, 150, 150);
            selector.AddComponent<Image>().sprite = Blank("placeholder");
            // The array keeps each button so the IAP dialogs, built later, can be handed to all of
            // them.
            selectButtons[i] = selector.AddComponent<PlayerSelectBtn>();
            selectButtons[i].playerType = selectorTypes[i];
            selectButtons[i].btnImage = Blank(selectorNames[i]);
            selectButtons[i].placeHolder = Blank("placeholder");
        }

        var hud = Ui("Hud", canvas, 0, 0, Screen.width, Screen.height).transform;
        var coinWrapper = Ui("CoinWrapper", hud, 1700, 1000, 300, 60);
        var coinCount = Label("CoinCount", coinWrapper.transform, "0 / 500", 1700, 1000);
        coinCount.gameObject.AddComponent<Animator>();
        var jumpMeter = Label("JumpMeter", hud, "0 / 5", 1700, 930);
        jumpMeter.gameObject.AddComponent<Animator>();
        var infoText = Label("InfoText", hud, "", 960, 800);
        infoText.gameObject.AddComponent<Animator>();
        // InfoText starts inactive, and GetComponentsInChildren in Status skips inactive objects
        // by default, so it only shows there once something activates it.
        infoText.gameObject.SetActive(false);
        var timerCount = Label("TimerCount", hud, "", 960, 700);
        timerCount.gameObject.AddComponent<Animator>();
        var boostBar = Ui("BoostBar", hud, 200, 1000, 300, 30).AddComponent<Image>();
        var joystickBackground = Ui("Joystick", hud, 200, 200, 200, 200);
        var joystick = joystickBackground.AddComponent<FixedJoystick>();
        joystick.background = (RectTransform)joystickBackground.transform;
        // The handle is a child of the background, both centred at (200, 200), the handle 80
        // pixels across inside a 200-pixel base.
        joystick.handle = (RectTransform)Ui("Handle", joystickBackground.transform, 200, 200, 80, 80).transform;
        var boostButton = Ui("BoostButton", hud, 1700, 200, 200, 200);
        boostButton.AddComponent<Image>();
        boostButton.AddComponent<JoyButton>();
        // Line holds two markers at x 480 and 1440; the whale marker is later handed to
        // PlayerMorphUtil as linePlayerTag.
        var line = Ui("Line", hud, 960, 1000, 960, 20);
        line.AddComponent<LineDistance>();
        var lineWhale = Ui("line-whale", line.transform, 1440, 1000, 60, 60, "line-whale");
        lineWhale.AddComponent<Image>();
        Ui("line-shark", line.transform, 480, 1000, 60, 60, "line-shark").AddComponent<Image>();
        var quitButton = UiButton("QuitButton", hud, 100, 1000, null);
        var pauseButton = UiButton("PauseButton", hud, 100, 900, null);
        var reward2x = UiButton("Reward2xButton", hud, 1700, 500, null);
        // Both reward buttons start hidden; their clicks are bound to AdsController further down,
        // once the managers exist.
        reward2x.SetActive(false);
        var rewardWings = UiButton("RewardWingsButton", hud, 1700, 400, null);
        rewardWings.SetActive(false);

        var tutorial = Ui("Tutorial", canvas, 960, 540, Screen.width, Screen.height);
        var tutorialController = tutorial.AddComponent<TutorialController>();
        tutorialController.tutorialImages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var panel = UiButton("TutorialPanel" + (i + 1), tutorial.transform, 960, 540, null);
            // panel is declared inside the loop body, so each lambda captures its own panel rather
            // than the last one.
            panel.GetComponent<Button>().onClick.AddListener(() => tutorialController.FadePanel(panel));
            tutorialController.tutorialImages[i] = panel;
        }
        // The tutorial is deactivated only after its panels are built and registered, so all three
        // panels are created under it.
        tutorial.SetActive(false);

        var gameOver = Ui("GameOver", canvas, 960, 540, Screen.width, Screen.height);
        // GameOver is both transparent and, below, inactive, so nothing of it shows or counts in
        // Status until something turns it on.
        gameOver.AddComponent<CanvasGroup>().alpha = 0;
        var gameOverPictures = new GameObject[5];
        // The five pictures are handed to the game manager by index further down: 0 is the boy,
        // then goldfish, pike, sailfish and orca.
        var pictureNames = new[] { "GameOverBoy", "GameOverGoldfish", "GameOverPike", "GameOverSailfish", "GameOverOrca" };
        for (int i = 0; i < 5; i++)
        {
            gameOverPictures[i] = Ui(pictureNames[i], gameOver.transform, 960, 600, 400, 300);
            gameOverPictures[i].AddComponent<Image>();
        }
        var continueButton = Ui("ContinueButton", gameOver.transform, 760, 300, 300, 100);
        continueButton.AddComponent<Image>();
        continueButton.AddComponent<GameOverStartBtn>();
        var restartButton = Ui("RestartButton", gameOver.transform, 1160, 300, 300, 100);
        restartButton.AddComponent<Image>();
        restartButton.AddComponent<ReloadSceneBtn>();
        gameOver.SetActive(false);
        var justBlack = Ui("JustBlack", canvas, 960, 540, Screen.width, Screen.height);
        justBlack.AddComponent<CanvasGroup>().alpha = 0;

        var levelFinished = Ui("LevelFinished", canvas, 960, 540, Screen.width, Screen.height);
        levelFinished.AddComponent<CanvasGroup>().alpha = 0;
        var levelController = levelFinished.AddComponent<LevelFinishedController>();
        // The controller gets two full-screen layers; only the black one gets a CanvasGroup,
        // starting transparent.
        levelController.bg = Ui("LevelBackground", levelFinished.transform, 960, 540, Screen.width, Screen.height);
        levelController.black = Ui("LevelBlack", levelFinished.transform, 960, 540, Screen.width, Screen.height);
        levelController.black.AddComponent<CanvasGroup>().alpha = 0;
        var cutScene = Ui("CutScene", levelFinished.transform, 960, 540, 800, 600);
        cutScene.AddComponent<CanvasGroup>();
        levelController.cutSceneContainer = cutScene;
        // Each cut-scene picture starts hidden, as Picture deactivates it.
        levelController.goldfish = Picture("CutSceneGoldfish", cutScene.transform);
        levelController.pike = Picture("CutScenePike", cutScene.transform);
        levelController.sailfish = Picture("CutSceneSailfish", cutScene.transform);
        levelController.orca = Picture("CutSceneOrca", cutScene.transform);
        levelController.whale = Picture("CutSceneWhale", cutScene.transform);
        // Each price label starts hidden with its unlock text already set.
        levelController.pikePrice = Price("PikePrice", levelFinished.transform, "Pike unlocked!");
        levelController.sailfishPrice = Price("SailfishPrice", levelFinished.transform, "Sailfish unlocked!");
        levelController.orcaPrice = Price("OrcaPrice", levelFinished.transform, "Orca unlocked!");
        levelController.whalePrice = Price("WhalePrice", levelFinished.transform, "Whale unlocked!");
        levelController.sharkPrice = Price("SharkPrice", levelFinished.transform, "Shark unlocked!");
        levelFinished.SetActive(false);

        var generalError = Ui("GeneralError", canvas, 960, 540, 800, 300);
        var generalErrorText = Label("GeneralErrorText", generalError.transform, "", 960, 600);
        // The OK button's listener only hides the error panel; it needs no manager, so it is wired
        // here rather than with the others.
        UiButton("ErrorOkButton", generalError.transform, 960, 450, () => generalError.SetActive(false));
        generalError.SetActive(false);

        // The prompt's three buttons get their purchase handlers after the Purchaser exists.
        var iapPrompt = Ui("IapPrompt", canvas, 960, 540, 800, 400);
        var buyButton = UiButton("BuyButton", iapPrompt.transform, 760, 450, null);
        var restoreButton = UiButton("RestoreButton", iapPrompt.transform, 960, 450, null);
        var cancelButton = UiButton("CancelButton", iapPrompt.transform, 1160, 450, null);
        iapPrompt.SetActive(false);
        var iapError = Ui("IapError", canvas, 960, 540, 800, 300);
        var iapErrorText = Label("IapErrorText", iapError.transform, "", 960, 540);
        iapError.SetActive(false);
        var iapSuccess = Ui("IapSuccess", canvas, 960, 540, 800, 300);
        iapSuccess.AddComponent<Image>();
        iapSuccess.SetActive(false);
        // All six selector buttons share the same three IAP dialogs, so showing or hiding one from
        // any button affects the same object.
        foreach (var selectButton in selectButtons)
        {
            selectButton.iapPrompt = iapPrompt;
            selectButton.iapError = iapError;
            selectButton.iapSuccess = iapSuccess;
        }

        // The managers.
        var managers = Obj("GameManager");
        // All managers live on the one GameManager object, so the AudioSources added below sit
        // beside them.
        var game = managers.AddComponent<GameManager>();
        var audio = managers.AddComponent<AudioManager>();
        var morph = managers.AddComponent<PlayerMorphUtil>();
        var enemies = managers.AddComponent<EnemyController>();
        managers.AddComponent<SpawnPlayer>();
        var purchaser = managers.AddComponent<Purchaser>();
        var noCodeIap = managers.AddComponent<NoCodeIAP>();
        var ads = managers.AddComponent<AdsController>();
        ads.gameId = "1234567";
        // testMode is set together with the game id on the ads controller before any rewarded ad
        // can be requested from the reward buttons.
        ads.testMode = true;

        game.coinCountText = coinCount;
        game.jumpMeterText = jumpMeter;
        game.infoText = infoText;
        game.noSharkModeText = noSharkModeText;
        game.generalError = generalError;
        game.generalErrorText = generalErrorText;
        game.playerSelectors = playerSelectors;
        game.line = line;
        game.shark = Shark;
        game.gameOver = gameOver;
        game.justBlack = justBlack;
        game.tutorial = tutorial;
        game.gameOverBoy = gameOverPictures[0];
        game.gameOverGoldfish = gameOverPictures[1];
        game.gameOverPike = gameOverPictures[2];
        game.gameOverSailfish = gameOverPictures[3];
        game.gameOverOrca = gameOverPictures[4];
        game.continueBtn = continueButton;
        game.rewardBtn = reward2x;
        game.wingsRewardBtn = rewardWings;
        game.levelFinishedScreen = levelFinished;
        game.shock = shock;
        game.coinWrapper = coinWrapper;
        // boostBar goes through Wire, unlike the assignments above, so it can be a non-public
        // field.
        Wire(game, "boostBar", boostBar);

        // The buttons created earlier get their handlers now, since the manager instances only
        // exist from here on.
        noSharkButton.GetComponent<Button>().onClick.AddListener(game.ToggleSharkMode);
        pauseButton.GetComponent<Button>().onClick.AddListener(game.TogglePauseGame);
        quitButton.GetComponent<Button>().onClick.AddListener(game.StopGame);
        // Both reward buttons call the same method, told apart only by the AdsController constant
        // passed in.
        reward2x.GetComponent<Button>().onClick.AddListener(() => ads.ShowRewardedAd(AdsController.DOUBLE_COINS));
        rewardWings.GetComponent<Button>().onClick.AddListener(() => ads.ShowRewardedAd(AdsController.WINGS));
        buyButton.GetComponent<Button>().onClick.AddListener(purchaser.BuyAllCharacters);
        restoreButton.GetComponent<Button>().onClick.AddListener(purchaser.RestorePurchases);
        cancelButton.GetComponent<Button>().onClick.AddListener(purchaser.CancelPurchase);

        var sources = new AudioSource[6];
        // Six sources are added to the managers object and given out by index; only the coin
        // source gets a clip here.
        for (int i = 0; i < sources.Length; i++) sources[i] = managers.AddComponent<AudioSource>();
        audio.gameFxAudioSource = sources[0];
        audio.eatAudioSource = sources[1];
        audio.coinAudioSource = sources[2];
        audio.coinAudioSource.clip = Clip("coin");
        audio.ouchAudioSource = sources[3];
        audio.uiFxAudioSource = sources[4];
        audio.musicAudioSource = sources[5];
        // The four snapshots all belong to this one mixer.
        audio.mixer = new AudioMixer { name = "Mixer" };
        audio.mutedFx = new AudioMixerSnapshot(audio.mixer, "MutedFx");
        audio.mutedGameFx = new AudioMixerSnapshot(audio.mixer, "MutedGameFx");
        audio.mutedUiFx = new AudioMixerSnapshot(audio.mixer, "MutedUiFx");
        audio.normal = new AudioMixerSnapshot(audio.mixer, "Normal");

        // Twelve fish templates, a swimming and a flying one per type, each with a SpriteRenderer
        // and Animator, all kept under the prefab holder.
        morph.goldfish = Fish("goldfish");
        morph.flyGoldfish = Fish("flying-goldfish");
        morph.pike = Fish("pike");
        morph.flyPike = Fish("flying-pike");
        morph.sailfish = Fish("sailfish");
        morph.flySailfish = Fish("flying-sailfish");
        morph.orca = Fish("orca");
        morph.flyOrca = Fish("flying-orca");
        morph.whale = Fish("whale");
        morph.flyWhale = Fish("flying-whale");
        morph.shark = Fish("shark");
        morph.flyShark = Fish("flying-shark");
        morph.player = Player;
        morph.linePlayerTag = lineWhale;
        // The wings template gets a physics body but no collider.
        morph.wings = Prefab("wings");
        morph.wings.AddComponent<SpriteRenderer>();
        morph.wings.AddComponent<Rigidbody2D>();
        // Both puffs are one-second, non-looping templates under the prefab holder.
        morph.smokePuff = Particles("smoke-puff", prefabs, 1, false, ParticleSystemStopAction.None);
        morph.waterPuff = Particles("water-puff", prefabs, 1, false, ParticleSystemStopAction.None);
        // WaterPuff parents the puff to the fish, whose children get the bite animation.
        morph.waterPuff.gameObject.AddComponent<Animator>();
        // The type tags are blank sprites that differ only by name.
        morph.goldfishTag = Blank("goldfishTag");
        morph.pikeTag = Blank("pikeTag");
        morph.sailfishTag = Blank("sailfishTag");
        morph.orcaTag = Blank("orcaTag");
        morph.whaleTag = Blank("whaleTag");
        morph.sharkTag = Blank("sharkTag");
        morph.goldfishEatSound = Clip("goldfish-eat");
        morph.pikeEatSound = Clip("pike-eat");
        morph.sailfishEatSound = Clip("sailfish-eat");
        morph.orcaEatSound = Clip("orca-eat");
        morph.whaleEatSound = Clip("whale-eat");
        morph.sharkEatSound = Clip("shark-eat");
        morph.goldfishOuchSound = Clip("goldfish-ouch");
        morph.pikeOuchSound = Clip("pike-ouch");
        morph.sailfishOuchSound = Clip("sailfish-ouch");
        morph.orcaOuchSound = Clip("orca-ouch");
        morph.whaleOuchSound = Clip("whale-ouch");
        morph.sharkOuchSound = Clip("shark-ouch");
        morph.timerCountText = timerCount;
        Wire(morph, "playerTrail", trail);

        // This one bubble-pop template is shared by the enemy controller, the bubble pickup and
        // the plane spawner.
        var bubblePop = Particles("bubble-pop", prefabs, 0.5f, false, ParticleSystemStopAction.None);
        enemies.bubblePop = bubblePop;
        Wire(enemies, "player", Player);
        // Enemy templates grow from the shrimp's 1×1 box to the shark's 12×4. This Shark template
        // is a separate object from the scene's chasing Shark.
        Wire(enemies, "goldfish", Body(Prefab("Goldfish"), 2, 1.2f));
        Wire(enemies, "pike", Body(Prefab("Pike"), 4, 1.5f));
        Wire(enemies, "sailfish", Body(Prefab("Sailfish"), 5, 1.5f));
        Wire(enemies, "orca", Body(Prefab("Orca"), 7, 2));
        Wire(enemies, "whale", Body(Prefab("Whale"), 10, 3));
        Wire(enemies, "shark", Body(Prefab("Shark"), 12, 4));
        Wire(enemies, "shrimp", Body(Prefab("Shrimp"), 1, 1));

        // Purchaser and NoCodeIAP are given the same four objects by field name, so both types
        // must declare all four; the error text goes in as its GameObject, not its Text component.
        foreach (var store in new MonoBehaviour[] { purchaser, noCodeIap })
        {
            Wire(store, "iapPrompt", iapPrompt);
            Wire(store, "iapError", iapError);
            Wire(store, "iapErrorText", iapErrorText.gameObject);
            Wire(store, "iapSuccess", iapSuccess);
        }

        // Spawners in the world.
        var coinSpawner = Obj("CoinSpawner").AddComponent<CoinSpawnerScript>();
        // Plain coins are worth 1, sky coins 1 and money packs 10, each set through coinAmount on
        // a 1.5×1.5 trigger.
        coinSpawner.coin = Coin("Coin", 1);
        coinSpawner.player = Player;
        coinSpawner.spawnRate = 1;
        var coinSky = Obj("CoinSky").AddComponent<CoinSky>();
        coinSky.coinSkyCol = Coin("SkyCoin", 1);
        coinSky.player = Player;

        var thunderbolt = Prefab("Thunderbolt");
        // The thunderbolt is a trigger with no rigidbody of its own.
        Trigger(thunderbolt, 1.5f, 1.5f);
        thunderbolt.AddComponent<CollectThunderBolt>().pickSound = Clip("thunder");
        // Reading the arguments: at most 5 thunderbolts, spawn rate 3, x 20 to 60, y 10 to 15, not
        // offset from the player.
        Spawner<GeneralPoolSpawner>("ThunderboltSpawner", thunderbolt, 3, 5, 20, 60, 10, 15, false);
        var bubble = Prefab("Bubble");
        bubble.AddComponent<Animator>();
        var clickAndCollect = bubble.AddComponent<ClickAndCollect>();
        clickAndCollect.pop = bubblePop;
        clickAndCollect.popSound = Clip("pop");
        // Bubbles: rate 2, at most 5, x 15 to 40, y -2 to 8, offset from the player.
        Spawner<GeneralPoolSpawner>("BubbleSpawner", bubble, 2, 5, 15, 40, -2, 8, true);

        var wingsPickup = Prefab("WingsPickup", "WingsPickup");
        Trigger(wingsPickup, 2, 2);
        wingsPickup.AddComponent<FlyOnCollect>().pickSound = Clip("wings");
        // Wings pickups use GeneralSpawner rather than the pooled one: rate 10, at most 2, x 30 to
        // 80, y 20 to 40.
        Spawner<GeneralSpawner>("WingsSpawner", wingsPickup, 10, 2, 30, 80, 20, 40, false);

        var moneyPack = Coin("MoneyPack", 10);
        // The money pack gets a zero-gravity body on top of its trigger, unlike the other coins.
        moneyPack.AddComponent<Rigidbody2D>().gravityScale = 0;
        var moneySpawner = Obj("MoneyPackSpawner").AddComponent<MoneyPackSpawner>();
        moneySpawner.prefab = moneyPack;
        moneySpawner.player = Player;
        moneySpawner.spawnRate = 3;
        moneySpawner.maxPrefabs = 5;
        moneySpawner.minX = 10;
        moneySpawner.maxX = 20;
        moneySpawner.minY = -25;
        moneySpawner.maxY = 10;
        moneySpawner.offsetFromPlayer = true;
        moneySpawner.spawnAboveY = 20;
        moneySpawner.spawnBelowY = 60;

        // The pipe template is named tube_bottom but tagged Pipe, with a 1.5 × 6 box.
        var pipe = Body(Prefab("tube_bottom", "Pipe"), 1.5f, 6);
        var explode = pipe.AddComponent<ExplodeOnCollide>();
        explode.force = true;
        explode.explosionSound = Clip("explosion");
        explode.impactSound = Clip("impact");
        explode.toonExplosion = Prefab("toonExplosion");
        explode.toonExplosion.AddComponent<SpriteRenderer>();
        // frameArray is filled through Wire with a four-sprite array, so the field must accept a
        // Sprite array.
        Wire(explode.toonExplosion.AddComponent<SpriteAnimator>(), "frameArray", new[] { Blank("boom1"), Blank("boom2"), Blank("boom3"), Blank("boom4") });
        pipe.AddComponent<DestroyFragments>();
        pipe.AddComponent<ExplosionForce>();
        var pipes = Obj("PipeSpawner").AddComponent<PipeSpawnerScript>();
        pipes.pipe = pipe;
        pipes.player = Player;

        // The ship template is tagged Ship and gets a 12 × 3 box.
        var ship = Body(Prefab("Ship", "Ship"), 12, 3);
        ship.AddComponent<StaticOutsideCamera>();
        var ships = Obj("ShipSpawner").AddComponent<ShipSpawnerScript>();
        ships.ship = ship;
        ships.player = Player;

        var planes = Obj("PlaneSpawner").AddComponent<PlaneSpawner>();
        planes.prefab = Body(Prefab("Plane"), 6, 2);
        planes.player = Player;
        planes.bubblePop = bubblePop;

        var submarines = Obj("SubmarineSpawner").AddComponent<SubmarineSpawner>();
        submarines.prefab = Prefab("Submarine");
        submarines.prefab.AddComponent<SpriteRenderer>();
        submarines.player = Player;
        // The submarine template has only a sprite, no body or collider, and the spawner is given
        // the camera directly.
        submarines.mainCamera = cameraView;

        // The diver spawner starts 30 units to the right, and DiverAway on the same object follows
        // the water.
        var divers = Obj("DiverSpawner", null, null, 30, 0);
        divers.AddComponent<DiverSpawner>().player = Player;
        var diverAway = divers.AddComponent<DiverAway>();
        diverAway.followable = water;
        diverAway.speed = 1;

        var seaweed = Obj("Seaweed").AddComponent<RandomPositionSpawner>();
        seaweed.follower = Player;
        seaweed.mainCamera = cameraView;

        // Scenery.
        var background = Obj("Background", null, null, 0, 0, 10).AddComponent<ParallaxBg>();
        // The three tiles sit at x -40, 0 and 40, one bgSize apart, so the set spans 120 units;
        // changing bgSize without these offsets would leave gaps or overlap.
        for (int i = 0; i < 3; i++) Obj("Background" + (i + 1), background.transform, null, (i - 1) * 40).AddComponent<SpriteRenderer>();
        background.bgSize = 40;
        background.parallaxSpeed = 0.5f;
        background.mainCamera = camera;
        background.showSpecialBg = true;
        // The special background sits at z 9, just in front of the main tiles at z 10, and starts
        // inactive.
        background.specialGameObject = Obj("SpecialBackground", null, null, 0, 0, 9);
        background.specialGameObject.SetActive(false);

        var depths = Obj("Depths", null, null, 0, 0, 11).AddComponent<ParallaxBgY>();
        // The depth tiles are stacked at y -30, 0 and 30, one bgHeight apart.
        for (int i = 0; i < 3; i++) Obj("Depth" + (i + 1), depths.transform, null, 0, (i - 1) * 30).AddComponent<SpriteRenderer>();
        depths.bgHeight = 30;
        depths.parallaxSpeed = 0.3f;
        depths.mainCamera = camera;

        // The planet sits 60 units up at z 12, behind both background layers.
        var planet = Obj("Planet", null, null, 0, 60, 12).AddComponent<PlanetController>();
        planet.parallaxSpeed = 0.8f;
        planet.mainCamera = camera;

        // The clouds are parented to the camera, so their y of 30 is measured from the camera; the
        // three clouds sit 20 units apart.
        var clouds = Obj("Clouds", camera.transform, null, 0, 30, 10).AddComponent<MoveClouds>();
        for (int i = 0; i < 3; i++) Obj("Cloud" + (i + 1), clouds.transform, null, (i - 1) * 20).AddComponent<SpriteRenderer>();

        var bubbles = Obj("Bubbles").AddComponent<FollowObject>();
        bubbles.player = Player;
        bubbles.offsetX = -2;

        // The stream follows the trail object created as a child of the fish.
        var stream = Obj("Stream").AddComponent<TailStream>();
        stream.tail = trail;
        stream.offsetX = -0.5f;
    }

    /// <summary>
    /// The position is local: relative to the parent when one is given, otherwise in world space.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Works only after Build has set prefabs from the holder.
    /// </summary>
    static GameObject Prefab(string name, string tag = null) => Obj(name, prefabs, tag);

    /// <summary>
    /// Unlike Obj, this sets the world position, so x and y are canvas pixels whatever the parent;
    /// the RectTransform is added at construction so the cast below holds.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height, string tag = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (tag != null) go.tag = tag;
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Every button is 200 × 80 with an Image for its graphic; a null onClick leaves the handler to
    /// be added later.
    /// </summary>
    static GameObject UiButton(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        var go = Ui(name, parent, x, y, 200, 80);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// Labels are 300 × 60 and set their text at creation.
    /// </summary>
    static Text Label(string name, Transform parent, string text, float x, float y)
    {
        var label = Ui(name, parent, x, y, 300, 60).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Pictures are 400 × 300 at the screen centre and start hidden.
    /// </summary>
    static GameObject Picture(string name, Transform parent)
    {
        var picture = Ui(name, parent, 960, 540, 400, 300);
        picture.AddComponent<Image>();
        picture.SetActive(false);
        return picture;
    }

    /// <summary>
    /// Price labels sit at (960, 300) and start hidden.
    /// </summary>
    static GameObject Price(string name, Transform parent, string text)
    {
        var price = Label(name, parent, text, 960, 300).gameObject;
        price.SetActive(false);
        return price;
    }

    static GameObject Fish(string name)
    {
        var fish = Prefab(name);
        fish.AddComponent<SpriteRenderer>();
        fish.AddComponent<Animator>();
        return fish;
    }

    /// <summary>
    /// Zero gravity keeps the template's copies from falling; the same object is returned so calls
    /// can be chained.
    /// </summary>
    static GameObject Body(GameObject go, float width, float height)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// A trigger collider with a sprite but no rigidbody; the size is the box's width and height in
    /// world units.
    /// </summary>
    static void Trigger(GameObject go, float width, float height)
    {
        go.AddComponent<SpriteRenderer>();
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
    }

    static GameObject Coin(string name, int amount)
    {
        var coin = Prefab(name);
        Trigger(coin, 1.5f, 1.5f);
        coin.AddComponent<CoinCollect>().coinAmount = amount;
        return coin;
    }

    /// <summary>
    /// Every field is set by name through Wire, so T must declare all nine with types that accept
    /// these values; one missing name makes GetField return null and the call throw.
    /// </summary>
    static void Spawner<T>(string name, GameObject prefab, float spawnRate, int maxPrefabs, float minX, float maxX, float minY, float maxY, bool offsetFromPlayer) where T : MonoBehaviour
    {
        var spawner = Obj(name).AddComponent<T>();
        Wire(spawner, "prefab", prefab);
        Wire(spawner, "player", Player);
        Wire(spawner, "spawnRate", spawnRate);
        Wire(spawner, "maxPrefabs", maxPrefabs);
        Wire(spawner, "minX", minX);
        Wire(spawner, "maxX", maxX);
        Wire(spawner, "minY", minY);
        Wire(spawner, "maxY", maxY);
        Wire(spawner, "offsetFromPlayer", offsetFromPlayer);
    }

    /// <summary>
    /// The returned system's main module is changed through its struct copy, which writes through
    /// to the system.
    /// </summary>
    static ParticleSystem Particles(string name, Transform parent, float duration, bool loop, ParticleSystemStopAction stopAction)
    {
        var system = Obj(name, parent).AddComponent<ParticleSystem>();
        var main = system.main;
        main.duration = duration;
        main.loop = loop;
        main.stopAction = stopAction;
        return system;
    }

    /// <summary>
    /// A blank sprite told apart only by its name.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };

    /// <summary>
    /// 22050 samples at 44100 Hz make a half-second, single-channel clip that is not streamed.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 22050, 1, 44100, false);

    // Sets a serialized field by name, public or private, as the engine does when it loads a scene.
    public static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
