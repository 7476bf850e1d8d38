// Builds what the game's Unity scene holds, with blank placeholders for art: every object the scripts find by name,
// the scripts on their objects, the inspector references they read, the tile prefabs, the prize wheel, and every
// button with the On Click list a scene would give it.
using System;
using System.Collections.Generic;
using GameSlyce;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Build creates every object in one pass. The small helpers each make and parent one object and
/// add the component that gives it its role.
/// </summary>
public static class Scene
{
    // Side panels: on screen only while the menu's animator has slid them in (see Program.OnScreen).
    public const string LeftPanel = "SettingsScreen", RightPanel = "StoreScreen", CenterPanel = "StartMenu";

    /// <summary>
    /// Parenting with worldPositionStays false keeps the new object's local position at zero under
    /// its parent. An object made with active false, and everything below it, is not active in the
    /// hierarchy, so GameObject.Find and Program.OnScreen both pass it over.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The text defaults to empty, and Program.Show prints no empty text, so such labels only
    /// appear once something writes words into them.
    /// </summary>
    static Text Label(string name, GameObject parent, string words = "", bool active = true)
    {
        var text = Obj(name, parent, active).AddComponent<Text>();
        text.text = words;
        return text;
    }

    /// <summary>
    /// The Image stays enabled, so every icon is listed by Program.Show while it is on screen.
    /// </summary>
    static GameObject Icon(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Listeners are added in the order given and On Click invokes them in that order, so the
    /// multi-step buttons below run their steps left to right.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, bool active, params UnityAction[] onClick)
    {
        var go = Obj(name, parent, active);
        var button = go.AddComponent<Button>();
        foreach (var call in onClick)
            button.onClick.AddListener(call);
        return go;
    }

    /// <summary>
    /// Fills a 1-based number into the format: "Life{0}Game" makes Life1Game to Life5Game, returned
    /// at indexes 0 to 4.
    /// </summary>
    static GameObject[] Row(string format, GameObject parent)
    {
        var icons = new GameObject[5];
        for (int i = 0; i < 5; i++)
            icons[i] = Icon(string.Format(format, i + 1), parent);
        return icons;
    }

    /// <summary>
    /// An empty clip carrying only its name, so each audio field holds a non-null clip.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// The position is local to the parent, so a trigger moves with its parent. size is the box's
    /// full extent, so a depth of 0.5 reaches 0.25 each side of the centre.
    /// </summary>
    static GameObject Trigger(string name, GameObject parent, Vector3 local, Vector3 size)
    {
        var go = Obj(name, parent);
        go.transform.localPosition = local;
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return go;
    }

    public static void Build()
    {
        // ------------------------------------------------------------------ world
        var camera = Obj("Main Camera");
        // Camera, menu and credits animators, and most audio sources here, are added disabled: the
        // components are present but do not run.
        camera.AddComponent<Animator>().enabled = false;
        camera.AddComponent<CameraLogic>();
        var menuAudio = Obj("MenuScreensAudioSource").AddComponent<AudioSource>();

        var gameManagerObject = Obj("GameManager");
        var gameManager = gameManagerObject.AddComponent<GameManager>();
        gameManagerObject.AddComponent<AudioSource>().enabled = false;
        // Both lists start empty. Until tiles are added, Player.TileBelow finds no spawned tile
        // and answers with CubeStart.
        gameManager.SpawnCubes = new List<int>();
        gameManager.GameCubes = new List<GameObject>();

        var cubeStart = Obj("CubeStart");
        // The start platform sits 2 units along z from PlayerParent, which starts at the origin.
        cubeStart.transform.position = new Vector3(0, 0, 2f);

        var playerParent = Obj("PlayerParent");
        playerParent.AddComponent<MoveForward>();
        // Player must be a child of PlayerParent: Player.Start takes its parent as the transform
        // that taps rotate and whose z picks the tile below.
        var playerObject = Obj("Player", playerParent);
        var player = playerObject.AddComponent<Player>();
        playerObject.AddComponent<AudioSource>().enabled = false;
        var character = Obj("Character", playerObject);
        character.tag = "Character";
        // Character sits one unit below Player, the same local offset Pickup gives coins and packs
        // on a tile.
        character.transform.localPosition = new Vector3(0, -1, 0);
        character.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        var characterAnimator = character.AddComponent<Animator>();
        character.AddComponent<CheckBooster>();
        var characterObjects = playerObject.AddComponent<CharacterObjects>();
        // The jetpack object starts inactive; the shadow starts active.
        characterObjects.PlayerJetPack = Obj("PlayerJetPack", playerObject, false);
        characterObjects.PlayerShadow = Obj("PlayerShadow", playerObject);
        // Destroyer is a child of PlayerParent, so its 6 by 6 trigger wall stays 6 units behind it
        // on local z however far it moves or turns.
        var destroyer = Trigger("Destroyer", playerParent, new Vector3(0, 0, -6), new Vector3(6, 6, 0.5f));
        destroyer.AddComponent<Destroyer>();

        // Tile prefabs live under an inactive holder, so only their copies run. Lengths fit SpawnCube's spacings.
        var prefabs = Obj("Prefabs", null, false);
        float[] lengths = { 1.69f, 2.89f, 4.14f, 4.17f, 4.15f, 5.69f, 5.69f };
        // Seven prefabs, one per entry of lengths. The index picks the zone script: index 3 gets
        // SpeedDecrease, index 4 gets SpeedIncrease, and every other index gets SpeedReset.
        gameManager.cubes = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            var cube = Obj("Cube" + i, prefabs);
            cube.AddComponent<AnimationCube>();
            // Each tile's Zone is centred on it, 4 by 4 across and as long as its lengths entry.
            // For example, Cube5 gets a 5.69 zone reaching 2.845 each way along z.
            var zone = Trigger("Zone", cube, Vector3.zero, new Vector3(4, 4, lengths[i]));
            if (i == 3)
                zone.AddComponent<SpeedDecrease>();
            else if (i == 4)
                zone.AddComponent<SpeedIncrease>();
            else
                zone.AddComponent<SpeedReset>();
            var checker = cube.AddComponent<ChildChecker>();
            // Every prefab carries all three pickups, each inactive, so a spawned copy shows none
            // unless one is activated.
            checker.Coin = Pickup<CoinCollector, CoinRotator>("Coin", cube);
            checker.JetPack = Pickup<FuelCollector, JetPackRotator>("JetPack", cube);
            checker.HealthPack = Pickup<HealthCollector, HealthPackRotator>("HealthPack", cube);
            gameManager.cubes[i] = cube;
        }

        // ------------------------------------------------------------------ prize wheel
        var wheel = Obj("Wheel Prefab");
        // The wheel stands at x 100, away from the track at x 0.
        wheel.transform.position = new Vector3(100, 0, 0);
        var rad = Obj("Rad", wheel);
        var spinWheel = rad.AddComponent<SpinWheel>();
        rad.AddComponent<AudioSource>().enabled = false;
        // Maps normalised time to progress: half the distance is covered by 0.2 and 85 percent by
        // 0.5, so the motion slows towards the end.
        spinWheel.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 0.5f), new Keyframe(0.5f, 0.85f), new Keyframe(1, 1));
        string[] prizes = { "NIL", "One Free Spin", "25", "50", "75", "150", "Boost x 3", "Boost x 5" };
        // Eight prize triggers sit 45 degrees apart on a radius-2 circle in Rad's xy plane. i = 0
        // is at (0, 2), and i = 2, with a = pi/2, is at (-2, 0).
        for (int i = 0; i < prizes.Length; i++)
        {
            double a = i * Math.PI / 4;
            Trigger(prizes[i], rad, new Vector3((float)(-2 * Math.Sin(a)), (float)(2 * Math.Cos(a)), 0), new Vector3(0.76f, 0.76f, 0.76f));
        }
        // Arrow is parented to the wheel, not Rad, so turning Rad carries the prize triggers past
        // it. Unturned, it overlaps the NIL trigger at (0, 2), both boxes 0.76 wide.
        var arrow = Trigger("Arrow", wheel, new Vector3(0, 2, 0), new Vector3(0.76f, 0.76f, 0.76f));
        arrow.AddComponent<WheelPointer>();
        arrow.AddComponent<Rigidbody2D>();
        arrow.AddComponent<ArrowSet>().torue = 10f;

        var socialManager = Obj("SocialManager").AddComponent<SocialManager>();
        Obj("AdsViewer").AddComponent<AdsViewer>();

        // ------------------------------------------------------------------ canvas
        var canvasObject = Obj("Canvas");
        var canvas = canvasObject.AddComponent<CanvasManager>();
        // Each clip is named after the field it fills.
        canvas.ButtonClick = Clip("ButtonClick");
        canvas.TapToStartAudio = Clip("TapToStart");
        canvas.ScreenSlide = Clip("ScreenSlide");
        canvas.UpgradeBuy = Clip("UpgradeBuy");
        canvas.MaxUpgrade = Clip("MaxUpgrade");
        canvas.LuckySpinPress = Clip("LuckySpinPress");
        canvas.FBShareAudio = Clip("FBShare");
        canvas.RespawnAndResumeButtonAudio = Clip("RespawnAndResume");
        canvas.CharBGChange = Clip("CharBGChange");
        // The canvas gets the same Character object and Animator built for the player above, not
        // new ones.
        canvas.Character = character;
        canvas.animator = characterAnimator;
        // ShareCreditsEarned 20 matches the "+20 CREDITS" label on ButtonShare.
        canvas.ShareCreditsEarned = 20;
        // A blank 61 by 61 texture, fully covered by the sprite, with the pivot at its lower-left
        // corner.
        canvas.NoImageSprite = Sprite.Create(new Texture2D(61, 61), new Rect(0, 0, 61, 61), new Vector2(0, 0));
        canvas.tips = new[]
        {
            "TIP: TAP LEFT OR RIGHT TO TURN ONTO THE NEXT TILE",
            "TIP: COINS ADD CREDITS",
            "TIP: A JETPACK FLIES YOU OVER THE TRACK",
            "TIP: A HEALTH PACK GIVES YOU ONE MORE LIFE",
        };
        // The ad and purchase handlers live under Canvas. creditsEarned 15 is separate from the 20
        // given for sharing.
        var ads = Obj("AdsHandler", canvasObject).AddComponent<AdsHandler>();
        ads.creditsEarned = 15;
        var iap = Obj("IAPHandler", canvasObject).AddComponent<IAPHandler>();

        var menu = Obj("Menu", canvasObject);
        // Menu is the object Program.OnScreen finds by name; its Animator's left and right bools
        // decide which panel counts as shown.
        canvas.menuCanvasGroup = menu.AddComponent<CanvasGroup>();
        menu.AddComponent<Animator>().enabled = false;
        var animatorDisabler = menu.AddComponent<AnimatorDisabler>();
        // AnimatorDisabler gets Menu and the camera here, and the store's life bar, credits bar
        // and credits store further down.
        animatorDisabler.Menu = menu;
        animatorDisabler.Camera = camera;

        // Main menu
        var startMenu = Obj(CenterPanel, menu);
        Btn("TapToStartButton", startMenu, true, canvas.TapToStart);
        Label("StartText", startMenu);
        Label("TipsText", startMenu);
        Label("BestScoreText", startMenu);
        Label("RunsText", startMenu);
        Label("GRCreditsMenuScreen", startMenu);
        Label("HeadStartCountMainMenu", startMenu);
        // The blank row's objects are not kept. The five filled life icons are made one by one so
        // each can go into its own GameManager field.
        Row("LifeBlank{0}Menu", startMenu);
        gameManager.Life1Menu = Icon("Life1Menu", startMenu);
        gameManager.Life2Menu = Icon("Life2Menu", startMenu);
        gameManager.Life3Menu = Icon("Life3Menu", startMenu);
        gameManager.Life4Menu = Icon("Life4Menu", startMenu);
        gameManager.Life5Menu = Icon("Life5Menu", startMenu);
        var fbLoginMain = Btn("FbLoginMainMenu", startMenu, true, canvas.FBLoginMainMenu);
        var earnCreditsMain = Label("EarnCreditsTextMainMenu", startMenu, "LOG IN: +50 CREDITS").gameObject;
        Btn("SettingsButton", startMenu, true, canvas.SettingsScreen);
        Btn("StoreButton", startMenu, true, canvas.Store);
        Btn("BuyCreditsButton", startMenu, true, canvas.BuyCreditsStore);
        Btn("LeaderboardButton", startMenu, true, socialManager.ShowLeaderBoard);
        GameObject daily = null;
        // daily is declared first so the lambda can capture it; by the time the button is clicked
        // it holds the button. A click runs Deilly25GR, then hides the button.
        daily = Btn("DailyRewardButton", startMenu, true, canvas.Deilly25GR, () => daily.SetActive(false));
        canvas.deilly25Grbutton = daily;

        // Settings, on the left
        var leftPanel = Obj(LeftPanel, menu);
        var settingsObject = Obj("SettingsMenu", leftPanel);
        var settings = settingsObject.AddComponent<SettingsMenuHandler>();
        var settingsBG = Obj("SettingsBG", settingsObject);
        settings.SettingsBG = settingsBG;
        // Each on/off pair starts with the On button active and the Off button inactive. Clicking
        // MusicOnBG calls MusicOff, and likewise for each pair.
        settings.MusicOnButton = Btn("MusicOnBG", settingsBG, true, settings.MusicOff);
        settings.MusicOffButton = Btn("MusicOffButton", settingsBG, false, settings.MusicOn);
        settings.SfxOnButton = Btn("SfxOnButton", settingsBG, true, settings.SfxOff);
        settings.SfxOffButton = Btn("SfxOffButton", settingsBG, false, settings.SfxOn);
        settings.TutorialOnButton = Btn("TutorialOnButton", settingsBG, true, settings.TutorialOff);
        settings.TutorialOffButton = Btn("TutorialOffButton", settingsBG, false, settings.TutorialOn);
        // The chained assignment hands the same login button to both settings and canvas. The
        // logout button and earn-credits text below are shared the same way.
        settings.FBLoginButton = canvas.FBLoginSettings = Btn("FBLoginButton", settingsBG, true, settings.LoginToFB);
        settings.FBLogoutButton = canvas.FBLogoutSettings = Btn("FBLogoutButton", settingsBG, false, settings.FBLogout);
        settings.EarnCreditsText = canvas.EarnCreditsTextSettings = Label("EarnCreditsText", settingsBG, "LOG IN: +50 CREDITS").gameObject;
        // Settings also holds the main menu's login button and text, made earlier on the start
        // menu.
        settings.FBLoginButtonMain = fbLoginMain;
        settings.EarnCreditsTextMain = earnCreditsMain;
        Btn("InviteButton", settingsBG, true, settings.FBInvite);
        Btn("CreditsButton", settingsBG, true, settings.Credits);
        Btn("RateUsButton", settingsBG, true, settings.RateUS);
        Btn("OtherGamesButton", settingsBG, true, settings.OtherGames);
        Btn("SettingsBackButton", settingsBG, true, canvas.BackFromSettings);
        // The credits page starts inactive under SettingsMenu.
        var creditsBG = Obj("CreditsBG", settingsObject, false);
        creditsBG.AddComponent<Animator>().enabled = false;
        creditsBG.AddComponent<CreditsAnimationDisabler>();
        Label("CreditsText", creditsBG, "MADE WITH UNITY");
        Btn("CreditsBackButton", creditsBG, true, settings.BackFromCredits);
        settings.CreditsBG = creditsBG;
        var inviteMenu = Obj("FBInviteMenu", leftPanel);
        settings.FBInviteMenu = inviteMenu;
        var invites = inviteMenu.AddComponent<FBLnIManager>();
        invites.FriendsList = Label("FriendsList", inviteMenu);
        // Going back hides the invite menu first, then reactivates SettingsMenu.
        Btn("InviteBackButton", inviteMenu, true, () => inviteMenu.SetActive(false), () => settingsObject.SetActive(true));

        // Store, on the right
        var rightPanel = Obj(RightPanel, menu);
        // The life bar holds both a blank and a filled row of five icons; neither row is kept.
        var lifeBar = Obj("LifeBarStore", rightPanel);
        Row("LifeBlank{0}Store", lifeBar);
        Row("Life{0}Store", lifeBar);
        var creditsBar = Obj("GRCreditsStore", rightPanel);
        Label("GRCreditsStoreScreen", creditsBar);
        animatorDisabler.LifeTabStore = lifeBar;
        animatorDisabler.GRCreditsTabStore = creditsBar;
        var upgradeMenu = Obj("UpgradeMenu", rightPanel);
        var buyMenu = Obj("BuyMenu", rightPanel);
        var shopMenu = Obj("ShopMenu", rightPanel);
        var creditsStore = Obj("CreditsBuyStore", rightPanel);
        animatorDisabler.BuyCreditsMenu = creditsStore;
        // The label is parented to the button Btn returns, so each tab's text sits inside its
        // button.
        Label("UpgradeMenuLabel", Btn("UpgradeTab", rightPanel, true, canvas.Store), "UPGRADE");
        Label("BuyMenuLabel", Btn("BuyTab", rightPanel, true, canvas.BuyMenuOpen), "BUY");
        // The Shop tab switches pages on its own: upgrade and buy pages off, then shop on.
        Label("ShopMenuLabel", Btn("ShopTab", rightPanel, true, () => upgradeMenu.SetActive(false), () => buyMenu.SetActive(false), () => shopMenu.SetActive(true)), "SHOP");
        Btn("StoreBackButton", rightPanel, true, canvas.BackFromStore);
        Label("UpgradeTitle", upgradeMenu, "JETPACK AND HEAD START UPGRADES");
        var characters = buyMenu.AddComponent<CharacterMenuButtonToggler>();
        // Buy buttons and all overlays start inactive, Use buttons active.
        characters.BuyButton = Btn("BuyCharacterButton", buyMenu, false);
        characters.UseButton = Btn("UseCharacterButton", buyMenu, true);
        characters.UseButtonOverlay = Label("CharacterInUseOverlay", buyMenu, "CHARACTER IN USE", false).gameObject;
        characters.BuyButtonOverlay = Label("CharacterNoCreditsOverlay", buyMenu, "NOT ENOUGH CREDITS", false).gameObject;
        characters.CharacterPriceText = Label("CharacterPriceText", buyMenu);
        // Prices are set for characters and worlds 2 to 4 only.
        characters.character2price = 500;
        characters.character3price = 1000;
        characters.character4price = 2000;
        var worlds = buyMenu.AddComponent<BackgroundMenuButtonToggler>();
        worlds.BuyButton = Btn("BuyWorldButton", buyMenu, false);
        worlds.UseButton = Btn("UseWorldButton", buyMenu, true);
        worlds.UseButtonOverlay = Label("WorldInUseOverlay", buyMenu, "WORLD IN USE", false).gameObject;
        worlds.BuyButtonOverlay = Label("WorldNoCreditsOverlay", buyMenu, "NOT ENOUGH CREDITS", false).gameObject;
        worlds.WorldPriceText = Label("WorldPriceText", buyMenu);
        worlds.world2price = 500;
        worlds.world3price = 1000;
        worlds.world4price = 2000;
        Icon("LifeBuy", shopMenu);
        Icon("BuySlotsImage", shopMenu);
        Label("HeadstartCountStore", shopMenu);
        Label("GrCreditsBuyText", creditsStore);
        // The four arrays run in parallel. Index i holds BuyPack(i+1)'s name and price labels and
        // the prefs keys ProductName(i+1) and ProductPrice(i+1), and buy[i] is that pack's click.
        iap.ProductNames = new Text[4];
        iap.ProductPrices = new Text[4];
        iap.ProductNamesPrefs = new[] { "ProductName1", "ProductName2", "ProductName3", "ProductName4" };
        iap.ProductPricePrefs = new[] { "ProductPrice1", "ProductPrice2", "ProductPrice3", "ProductPrice4" };
        UnityAction[] buy = { iap.BuyConsumable1, iap.BuyConsumable2, iap.BuyConsumable3, iap.BuyConsumable4 };
        for (int i = 0; i < 4; i++)
        {
            var pack = Btn("BuyPack" + (i + 1), creditsStore, true, buy[i]);
            iap.ProductNames[i] = Label("ProductName" + (i + 1), pack);
            iap.ProductPrices[i] = Label("ProductPrice" + (i + 1), pack);
        }
        iap.LoadingPanel = Label("LoadingPanel", creditsStore, "LOADING...").gameObject;

        // Game screen
        var gameScreen = Obj("GameScreen", menu);
        Label("ScoreGameScreen", gameScreen);
        Label("GRCreditsTextGameScreen", gameScreen);
        Row("LifeBlank{0}Game", gameScreen);
        // Row returns Life1Game first, so lives[0] to lives[4] map to Life1 to Life5.
        var lives = Row("Life{0}Game", gameScreen);
        gameManager.Life1 = lives[0];
        gameManager.Life2 = lives[1];
        gameManager.Life3 = lives[2];
        gameManager.Life4 = lives[3];
        gameManager.Life5 = lives[4];
        Btn("HeadStart_Gameplay", gameScreen, true, canvas.HeadStart).AddComponent<AudioSource>().enabled = false;
        Label("HeadstartCountGameScreen", gameScreen);
        var friend = Obj("FriendScore", gameScreen).AddComponent<SampleFriendScore>();
        // The friend's text and avatar are children of the FriendScore object itself.
        friend.friendScore = Label("FriendScoreText", friend.gameObject);
        friend.friendAvatar = Icon("FriendAvatar", friend.gameObject).GetComponent<Image>();
        canvas.friendScore = friend;

        // Continue page
        var continueMenu = Obj("ContinueMenu", menu);
        canvas.continueCanvasGroup = continueMenu.AddComponent<CanvasGroup>();
        Label("ContinueText", continueMenu);
        Label("LivesText", continueMenu);
        Btn("ButtonContinueYES", continueMenu, true, canvas.OnCLickedContinueYES);
        Btn("ButtonContinueNO", continueMenu, true, canvas.OnCLickedContinueNO);
        // LifePageAds is both kept by the canvas and wired to ShowAdLifePage.
        canvas.LifePageAds = Btn("LifePageAds", continueMenu, true, ads.ShowAdLifePage);

        // Game over
        var restartMenu = Obj("RestartMenu", menu);
        Label("LastScoreText", restartMenu);
        Label("BestScoreTextRestart", restartMenu);
        Btn("ButtonRestart", restartMenu, true, canvas.Restart);
        Btn("ButtonHome", restartMenu, true, canvas.Home);
        Label("FBShareCreditsEarnedText", Btn("ButtonShare", restartMenu, true, canvas.FBShare), "+20 CREDITS");
        Label("RestartLoginEarnCreditsText", Btn("ButtonLogin", restartMenu, true, canvas.FBLoginRestart), "LOG IN: +50 CREDITS");
        Btn("SpinTheWheelButton", restartMenu, true, canvas.OpenWheelOfFortune);
        Label("NewHighScoreText", restartMenu, "NEW BEST SCORE!").gameObject.AddComponent<AudioSource>().enabled = false;
        // Every optional game-over offer starts inactive, and all ten go into ButtonsOnGameOver.
        // The watch-video button is also ButtonOnRestart and ads.WatchVideoButton.
        var watchVideo = Btn("WatchVideoButton", restartMenu, false, ads.ShowAd);
        ads.WatchVideoButton = watchVideo;
        var follow = Btn("FollowButton", restartMenu, false, canvas.FollowTwitter);
        var rate = Btn("RateButton", restartMenu, false, canvas.RateUs);
        canvas.TwitterFollowEarnCredits = Label("TwitterFollowEarnCredits", follow, "+10 CREDITS");
        canvas.RateUsEarnCredits = Label("RateUsEarnCredits", rate, "+10 CREDITS");
        canvas.ButtonsOnGameOver = new List<GameObject>
        {
            watchVideo,
            Btn("FreeLivesButton", restartMenu, false, canvas.FreeHealth),
            follow,
            rate,
            Btn("TryAlienButton", restartMenu, false, canvas.TryAlien),
            Btn("TryYuriButton", restartMenu, false, canvas.TryYuri),
            Btn("TryKimButton", restartMenu, false, canvas.TryKim),
            Btn("TryWorld2Button", restartMenu, false, canvas.TryWorld2),
            Btn("TryWorld3Button", restartMenu, false, canvas.TryWorld3),
            Btn("TryWorld4Button", restartMenu, false, canvas.TryWorld4),
        };
        canvas.ButtonOnRestart = watchVideo;

        // Run controls and overlays, over every screen
        GameObject tapLeft = Btn("TapButton", canvasObject, true, player.TapLeft);
        GameObject tapRight = Btn("TapButton1", canvasObject, true, player.TapRight);
        var pageLR = Label("pageLR", canvasObject, "TUTORIAL: TAP LEFT OR RIGHT TO TURN ONTO THE NEXT TILE").gameObject;
        canvas.pageLR = pageLR;
        GameObject done = null;
        // done is captured like daily. A click turns the tutorial off, shows both tap buttons,
        // hides pageLR, then hides itself.
        done = Btn("DoneButton", canvasObject, true, settings.TutorialOff, () => tapLeft.SetActive(true), () => tapRight.SetActive(true), () => pageLR.SetActive(false), () => done.SetActive(false));
        var countdown = Label("CountdownObject", canvasObject).gameObject;
        // Only Countdown3 is kept, for the pause menu's button to show it.
        var count3 = Label("Countdown3", countdown, "3").gameObject;
        Label("Countdown2", countdown, "2");
        Label("Countdown1", countdown, "1");
        var pause = Obj("PauseMenu", canvasObject);
        Label("PausedText", pause, "PAUSED");
        // CountdownBegin runs before Countdown3 is activated.
        Btn("TapToContinueButton", pause, true, canvas.CountdownBegin, () => count3.SetActive(true));
        Btn("ResumeButton", canvasObject, true, canvas.TapToRes);
        foreach (var name in new[] { "CoinAnimation", "HealthAnimation" })
        {
            // CoinAnimation and HealthAnimation each get an Animator, a CoinDisabler and an Image
            // that starts disabled.
            var counter = Obj(name, canvasObject);
            counter.AddComponent<Image>().enabled = false;
            counter.AddComponent<Animator>();
            counter.AddComponent<CoinDisabler>();
        }

        // Popups
        var popup = Obj("PopupPanel", canvasObject);
        Label("PopupTitle", popup, "CREDITS EARNED");
        var popupCredits = Label("PopupCreditsEarnedText", popup);
        // The close button hides its own popup directly; settings keeps the panel and its credits
        // text.
        Btn("PopupCloseButton", popup, true, () => popup.SetActive(false));
        settings.PopupPanel = popup;
        settings.creditsEarnedText = popupCredits;
        var freeLife = Obj("PopupPanelFreeLife", canvasObject);
        Label("FreeLifeText", freeLife, "YOUR LIVES ARE FULL");
        Btn("FreeLifeCloseButton", freeLife, true, canvas.CloseFreeLifePopup);
        canvas.PopupGr25 = Obj("PopupGr25", canvasObject);
        Label("PopupGr25Text", canvas.PopupGr25, "WELCOME BACK: +25 CREDITS");
        Btn("PopupGr25CloseButton", canvas.PopupGr25, true, canvas.FunHome25GRCloes);
        var dailyPopup = Obj("PopupDeilly25GR", canvasObject);
        Label("DailyRewardText", dailyPopup, "DAILY REWARD: +25 CREDITS");
        Btn("DailyCloseButton", dailyPopup, true, () => dailyPopup.SetActive(false));
        canvas.PopupDeilly25GR = dailyPopup;
        // The video popup is inactive from the start. Its close button calls AdViewed rather than
        // hiding it directly.
        ads.PopupPanel = Obj("VideoPopupPanel", canvasObject, false);
        Label("VideoPopupTitle", ads.PopupPanel, "CREDITS EARNED");
        ads.CreditsEarnedText = Label("VideoCreditsEarnedText", ads.PopupPanel);
        Btn("VideoPopupCloseButton", ads.PopupPanel, true, ads.AdViewed);
        ads.PopupPanelNoAds = Obj("NoAdsPopup", canvasObject, false);
        Label("NoAdsText", ads.PopupPanelNoAds, "NO VIDEO IS READY, TRY AGAIN LATER");
        Btn("NoAdsCloseButton", ads.PopupPanelNoAds, true, ads.CloseNoAdsPopup);

        // Wheel screen
        var wheelCanvas = Obj("WheelOfFortuneCanvas");
        spinWheel.PressButton = Btn("PressButton", wheelCanvas, true, spinWheel.bclick);
        // Only PressButton starts active; ExitButton starts inactive.
        spinWheel.ExitButton = Btn("ExitButton", wheelCanvas, false, canvas.BackFromWOF);
        spinWheel.CostText = Label("CostText", wheelCanvas, "SPIN FOR 25 CREDITS").gameObject;
        spinWheel.ShowText = Label("ShowText", wheelCanvas);
        // ShowText gets a disabled Animator of its own.
        spinWheel.ShowText.gameObject.AddComponent<Animator>().enabled = false;
        spinWheel.CoinAnimationObject1 = Obj("CoinAnimationObject1", wheelCanvas, false);
        spinWheel.CoinAnimationObject1.AddComponent<AudioSource>().enabled = false;
    }

    /// <summary>
    /// Makes one inactive pickup on a tile: a half-unit trigger one unit below the tile's origin,
    /// with the collector and rotator scripts, a renderer and a disabled audio source.
    /// </summary>
    static GameObject Pickup<TCollector, TRotator>(string name, GameObject tile) where TCollector : Component, new() where TRotator : Component, new()
    {
        var pickup = Trigger(name, tile, new Vector3(0, -1, 0), new Vector3(0.5f, 0.5f, 0.5f));
        // Deactivated before the components go on, so the pickup is already inactive when its
        // scripts are added.
        pickup.SetActive(false);
        pickup.AddComponent<TCollector>();
        pickup.AddComponent<TRotator>();
        pickup.AddComponent<MeshRenderer>();
        pickup.AddComponent<AudioSource>().enabled = false;
        return pickup;
    }
}
