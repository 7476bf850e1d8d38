/*
 * Drives every menu, HUD and game-over screen of the run scene, and keeps the player's progress in
 * PlayerPrefs, which is the store that every method reads back from, often once per frame. Start
 * finds the UI objects by name, seeds any missing preference keys and draws life, credit and score
 * widgets from them, and Update then polls those keys to keep the icons, labels and friend cards
 * current. A run ends through ShowMenuGameOver, which either offers a continue panel (continue
 * leads to CountdownBegin, then CountdownToStart, then TapToRes) or falls through to
 * _ShowMenuGameOver for the final screen. Facebook login, score and share callbacks grant one-time
 * credit rewards guarded by marker keys. Many buttons reload the scene after setting the "Restart"
 * key, which Start reads to begin a run at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Collections.Generic;
using System;
using GoogleMobileAds.Api;
using System.Linq;

/// <summary>
/// Almost every reference field below is null until Start fills it with GameObject.Find, so button
/// handlers and Update rely on Start having run first; a renamed scene object fails here as a null
/// reference rather than a compile error.
/// </summary>
public class CanvasManager : MonoBehaviorHelper{


    //SFX
    public AudioClip ButtonClick;
    public AudioClip TapToStartAudio;
    public AudioClip ScreenSlide;
    public AudioClip UpgradeBuy;
    public AudioClip MaxUpgrade;
    public AudioClip LuckySpinPress;
    public AudioClip FBShareAudio;
    public AudioClip RespawnAndResumeButtonAudio;
    public AudioClip CharBGChange;

    /// <summary>
    /// One source is shared by every button sound. Each handler sets its clip and then calls Play,
    /// so a new click cuts off whatever sound was still playing.
    /// </summary>
    private AudioSource MenuScreenAudioSource;

    public GameObject PlayerObject;

    /// <summary>
    /// Score of the current run. Add1Point raises it, Update compares it with friends' scores and
    /// the stored best, and CountdownBegin can overwrite it from the "Points" key when a paused run
    /// resumes.
    /// </summary>
    public int point = 0;
    /// <summary>
    /// In-memory copy of the "GRCredits" key. Methods that change credits reload the key first,
    /// change it and write it back, so the key, not this field, holds the true balance.
    /// </summary>
    public int GRCredits = 0;
    /// <summary>
    /// The life and slot counts are drawn as icons; only values from 1 to 5 switch icons on, and
    /// other values leave the icons as they were.
    /// </summary>
    public int lives;
    public int lifeSlots;
    public int headstartCount;
    public int jetPackLevel;
    public int headStartLevel;

    GameObject Camera;

    Text totalrunstext;
    Text score;
    Text grcreditstext;
    Text grcreditsMenutext;
    Text grcreditsStoretext;
    Text grCreditsBuyMenu;
    Text lastScoreGameOver;
    Text bestScoreGameOver;
    Text textStart;
    GameObject buttonRestart;
    GameObject buttonHome;
    GameObject buttonFBShare;
    GameObject buttonFbLogin;
    GameObject EarnCreditsText;
    GameObject buttonContinueYES;
    GameObject buttonContinueNO;
    GameObject scoreGameOverParent;
    public CanvasGroup menuCanvasGroup;
    public CanvasGroup continueCanvasGroup;

    Text continueText;
    Text nooflivesText;
    public GameObject Character;
    public Animator animator;

    /// <summary>
    /// Life1 to Life5 are the filled life icons on the game screen; the Menu and Store groups below
    /// repeat them on the other two screens. Icon n is shown when the count is at least n.
    /// </summary>
    GameObject Life1;
    GameObject Life2;
    GameObject Life3;
    GameObject Life4;
    GameObject Life5;

    GameObject Life1Menu;
    GameObject Life2Menu;
    GameObject Life3Menu;
    GameObject Life4Menu;
    GameObject Life5Menu;

    GameObject Life1Store;
    GameObject Life2Store;
    GameObject Life3Store;
    GameObject Life4Store;
    GameObject Life5Store;

    /// <summary>
    /// Blank slot icons drawn behind the filled icons; slot n is shown when "LifeSlots" is at least
    /// n.
    /// </summary>
    GameObject Life1Slot;
    GameObject Life2Slot;
    GameObject Life3Slot;
    GameObject Life4Slot;
    GameObject Life5Slot;

    GameObject Life1SlotMenu;
    GameObject Life2SlotMenu;
    GameObject Life3SlotMenu;
    GameObject Life4SlotMenu;
    GameObject Life5SlotMenu;

    GameObject Life1SlotStore;
    GameObject Life2SlotStore;
    GameObject Life3SlotStore;
    GameObject Life4SlotStore;
    GameObject Life5SlotStore;

    GameObject HeadStartIcon_Gameplay;

    GameObject MainMenu;
    GameObject RestartMenu;
    GameObject GameOverMenu;
    GameObject SettingsMenu;
    GameObject PauseMenu;
    GameObject GameScreenMenu;

    Button TapToStartButton;
    GameObject TapToResume;

    public float minutes;
    public float seconds;
    private DateTime currentTime;  
    private string minutesstring;
    private string secondsstring;

    public bool running;
    private System.Random rand = new System.Random();

    Text HeadStartCountText;
    Text HeadStartGameText;
    Text HeadStartStoreText;

    GameObject UpgradeMenu;
    GameObject BuyMenu;
    GameObject ShopMenu;
    Text UpgradeMenuLabel;
    Text BuyMenuLabel;
    Text ShopMenuLabel;
    GameObject BuyLifeObject;
    Text CountdownText;
    GameObject Countdown;
    Text BestScoreText;

    GameObject UpgradeTabButton;
    GameObject BuyTabButton;
    GameObject ShopTabButton;

    GameObject LifeTabStore;
    GameObject GRCreditsTabStore;
    GameObject BuyCreditsMenu;

    /// <summary>
    /// Seconds left in the resume countdown. CountdownBegin resets it to 3 and CountdownToStart
    /// lowers it once per second down to 0.
    /// </summary>
    public int countdownvalue = 3;
    GameObject NewHighScoreText;

    /// <summary>
    /// One-shot latch: once the new-high-score banner has been shown, Update never checks the score
    /// again until the scene reloads and the field starts at true.
    /// </summary>
    bool highScoreCheck = true;
    long highScore;

    public bool HeadStartCheck;

    GameObject BuyLifeSlotsButton;

    GameObject WheelOfFortuneButton;

    GameObject WheelOfFortune;
    GameObject WheelOfFortuneCanvas;

    GameObject GameManager;
    GameObject CubeStart;

    SpinWheel spinwheel;

    GameObject TapButton;
    GameObject TapButton1;
    GameObject TutorialDoneButton;

    private InterstitialAd interstitial;

    GameObject PopupObject;
    Text CreditsEarnedText;
    public int ShareCreditsEarned;

    GameObject FBShareEarnedText;
    private bool newPlayer = true;

    GameObject CountDown3;
    GameObject CountDown2;
    GameObject CountDown1;

    private int playCount;
    private int CountChecker;

    public SampleFriendScore friendScore;
    /// <summary>
    /// One-shot latch so the friends' score list is requested only on the first Update frame that
    /// finds the player logged in.
    /// </summary>
    bool ShowFriendScore = true;
    /// <summary>
    /// Raised when a friend card should be drawn. Update draws it once and lowers it, so the card
    /// is not reassigned every frame.
    /// </summary>
    public bool FriendDisplay = false;

    bool FriendChecked = false;

    Dictionary<string, object> scoreList;

    /// <summary>
    /// Number of friends still ahead of the player. The next friend to beat is at index
    /// friendCounter - 1, so the list is used from its last entry towards its first.
    /// </summary>
    int friendCounter;


    /// <summary>
    /// Parallel lists: entry i of both belongs to the same friend, which is why GetFriends always
    /// adds to both together.
    /// </summary>
    public List<string> friendScores = new List<string>();
    public List<Sprite> friendImages = new List<Sprite>();

    public Sprite NoImageSprite;


    GameObject PopupPanel;
    Text creditsEarnedText;

    /// <summary>
    /// A random tip is shown in Start, so the array needs at least one entry.
    /// </summary>
    public string[] tips;

    public Text TipsText;
    GameObject FBLoginButtonMainMenu;
    GameObject EarnCreditsTextMainMenu;

    public GameObject FBLoginSettings;
    public GameObject FBLogoutSettings;
    public GameObject EarnCreditsTextSettings;

    /// <summary>
    /// Indices 0 and 1 are the buttons GetRandomButton may choose at a checkpoint; indices 2 and up
    /// form the regular pool, so the list needs more than two entries.
    /// </summary>
    public List<GameObject> ButtonsOnGameOver;

    /// <summary>
    /// The button picked for the current game-over screen; the reward and try handlers hide it once
    /// it has been used.
    /// </summary>
    public GameObject ButtonOnRestart;

    public Text RateUsEarnCredits;
    public Text TwitterFollowEarnCredits;

    /// <summary>
    /// PlayCount value at which the next checkpoint button is offered; GetRandomButton moves it
    /// three runs further each time it is reached.
    /// </summary>
    private int watchvideoCheck;

    private int freehealthCheck;

    GameObject PopupPanelFreeLife;

    public GameObject LifePageAds;
    public GameObject PopupGr25;
    public GameObject deilly25Grbutton;
    public GameObject PopupDeilly25GR;

    public bool gameStarted;

    public GameObject pageLR;

    private void Awake()
    {
        // Resetting the latches here puts every scene load, including the reloads done by Restart
        // and Home, back to the same starting state.
        ShowFriendScore = true;
        FriendDisplay = false;
        HeadStartCheck = false;
        FriendChecked = false;
       
        // "HeadStart" is written as -1 on every load, before Start or any button can run.
        PlayerPrefs.SetInt("HeadStart", -1);
    }

    private int GetRandomButton()
    {
        // Both values are read from preferences, so the check uses the PlayCount that
        // _ShowMenuGameOver has just increased.
        playCount = PlayerPrefs.GetInt("PlayCount");
        watchvideoCheck = PlayerPrefs.GetInt("ButtonCheck");

        Debug.Log("PlayCount: " + playCount + " Checker: " + watchvideoCheck);

        // Checkpoint run: the check moves three runs ahead. Example: PlayCount 3 and ButtonCheck 3
        // match, ButtonCheck becomes 6, and with 2 lives in 3 slots the result is 0 or 1 (Next
        // excludes its upper bound); with full lives it is always 0.
        if (playCount == watchvideoCheck)
        {
            watchvideoCheck += 3;
            PlayerPrefs.SetInt("ButtonCheck", watchvideoCheck);

            int Lives = PlayerPrefs.GetInt("Lives");
            int Slots = PlayerPrefs.GetInt("LifeSlots");

            if (Lives < Slots)
            {
                return rand.Next(0, 2);
            }
            else
            {
                return 0;
            }

            
        }
        else
        {
            // Any other run picks from index 2 up to the last index of ButtonsOnGameOver.
            return rand.Next(2, ButtonsOnGameOver.Count);
            
        }

    }

    private int GetCountChecker()
    {
        // Returns 3, 4 or 5, since the upper bound of Next is exclusive.
        return rand.Next(3, 6);
    }

    private int GetTip()
    {
        return rand.Next(0, tips.Length);
    }

    IEnumerator CheckWebsite()
    {
        // Waiting one frame lets the rest of the scene finish starting before the ad request is
        // made.
        yield return null;

        // Only the presence of "AdsDisable" matters here; its stored value is never read.
        if (PlayerPrefs.HasKey("AdsDisable"))
        {
        }
        else
        {
            // Home reads "AdsEnable" to decide whether to show the interstitial loaded by this
            // request.
            PlayerPrefs.SetInt("AdsEnable", 1);
            this.RequestInterstitial();
        }
    }

    
    // Use this for initialization
    void Start()
    {

        // Clearing both lists together keeps them the same length, so GetFriends can keep index i
        // of each pointing at the same friend.
        if (friendScores != null)
        {
            friendScores.Clear();
        }

        if (friendImages != null)
        {
            friendImages.Clear();
        }
        
        // GameObject.Find returns only active objects, so every lookup below must run while its
        // object is still active; that is why all lookups come before the block of
        // SetActive(false) calls further down.
        PlayerObject = GameObject.Find("Player");

        totalrunstext = GameObject.Find("RunsText").GetComponent<Text>();

        PopupPanelFreeLife = GameObject.Find("PopupPanelFreeLife");
        MenuScreenAudioSource = GameObject.Find("MenuScreensAudioSource").GetComponent<AudioSource>();
        Camera = GameObject.Find("Main Camera");

        

        EarnCreditsTextMainMenu = GameObject.Find("EarnCreditsTextMainMenu");
        FBLoginButtonMainMenu = GameObject.Find("FbLoginMainMenu");
        SettingsMenu = GameObject.Find("SettingsMenu");


        textStart = GameObject.Find("StartText").GetComponent<Text>();
        TipsText = GameObject.Find("TipsText").GetComponent<Text>();

        MainMenu = GameObject.Find("StartMenu");
        UpgradeMenu = GameObject.Find("UpgradeMenu");

        BuyLifeObject = GameObject.Find("LifeBuy");
        BestScoreText = GameObject.Find("BestScoreText").GetComponent<Text>();

        LifeTabStore = GameObject.Find("LifeBarStore");
        GRCreditsTabStore = GameObject.Find("GRCreditsStore");

        BuyLifeSlotsButton = GameObject.Find("BuySlotsImage");
        this.GameManager = GameObject.Find("GameManager");
        CubeStart = GameObject.Find("CubeStart");
        TapToStartButton = GameObject.Find("TapToStartButton").GetComponent<Button>();

        grcreditsMenutext = GameObject.Find("GRCreditsMenuScreen").GetComponent<Text>();

        HeadStartCountText = GameObject.Find("HeadStartCountMainMenu").GetComponent<Text>();

        grcreditsStoretext = GameObject.Find("GRCreditsStoreScreen").GetComponent<Text>();

        GameScreenMenu = GameObject.Find("GameScreen");
        score = GameObject.Find("ScoreGameScreen").GetComponent<Text>();
        grcreditstext = GameObject.Find("GRCreditsTextGameScreen").GetComponent<Text>();

        NewHighScoreText = GameObject.Find("NewHighScoreText");

        Life1Slot = GameObject.Find("LifeBlank1Game");
        Life2Slot = GameObject.Find("LifeBlank2Game");
        Life3Slot = GameObject.Find("LifeBlank3Game");
        Life4Slot = GameObject.Find("LifeBlank4Game");
        Life5Slot = GameObject.Find("LifeBlank5Game");

        Life1 = GameObject.Find("Life1Game");
        Life2 = GameObject.Find("Life2Game");
        Life3 = GameObject.Find("Life3Game");
        Life4 = GameObject.Find("Life4Game");
        Life5 = GameObject.Find("Life5Game");

        HeadStartIcon_Gameplay = GameObject.Find("HeadStart_Gameplay");

        HeadStartGameText = GameObject.Find("HeadstartCountGameScreen").GetComponent<Text>();

        // Hidden right after the lookup; TapToStart, TapToRes and OnApplicationFocus switch it on
        // and off later.
        HeadStartIcon_Gameplay.gameObject.SetActive(false);


        // RestartMenu and GameOverMenu are looked up by the same name and so refer to the same
        // scene object.
        RestartMenu = GameObject.Find("RestartMenu");
        GameOverMenu = GameObject.Find("RestartMenu");

        lastScoreGameOver = GameObject.Find("LastScoreText").GetComponent<Text>();
        bestScoreGameOver = GameObject.Find("BestScoreTextRestart").GetComponent<Text>();

        buttonRestart = GameObject.Find("ButtonRestart");
        buttonFBShare = GameObject.Find("ButtonShare");
        buttonFbLogin = GameObject.Find("ButtonLogin");
        buttonHome = GameObject.Find("ButtonHome");
        EarnCreditsText = GameObject.Find("RestartLoginEarnCreditsText");

        scoreGameOverParent = GameObject.Find("LastScoreText");

        FBShareEarnedText = GameObject.Find("FBShareCreditsEarnedText");

        WheelOfFortuneButton = GameObject.Find("SpinTheWheelButton");



        // Hidden only after its lookup above; later lookups that use other names are not affected.
        buttonFbLogin.gameObject.SetActive(false);
        RestartMenu.gameObject.SetActive(false);

        Life1SlotMenu = GameObject.Find("LifeBlank1Menu");
        Life2SlotMenu = GameObject.Find("LifeBlank2Menu");
        Life3SlotMenu = GameObject.Find("LifeBlank3Menu");
        Life4SlotMenu = GameObject.Find("LifeBlank4Menu");
        Life5SlotMenu = GameObject.Find("LifeBlank5Menu");

        Life1Menu = GameObject.Find("Life1Menu");
        Life2Menu = GameObject.Find("Life2Menu");
        Life3Menu = GameObject.Find("Life3Menu");
        Life4Menu = GameObject.Find("Life4Menu");
        Life5Menu = GameObject.Find("Life5Menu");

        Life1SlotStore = GameObject.Find("LifeBlank1Store");
        Life2SlotStore = GameObject.Find("LifeBlank2Store");
        Life3SlotStore = GameObject.Find("LifeBlank3Store");
        Life4SlotStore = GameObject.Find("LifeBlank4Store");
        Life5SlotStore = GameObject.Find("LifeBlank5Store");

        Life1Store = GameObject.Find("Life1Store");
        Life2Store = GameObject.Find("Life2Store");
        Life3Store = GameObject.Find("Life3Store");
        Life4Store = GameObject.Find("Life4Store");
        Life5Store = GameObject.Find("Life5Store");

        PauseMenu = GameObject.Find("PauseMenu");

        // PopupPanel and PopupObject are the same object, and creditsEarnedText and
        // CreditsEarnedText are the same Text component, so a value written through either name
        // shows in the one popup.
        PopupPanel = GameObject.Find("PopupPanel");
        PopupObject = GameObject.Find("PopupPanel");
        creditsEarnedText = GameObject.Find("PopupCreditsEarnedText").GetComponent<Text>();
        CreditsEarnedText = GameObject.Find("PopupCreditsEarnedText").GetComponent<Text>();

        UpgradeTabButton = GameObject.Find("UpgradeTab");
        UpgradeMenuLabel = GameObject.Find("UpgradeMenuLabel").GetComponent<Text>();
        ShopTabButton = GameObject.Find("ShopTab");
        ShopMenuLabel = GameObject.Find("ShopMenuLabel").GetComponent<Text>();
        BuyTabButton = GameObject.Find("BuyTab");
        BuyMenuLabel = GameObject.Find("BuyMenuLabel").GetComponent<Text>();

        TapButton = GameObject.Find("TapButton");
        TapButton1 = GameObject.Find("TapButton1");
        TutorialDoneButton = GameObject.Find("DoneButton");

        Countdown = GameObject.Find("CountdownObject");
        // Countdown and CountdownText refer to the same object; the digits themselves are the
        // CountDown3, CountDown2 and CountDown1 images.
        CountdownText = GameObject.Find("CountdownObject").GetComponent<Text>();

        CountDown3 = GameObject.Find("Countdown3");
        CountDown2 = GameObject.Find("Countdown2");
        CountDown1 = GameObject.Find("Countdown1");

        TapToResume = GameObject.Find("ResumeButton");

        buttonContinueYES = GameObject.Find("ButtonContinueYES");
        buttonContinueNO = GameObject.Find("ButtonContinueNO");
        continueText = GameObject.Find("ContinueText").GetComponent<Text>();
        nooflivesText = GameObject.Find("LivesText").GetComponent<Text>();

        BuyMenu = GameObject.Find("BuyMenu");
        HeadStartStoreText = GameObject.Find("HeadstartCountStore").GetComponent<Text>();
        ShopMenu = GameObject.Find("ShopMenu");
        BuyCreditsMenu = GameObject.Find("CreditsBuyStore");
        grCreditsBuyMenu = GameObject.Find("GrCreditsBuyText").GetComponent<Text>();

        WheelOfFortune = GameObject.Find("Wheel Prefab");

        spinwheel = GameObject.Find("Rad").GetComponent<SpinWheel>();
        WheelOfFortuneCanvas = GameObject.Find("WheelOfFortuneCanvas");

        LifePageAds.gameObject.SetActive(true);

        PopupGr25.gameObject.SetActive(false);
        // dayCheck decides whether the daily 25-credit button is shown, so the button must be
        // assigned in the inspector before Start runs.
        dayCheck();

        PopupDeilly25GR.gameObject.SetActive(false);

        pageLR.gameObject.SetActive(false);

        // Slot 1 icons are left as found on each screen, while slots 2 to 5 are hidden and
        // switched back on below from the stored slot count.
        Life2SlotMenu.gameObject.SetActive(false);
        Life3SlotMenu.gameObject.SetActive(false);
        Life4SlotMenu.gameObject.SetActive(false);
        Life5SlotMenu.gameObject.SetActive(false);

        Life1Menu.gameObject.SetActive(false);
        Life2Menu.gameObject.SetActive(false);
        Life3Menu.gameObject.SetActive(false);
        Life4Menu.gameObject.SetActive(false);
        Life5Menu.gameObject.SetActive(false);

        Life2SlotStore.gameObject.SetActive(false);
        Life3SlotStore.gameObject.SetActive(false);
        Life4SlotStore.gameObject.SetActive(false);
        Life5SlotStore.gameObject.SetActive(false);

        Life1Store.gameObject.SetActive(false);
        Life2Store.gameObject.SetActive(false);
        Life3Store.gameObject.SetActive(false);
        Life4Store.gameObject.SetActive(false);
        Life5Store.gameObject.SetActive(false);

        PauseMenu.gameObject.SetActive(false);
        PopupPanel.gameObject.SetActive(false);

        TapButton.gameObject.SetActive(false);
        TapButton1.gameObject.SetActive(false);
        TutorialDoneButton.gameObject.SetActive(false);

        CountDown2.gameObject.SetActive(false);
        CountDown1.gameObject.SetActive(false);
        Countdown.gameObject.SetActive(false);
        TapToResume.gameObject.SetActive(false);
        continueCanvasGroup.gameObject.SetActive(false);
        WheelOfFortune.gameObject.SetActive(false);

        NewHighScoreText.gameObject.SetActive(false);
        Life2Slot.gameObject.SetActive(false);
        Life3Slot.gameObject.SetActive(false);
        Life4Slot.gameObject.SetActive(false);
        Life5Slot.gameObject.SetActive(false);

        // All filled life icons are hidden first so that the lives branch below only has to switch
        // the right ones on.
        Life1.gameObject.SetActive(false);
        Life2.gameObject.SetActive(false);
        Life3.gameObject.SetActive(false);
        Life4.gameObject.SetActive(false);
        Life5.gameObject.SetActive(false);




        GameScreenMenu.gameObject.SetActive(false);

        WheelOfFortuneCanvas.gameObject.SetActive(false);
        PopupPanelFreeLife.gameObject.SetActive(false);

        // GetTip picks an index from 0 up to the tip count, so an empty tips array makes this line
        // throw.
        TipsText.text = tips[GetTip()];

        // "Restart" is set to 1 by Restart and the Try buttons before they reload the scene. Only
        // the value 1 starts a run at once, and the key is cleared so the next load shows the menu
        // again.
        int Restart = PlayerPrefs.GetInt("Restart");

        if (Restart == 1)
        {
            HeadStartGameText.text = string.Empty + PlayerPrefs.GetInt("HeadStartCount");
            TapToStart();
            PlayerPrefs.SetInt("Restart", 0);
        }

        // When logged out, the login button always shows, and the earn-credits hint shows only
        // until the first-login bonus ("FBOnce") has been paid.
        if (FB.IsLoggedIn)
        {
            FBLoginButtonMainMenu.gameObject.SetActive(false);
            EarnCreditsTextMainMenu.gameObject.SetActive(false);
        }
        else
        {
            FBLoginButtonMainMenu.gameObject.SetActive(true);

            if (PlayerPrefs.HasKey("FBOnce"))
            {
                EarnCreditsTextMainMenu.gameObject.SetActive(false);
            }
            else
            {
                EarnCreditsTextMainMenu.gameObject.SetActive(true);
            }
        }

        //MUSIC
        if (PlayerPrefs.HasKey("Music"))
        {
            // A missing key counts as music on. A stored value other than 1 leaves the source as
            // the scene set it here; only Update switches it off.
            int Music = PlayerPrefs.GetInt("Music");

            if (Music == 1)
            {
                this.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
            }
        }
        else
        {
            this.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
        }
        

        score.text = point.ToString();

        // First launch seeds PlayCount to 0 and the ad checker to a random 3, 4 or 5; later
        // launches only read the stored values.
        if (PlayerPrefs.HasKey("PlayCount") && PlayerPrefs.HasKey("CountChecker"))
        {
            playCount = PlayerPrefs.GetInt("PlayCount");
            CountChecker = PlayerPrefs.GetInt("CountChecker");
        }
        else
        {
            playCount = 0;
            CountChecker = GetCountChecker();
            PlayerPrefs.SetInt("PlayCount", playCount);
            PlayerPrefs.SetInt("CountChecker", CountChecker);
        }

        // Seeding "ButtonCheck" to 3 makes the first checkpoint button appear at the third game
        // over, when _ShowMenuGameOver has raised PlayCount to 3.
        if (PlayerPrefs.HasKey("PlayCount") && PlayerPrefs.HasKey("ButtonCheck"))
        {
        }
        else
        {
            watchvideoCheck = 3;
            PlayerPrefs.SetInt("ButtonCheck", watchvideoCheck);
        }

        StartCoroutine(CheckWebsite());

        // The field is zeroed after loading; the methods that need the run count read "PlayCount"
        // from preferences again.
        playCount = 0;



        currentTime = System.DateTime.Now;

        //BESTSCORE

        if (PlayerPrefs.HasKey("BESTSCORE"))
        {
            BestScoreText.text = "BESTSCORE: " + PlayerPrefs.GetInt("BESTSCORE");
        }
        else
        {
            BestScoreText.text = string.Empty;
        }

        //TOTALRUNS

        if (PlayerPrefs.HasKey("PlayCount"))
        {
            totalrunstext.text = "TOTAL RUNS: " + PlayerPrefs.GetInt("PlayCount");

            if(PlayerPrefs.GetInt("PlayCount") == 0)
            {
                totalrunstext.text = string.Empty;
            }

        }
        else
        {
            totalrunstext.text = string.Empty;
        }

        //JETPACK

        if (PlayerPrefs.HasKey("JetPackLevel"))
        {
            jetPackLevel = PlayerPrefs.GetInt("JetPackLevel");
        }
        else
        {
            jetPackLevel = 1;
            PlayerPrefs.SetInt("JetPackLevel", jetPackLevel);
        }

        //HEADSTART

        if (PlayerPrefs.HasKey("HeadStartLevel"))
        {
            headStartLevel = PlayerPrefs.GetInt("HeadStartLevel");
        }
        else
        {
            headStartLevel = 1;
            PlayerPrefs.SetInt("HeadStartLevel", jetPackLevel);
        }

        
        //LIVE

        if (PlayerPrefs.HasKey("Lives"))
        {
            lives = PlayerPrefs.GetInt("Lives");
        }
        else
        {
            lives = 1;
            PlayerPrefs.SetInt("Lives", lives);
        }

        //LIVESLOT

        if (PlayerPrefs.HasKey("LifeSlots"))
        {
            lifeSlots = PlayerPrefs.GetInt("LifeSlots");
            if(lifeSlots == 5)
            {
                BuyLifeSlotsButton.gameObject.SetActive(false);
            }
            else
            {
                BuyLifeSlotsButton.gameObject.SetActive(true);
            }
        }
        else
        {
            lifeSlots = 1;
            PlayerPrefs.SetInt("LifeSlots", lifeSlots);
        }
        //HEADSTARTCOUNT

        if (PlayerPrefs.HasKey("HeadStartCount"))
        {
            headstartCount = PlayerPrefs.GetInt("HeadStartCount");
            HeadStartCountText.text = string.Empty + headstartCount;
        }
        else
        {
            headstartCount = 5;
            HeadStartCountText.text = string.Empty + headstartCount;
            PlayerPrefs.SetInt("HeadStartCount", headstartCount);
        }



        // The buy-life offer is hidden while lives fill every slot, for example 3 lives in 3
        // slots.
        if (PlayerPrefs.GetInt("Lives") == PlayerPrefs.GetInt("LifeSlots"))
        {
            BuyLifeObject.gameObject.SetActive(false);
        }
        else
        {
            BuyLifeObject.gameObject.SetActive(true);
        }

        // Each branch switches on the first lifeSlots blank icons on all three screens; for
        // example 3 turns on slots 1 to 3 of the game, menu and store groups.
        if (lifeSlots == 1)
        {
            Life1Slot.gameObject.SetActive(true);
            Life1SlotMenu.gameObject.SetActive(true);
            Life1SlotStore.gameObject.SetActive(true);

        }
        else if (lifeSlots == 2)
        {
            Life1Slot.gameObject.SetActive(true);
            Life1SlotMenu.gameObject.SetActive(true);
            Life2Slot.gameObject.SetActive(true);
            Life2SlotMenu.gameObject.SetActive(true);

            Life1SlotStore.gameObject.SetActive(true);
            Life2SlotStore.gameObject.SetActive(true);
        }
        else if (lifeSlots == 3)
        {
            Life1Slot.gameObject.SetActive(true);
            Life1SlotMenu.gameObject.SetActive(true);
            Life2Slot.gameObject.SetActive(true);
            Life2SlotMenu.gameObject.SetActive(true);
            Life3Slot.gameObject.SetActive(true);
            Life3SlotMenu.gameObject.SetActive(true);

            Life1SlotStore.gameObject.SetActive(true);
            Life2SlotStore.gameObject.SetActive(true);
            Life3SlotStore.gameObject.SetActive(true);
        }
        else if (lifeSlots == 4)
        {
            Life1Slot.gameObject.SetActive(true);
            Life1SlotMenu.gameObject.SetActive(true);
            Life2Slot.gameObject.SetActive(true);
            Life2SlotMenu.gameObject.SetActive(true);
            Life3Slot.gameObject.SetActive(true);
            Life3SlotMenu.gameObject.SetActive(true);
            Life4Slot.gameObject.SetActive(true);
            Life4SlotMenu.gameObject.SetActive(true);

            Life1SlotStore.gameObject.SetActive(true);
            Life2SlotStore.gameObject.SetActive(true);
            Life3SlotStore.gameObject.SetActive(true);
            Life4SlotStore.gameObject.SetActive(true);
        }
        else if (lifeSlots == 5)
        {
            Life1Slot.gameObject.SetActive(true);
            Life1SlotMenu.gameObject.SetActive(true);
            Life2Slot.gameObject.SetActive(true);
            Life2SlotMenu.gameObject.SetActive(true);
            Life3Slot.gameObject.SetActive(true);
            Life3SlotMenu.gameObject.SetActive(true);
            Life4Slot.gameObject.SetActive(true);
            Life4SlotMenu.gameObject.SetActive(true);
            Life5Slot.gameObject.SetActive(true);
            Life5SlotMenu.gameObject.SetActive(true);

            Life1SlotStore.gameObject.SetActive(true);
            Life2SlotStore.gameObject.SetActive(true);
            Life3SlotStore.gameObject.SetActive(true);
            Life4SlotStore.gameObject.SetActive(true);
            Life5SlotStore.gameObject.SetActive(true);
        }


        // Same pattern for filled icons; 0 lives leaves all of them hidden from the block above.
        if (lives == 1)
        {
            Life1.gameObject.SetActive(true);
            Life1Menu.gameObject.SetActive(true);
            Life1Store.gameObject.SetActive(true);
        }
        else if (lives == 2)
        {
            Life1.gameObject.SetActive(true);
            Life2.gameObject.SetActive(true);
            Life1Menu.gameObject.SetActive(true);
            Life2Menu.gameObject.SetActive(true);

            Life1Store.gameObject.SetActive(true);
            Life2Store.gameObject.SetActive(true);
        }
        else if (lives == 3)
        {
            Life1.gameObject.SetActive(true);
            Life2.gameObject.SetActive(true);
            Life3.gameObject.SetActive(true);
            Life1Menu.gameObject.SetActive(true);
            Life2Menu.gameObject.SetActive(true);
            Life3Menu.gameObject.SetActive(true);

            Life1Store.gameObject.SetActive(true);
            Life2Store.gameObject.SetActive(true);
            Life3Store.gameObject.SetActive(true);
        }
        else if (lives == 4)
        {
            Life1.gameObject.SetActive(true);
            Life2.gameObject.SetActive(true);
            Life3.gameObject.SetActive(true);
            Life4.gameObject.SetActive(true);
            Life1Menu.gameObject.SetActive(true);
            Life2Menu.gameObject.SetActive(true);
            Life3Menu.gameObject.SetActive(true);
            Life4Menu.gameObject.SetActive(true);

            Life1Store.gameObject.SetActive(true);
            Life2Store.gameObject.SetActive(true);
            Life3Store.gameObject.SetActive(true);
            Life4Store.gameObject.SetActive(true);
        }
        else if (lives == 5)
        {
            Life1.gameObject.SetActive(true);
            Life2.gameObject.SetActive(true);
            Life3.gameObject.SetActive(true);
            Life4.gameObject.SetActive(true);
            Life5.gameObject.SetActive(true);
            Life1Menu.gameObject.SetActive(true);
            Life2Menu.gameObject.SetActive(true);
            Life3Menu.gameObject.SetActive(true);
            Life4Menu.gameObject.SetActive(true);
            Life5Menu.gameObject.SetActive(true);

            Life1Store.gameObject.SetActive(true);
            Life2Store.gameObject.SetActive(true);
            Life3Store.gameObject.SetActive(true);
            Life4Store.gameObject.SetActive(true);
            Life5Store.gameObject.SetActive(true);
        }

        // All four credit labels show the stored value, which a first launch seeds to 0.
        if (PlayerPrefs.HasKey("GRCredits"))
        {
            GRCredits = PlayerPrefs.GetInt("GRCredits");
            grcreditstext.text = PlayerPrefs.GetInt("GRCredits").ToString();
            grcreditsMenutext.text = PlayerPrefs.GetInt("GRCredits").ToString();
            grcreditsStoretext.text = PlayerPrefs.GetInt("GRCredits").ToString();
            grCreditsBuyMenu.text = PlayerPrefs.GetInt("GRCredits").ToString();
        }
        else
        {
            GRCredits = 0;
            PlayerPrefs.SetInt("GRCredits", GRCredits);
            grcreditstext.text = PlayerPrefs.GetInt("GRCredits").ToString();
            grcreditsMenutext.text = PlayerPrefs.GetInt("GRCredits").ToString();
            grcreditsStoretext.text = PlayerPrefs.GetInt("GRCredits").ToString();
            grCreditsBuyMenu.text = PlayerPrefs.GetInt("GRCredits").ToString();
        }

        // The game-over widgets start hidden; _ShowMenuGameOver shows them at the end of a run.
        textStart.gameObject.SetActive(true);
        lastScoreGameOver.gameObject.SetActive(false);
        bestScoreGameOver.gameObject.SetActive(false);
        buttonHome.gameObject.SetActive(false);
        buttonRestart.gameObject.SetActive(false);
        buttonFBShare.gameObject.SetActive(false);
        scoreGameOverParent.SetActive(false);
        continueCanvasGroup.gameObject.SetActive(false);

    
        RestartMenu.gameObject.SetActive(false);

       

        // Both platforms get the same label text.
        if (Application.isMobilePlatform)
        {
           
            textStart.text = "Tap to play";
        }
        else
        {
           
            textStart.text = "Tap to play";
        }

        // The friend card stays hidden until Update has a friend score to show.
        friendScore.gameObject.SetActive(false);
    }

    public void FBLoginMainMenu()
    {
        // A missing "Sfx" key counts as sound on; 1 plays the click and any other value stays
        // silent. Every handler below repeats this check.
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        // Login is a two-step chain: the publish-permission login here, then a read-permission
        // login started from the callback.
        List<string> perms = new List<string>() { "publish_actions"};

        FB.LogInWithPublishPermissions(perms, MainMenuLoginCallback);
    }

    private void MainMenuLoginCallback(IResult result)
    {
        var root = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        // Only a login that succeeded holds a "user_id" entry. A cancelled or failed login keeps the
        // stored id and goes on to the read-permission login below.
        if (root.ContainsKey("user_id"))
        {
            var userId = root["user_id"].ToString();

            Debug.Log(userId);

            PlayerPrefs.SetString("FbId", userId);
        }

        // A logged-in player has both login buttons swapped for logout. Only the first successful
        // login, marked by "FBOnce", pays a one-time bonus of 50 credits and opens the popup.
        if (FB.IsLoggedIn)
        {
            if (PlayerPrefs.HasKey("FBOnce"))
            {
               

                FBLoginButtonMainMenu.gameObject.SetActive(false);
                EarnCreditsTextMainMenu.gameObject.SetActive(false);
                FBLoginSettings.gameObject.SetActive(false);
                FBLogoutSettings.gameObject.SetActive(true);
                EarnCreditsTextSettings.gameObject.SetActive(false);
            }
            else
            {
                FBLoginButtonMainMenu.gameObject.SetActive(false);
                EarnCreditsTextMainMenu.gameObject.SetActive(false);
                FBLoginSettings.gameObject.SetActive(false);
                FBLogoutSettings.gameObject.SetActive(true);
                EarnCreditsTextSettings.gameObject.SetActive(false);

                PopupPanel.gameObject.SetActive(true);
                PlayerPrefs.SetInt("FBOnce", 1);

                // The balance is reloaded from preferences so the bonus adds to the stored value;
                // for example 120 stored becomes 170.
                int grcredits = PlayerPrefs.GetInt("GRCredits");

                grcredits += 50;

                creditsEarnedText.text = string.Empty + 50;

                PlayerPrefs.SetInt("GRCredits", grcredits);
               
            }

            // The read-permission login runs on both branches, whether or not the publish login
            // succeeded.
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, LoginCallback2);

        }
        else
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, LoginCallback2);
        }
    }

    private void LoginCallback2(IResult result)
    {
        // Only a result holding "user_id" replaces the stored "FbId"; any other result leaves the
        // earlier id in place.
        var root = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        if (root.ContainsKey("user_id"))
        {
            var userId = root["user_id"].ToString();

            Debug.Log(userId);

            PlayerPrefs.SetString("FbId", userId);
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Runs when focus comes back to the app; a run still in progress is then paused rather
        // than resumed straight away.
        if (focusStatus && running)
        {
            if (!player.isGameOver)
            {
                HeadStartIcon_Gameplay.gameObject.SetActive(false);

                // The collider is turned off so nothing hits the character while paused; TapToRes
                // turns it back on.
                Character.GetComponent<BoxCollider>().enabled = false;
                TapButton.gameObject.SetActive(false);
                TapButton1.gameObject.SetActive(false);
                PauseMenu.gameObject.SetActive(true);
               
                gameManager.gameStarted = false;
                player.isGameOver = true;
                player.isStarted = false;
                // The score and the "GamePaused" flag are stored so CountdownBegin can bring this
                // score back when the player resumes.
                PlayerPrefs.SetInt("Points", point);
                PlayerPrefs.SetInt("GamePaused", 1);
                animator.SetBool("start", true); 
                animator.SetBool("running", false);

            }
        }
    }

    private void GetFriends(IResult result)
    {
        Debug.Log(result.RawResult);

        // The parsed response is kept in scoreList, which PostHighScore also reads later.
        scoreList = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

        // The list entries are expected to carry "user" (with "id") and "score"; friendCounter set
        // from its length makes Update begin with the last entry.
        var friends = scoreList["data"] as List<object>;

       friendCounter = friends.Count;

        Debug.Log("Friends: " + friendCounter);
        if (friendCounter > 0)
        {
            foreach (var player in friends)
            {
                var entry = (Dictionary<string, object>)player;
                var user = (Dictionary<string, object>)entry["user"];

                friendScores.Add(entry["score"].ToString());
                // Each friend's picture keeps the place of its score, with the placeholder until
                // its request completes.
                int index = friendImages.Count;
                friendImages.Add(NoImageSprite);

                // redirect=0 makes the API answer with JSON holding data.url instead of the image
                // itself, which GetProfilePicture reads.
                string query = "/" + user["id"] + "/picture?type=square&height=61&width=61&redirect=0";
                // index is a new local in each pass of the loop, so each lambda captures its own
                // friend's place rather than the last one.
                FB.API(query, HttpMethod.GET, picture => GetProfilePicture(picture, index));

            }
        }
    }

    private void GetProfilePicture(IGraphResult result, int index)
    {
        // A failed request leaves the placeholder in place, written again here.
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            friendImages[index] = NoImageSprite;
        }
        else
        {

            Debug.Log(result.RawResult);
            var picresult = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

            var datainfo = (Dictionary<string, object>)picresult["data"];

            Debug.Log(datainfo["url"].ToString());

            // The picture URL is downloaded by a coroutine, so the sprite arrives some frames
            // later.
            StartCoroutine(LoadTexture(datainfo["url"].ToString(), index));
        }
    }

    IEnumerator LoadTexture(string url, int index)
    {
        WWW www = new WWW(url);

        // Wait for download to complete
        yield return www;

        // The sprite rect assumes a texture of at least 61x61. Only this friend's place is set; if
        // Sprite.Create fails, this coroutine ends and the placeholder stays.
        friendImages[index] = Sprite.Create(www.texture, new Rect(0, 0, 61, 61), new Vector2(0.0f, 0.0f));

        if (www.texture == null)
        {
            friendImages[index] = NoImageSprite;
        }
    }

    void Update()
    {
        // Friend cards show only after the tutorial flag is 1; otherwise, or when logged out, the
        // card is hidden every frame.
        int tutorial = PlayerPrefs.GetInt("Tutorial");
        if (FB.IsLoggedIn)
        {
            if(tutorial == 1)
            {
                // friendScores and friendImages are read with the same index. GetFriends adds both
                // together, and each picture request, in whatever order it completes, replaces the
                // placeholder at its own friend's index. The display is shown once per FriendDisplay
                // raise and then lowered, so it is not redone every frame.
                if(FriendDisplay == true && friendCounter > 0)
                {
                    friendScore.gameObject.SetActive(true);
                    friendScore.friendScore.text = friendScores[friendCounter - 1];
                    friendScore.friendAvatar.sprite = friendImages[friendCounter - 1];

                    FriendDisplay = false;
                }
                

            }
            else
            {
                friendScore.gameObject.SetActive(false);
            }

            
           

        }
        else
        {
            friendScore.gameObject.SetActive(false);
        }

        // When the score reaches the current friend's score, the card is hidden, the next friend
        // moves up and FriendDisplay is raised for the next frame. Example: scores "50","30" with
        // friendCounter 2 show "30" first; at 30 points friendCounter becomes 1 and "50" shows; at
        // 50 it becomes 0 and cards stop. The scores must parse as integers.
        if (friendCounter-1 >= 0)
        {
            if(point >= int.Parse(friendScores[friendCounter - 1]))
            {
                friendScore.gameObject.SetActive(false);
                friendCounter--;
                FriendDisplay = true;
            }
            
        }
        

        // Requested once per scene load, on the first frame that finds the player logged in; the
        // results arrive in GetFriends.
        if (ShowFriendScore == true)
        {
            if (FB.IsLoggedIn)
            {
                FB.API("/app/scores?fields=score", HttpMethod.GET, GetFriends);
                ShowFriendScore = false;
            }
        }

        // The banner needs a stored best, so a player's first ever run never shows it; when shown,
        // its sound follows the same "Sfx" rule as the buttons.
        if (PlayerPrefs.HasKey("BESTSCORE") && highScoreCheck == true && point > PlayerPrefs.GetInt("BESTSCORE"))
        {
            NewHighScoreText.gameObject.SetActive(true);

            if (PlayerPrefs.HasKey("Sfx"))
            {
                int Sfx = PlayerPrefs.GetInt("Sfx");

                if (Sfx == 1)
                {
                    NewHighScoreText.GetComponent<AudioSource>().enabled = true;
                }
                else
                {
                }
            }
            else
            {
                NewHighScoreText.GetComponent<AudioSource>().enabled = true;
            }
            highScoreCheck = false;

        }

        //MUSIC
        if (PlayerPrefs.HasKey("Music"))
        {
            // Unlike Start, any value other than 1 switches the music off here, so a settings
            // change takes effect on the next frame.
            int Music = PlayerPrefs.GetInt("Music");

            if (Music == 1)
            {
                this.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
            }
            else
            {
                this.gameManager.gameObject.GetComponent<AudioSource>().enabled = false;
            }
        }
        else
        {
            this.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
        }

        //BESTSCORE

        if (PlayerPrefs.HasKey("BESTSCORE"))
        {
            BestScoreText.text = "BESTSCORE: " + PlayerPrefs.GetInt("BESTSCORE");
        }
        else
        {
            BestScoreText.text = string.Empty;
        }

        //LIVE COUNT
        if (PlayerPrefs.GetInt("Lives") == PlayerPrefs.GetInt("LifeSlots"))
        {
            BuyLifeObject.gameObject.SetActive(false);
        }
        else
        {
            BuyLifeObject.gameObject.SetActive(true);
        }
        //LIVE COUNT
        if (PlayerPrefs.GetInt("Lives") == PlayerPrefs.GetInt("LifeSlots"))
        {
            BuyLifeObject.gameObject.SetActive(false);
        }



        // Icons are redrawn from preferences only while no run is active and the menu is fully
        // visible (alpha exactly 1), so fades and runs are left alone.
        if (player.isStarted || menuCanvasGroup.alpha != 1)
        { }
        else
        {
            if (PlayerPrefs.HasKey("Lives"))
            {
                // 0 lives switches off only the first icon of each screen; the others keep their
                // last state. Counts from 1 to 5 set all five icons on each screen explicitly.
                if(PlayerPrefs.GetInt("Lives") == 0)
                {
                    Life1.gameObject.SetActive(false);
                    Life1Menu.gameObject.SetActive(false);
                    Life1Store.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("Lives") == 1)
                {
                    Life1.gameObject.SetActive(true);
                    Life1Menu.gameObject.SetActive(true);
                    Life1Store.gameObject.SetActive(true);
                    Life2.gameObject.SetActive(false);
                    Life2Menu.gameObject.SetActive(false);
                    Life2Store.gameObject.SetActive(false);
                    Life3.gameObject.SetActive(false);
                    Life3Menu.gameObject.SetActive(false);
                    Life3Store.gameObject.SetActive(false);
                    Life4.gameObject.SetActive(false);
                    Life4Menu.gameObject.SetActive(false);
                    Life4Store.gameObject.SetActive(false);
                    Life5.gameObject.SetActive(false);
                    Life5Menu.gameObject.SetActive(false);
                    Life5Store.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("Lives") == 2)
                {
                    Life1.gameObject.SetActive(true);
                    Life1Menu.gameObject.SetActive(true);
                    Life1Store.gameObject.SetActive(true);
                    Life2.gameObject.SetActive(true);
                    Life2Menu.gameObject.SetActive(true);
                    Life2Store.gameObject.SetActive(true);
                    Life3.gameObject.SetActive(false);
                    Life3Menu.gameObject.SetActive(false);
                    Life3Store.gameObject.SetActive(false);
                    Life4.gameObject.SetActive(false);
                    Life4Menu.gameObject.SetActive(false);
                    Life4Store.gameObject.SetActive(false);
                    Life5.gameObject.SetActive(false);
                    Life5Menu.gameObject.SetActive(false);
                    Life5Store.gameObject.SetActive(false);

                }
                else if (PlayerPrefs.GetInt("Lives") == 3)
                {
                    Life1.gameObject.SetActive(true);
                    Life1Menu.gameObject.SetActive(true);
                    Life1Store.gameObject.SetActive(true);
                    Life2.gameObject.SetActive(true);
                    Life2Menu.gameObject.SetActive(true);
                    Life2Store.gameObject.SetActive(true);
                    Life3.gameObject.SetActive(true);
                    Life3Menu.gameObject.SetActive(true);
                    Life3Store.gameObject.SetActive(true);
                    Life4.gameObject.SetActive(false);
                    Life4Menu.gameObject.SetActive(false);
                    Life4Store.gameObject.SetActive(false);
                    Life5.gameObject.SetActive(false);
                    Life5Menu.gameObject.SetActive(false);
                    Life5Store.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("Lives") == 4)
                {
                    Life1.gameObject.SetActive(true);
                    Life1Menu.gameObject.SetActive(true);
                    Life1Store.gameObject.SetActive(true);
                    Life2.gameObject.SetActive(true);
                    Life2Menu.gameObject.SetActive(true);
                    Life2Store.gameObject.SetActive(true);
                    Life3.gameObject.SetActive(true);
                    Life3Menu.gameObject.SetActive(true);
                    Life3Store.gameObject.SetActive(true);
                    Life4.gameObject.SetActive(true);
                    Life4Menu.gameObject.SetActive(true);
                    Life4Store.gameObject.SetActive(true);
                    Life5.gameObject.SetActive(false);
                    Life5Menu.gameObject.SetActive(false);
                    Life5Store.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("Lives") == 5)
                {
                    Life1.gameObject.SetActive(true);
                    Life1Menu.gameObject.SetActive(true);
                    Life1Store.gameObject.SetActive(true);
                    Life2.gameObject.SetActive(true);
                    Life2Menu.gameObject.SetActive(true);
                    Life2Store.gameObject.SetActive(true);
                    Life3.gameObject.SetActive(true);
                    Life3Menu.gameObject.SetActive(true);
                    Life3Store.gameObject.SetActive(true);
                    Life4.gameObject.SetActive(true);
                    Life4Menu.gameObject.SetActive(true);
                    Life4Store.gameObject.SetActive(true);
                    Life5.gameObject.SetActive(true);
                    Life5Menu.gameObject.SetActive(true);
                    Life5Store.gameObject.SetActive(true);

                 }
            }

            // Slot icons follow the same scheme, and reaching 5 slots also hides the buy-slots
            // button.
            if (PlayerPrefs.HasKey("LifeSlots"))
            {
                if (PlayerPrefs.GetInt("LifeSlots") == 0)
                {
                    Life1Slot.gameObject.SetActive(false);
                    Life1SlotMenu.gameObject.SetActive(false);
                    Life1SlotStore.gameObject.SetActive(false);

                }
                else if(PlayerPrefs.GetInt("LifeSlots") == 1)
                {
                    Life1Slot.gameObject.SetActive(true);
                    Life1SlotMenu.gameObject.SetActive(true);
                    Life1SlotStore.gameObject.SetActive(true);
                    Life2Slot.gameObject.SetActive(false);
                    Life2SlotMenu.gameObject.SetActive(false);
                    Life2SlotStore.gameObject.SetActive(false);
                    Life3Slot.gameObject.SetActive(false);
                    Life3SlotMenu.gameObject.SetActive(false);
                    Life3SlotStore.gameObject.SetActive(false);
                    Life4Slot.gameObject.SetActive(false);
                    Life4SlotMenu.gameObject.SetActive(false);
                    Life4SlotStore.gameObject.SetActive(false);
                    Life5Slot.gameObject.SetActive(false);
                    Life5SlotMenu.gameObject.SetActive(false);
                    Life5SlotStore.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LifeSlots") == 2)
                {
                    Life1Slot.gameObject.SetActive(true);
                    Life1SlotMenu.gameObject.SetActive(true);
                    Life1SlotStore.gameObject.SetActive(true);
                    Life2Slot.gameObject.SetActive(true);
                    Life2SlotMenu.gameObject.SetActive(true);
                    Life2SlotStore.gameObject.SetActive(true);
                    Life3Slot.gameObject.SetActive(false);
                    Life3SlotMenu.gameObject.SetActive(false);
                    Life3SlotStore.gameObject.SetActive(false);
                    Life4Slot.gameObject.SetActive(false);
                    Life4SlotMenu.gameObject.SetActive(false);
                    Life4SlotStore.gameObject.SetActive(false);
                    Life5Slot.gameObject.SetActive(false);
                    Life5SlotMenu.gameObject.SetActive(false);
                    Life5SlotStore.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LifeSlots") == 3)
                {
                    Life1Slot.gameObject.SetActive(true);
                    Life1SlotMenu.gameObject.SetActive(true);
                    Life1SlotStore.gameObject.SetActive(true);
                    Life2Slot.gameObject.SetActive(true);
                    Life2SlotMenu.gameObject.SetActive(true);
                    Life2SlotStore.gameObject.SetActive(true);
                    Life3Slot.gameObject.SetActive(true);
                    Life3SlotMenu.gameObject.SetActive(true);
                    Life3SlotStore.gameObject.SetActive(true);
                    Life4Slot.gameObject.SetActive(false);
                    Life4SlotMenu.gameObject.SetActive(false);
                    Life4SlotStore.gameObject.SetActive(false);
                    Life5Slot.gameObject.SetActive(false);
                    Life5SlotMenu.gameObject.SetActive(false);
                    Life5SlotStore.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LifeSlots") == 4)
                {
                    Life1Slot.gameObject.SetActive(true);
                    Life1SlotMenu.gameObject.SetActive(true);
                    Life1SlotStore.gameObject.SetActive(true);
                    Life2Slot.gameObject.SetActive(true);
                    Life2SlotMenu.gameObject.SetActive(true);
                    Life2SlotStore.gameObject.SetActive(true);
                    Life3Slot.gameObject.SetActive(true);
                    Life3SlotMenu.gameObject.SetActive(true);
                    Life3SlotStore.gameObject.SetActive(true);
                    Life4Slot.gameObject.SetActive(true);
                    Life4SlotMenu.gameObject.SetActive(true);
                    Life4SlotStore.gameObject.SetActive(true);
                    Life5Slot.gameObject.SetActive(false);
                    Life5SlotMenu.gameObject.SetActive(false);
                    Life5SlotStore.gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LifeSlots") == 5)
                {
                    Life1Slot.gameObject.SetActive(true);
                    Life1SlotMenu.gameObject.SetActive(true);
                    Life1SlotStore.gameObject.SetActive(true);
                    Life2Slot.gameObject.SetActive(true);
                    Life2SlotMenu.gameObject.SetActive(true);
                    Life2SlotStore.gameObject.SetActive(true);
                    Life3Slot.gameObject.SetActive(true);
                    Life3SlotMenu.gameObject.SetActive(true);
                    Life3SlotStore.gameObject.SetActive(true);
                    Life4Slot.gameObject.SetActive(true);
                    Life4SlotMenu.gameObject.SetActive(true);
                    Life4SlotStore.gameObject.SetActive(true);
                    Life5Slot.gameObject.SetActive(true);
                    Life5SlotMenu.gameObject.SetActive(true);
                    Life5SlotStore.gameObject.SetActive(true);
                    BuyLifeSlotsButton.gameObject.SetActive(false);
                }
            }

            // Credit labels are refreshed here so balances changed by the store or rewards show on
            // return to the menu.
            if (PlayerPrefs.HasKey("GRCredits"))
            {
                grcreditstext.text = PlayerPrefs.GetInt("GRCredits").ToString();
                grcreditsMenutext.text = PlayerPrefs.GetInt("GRCredits").ToString();
                grcreditsStoretext.text = PlayerPrefs.GetInt("GRCredits").ToString();
                grCreditsBuyMenu.text = PlayerPrefs.GetInt("GRCredits").ToString();
            }
            // The same headstart count feeds the menu, store and game labels.
            if (PlayerPrefs.HasKey("HeadStartCount"))
            {
                HeadStartCountText.text = string.Empty + PlayerPrefs.GetInt("HeadStartCount");
                HeadStartStoreText.text = string.Empty + PlayerPrefs.GetInt("HeadStartCount");
                HeadStartGameText.text = string.Empty + PlayerPrefs.GetInt("HeadStartCount");
            }

            

        }

    }

    IEnumerator DoFadeOut()
    {
        // Fades the menu in 0.1 steps, one per frame, so about ten frames. The loop stops at the
        // first value at or below 0, and the last line then sets exactly 0 because repeated 0.1
        // steps do not land on it exactly.
        var alpha = 1f;
        menuCanvasGroup.alpha = alpha;

        while (true)
        {
            alpha -= .1f;
            menuCanvasGroup.alpha = alpha;
            if (alpha <= 0)
                break;

            yield return null;
        }

        menuCanvasGroup.alpha = 0;
    }

    IEnumerator DoFadeIn()
    {
        // Mirror of the fade-out: rises by 0.1 per frame and ends with exactly 1, which Update's
        // alpha check needs before it redraws the icons.
        var alpha = 0f;
        menuCanvasGroup.alpha = alpha;

        while (true)
        {
            alpha += .1f;
            menuCanvasGroup.alpha = alpha;
            if (alpha >= 1)
                break;

            yield return null;
        }

        menuCanvasGroup.alpha = 1;
    }

    IEnumerator DoFadeInContinue()
    {
        // Same fade-in applied to the continue panel's group.
        var alpha = 0f;
        continueCanvasGroup.alpha = alpha;

        while (true)
        {
            alpha += .1f;
            continueCanvasGroup.alpha = alpha;
            if (alpha >= 1)
                break;

            yield return null;
        }

        continueCanvasGroup.alpha = 1;
    }

    IEnumerator DoFadeOutContinue()
    {
        // Same fade-out applied to the continue panel's group.
        var alpha = 1f;
        continueCanvasGroup.alpha = alpha;

        while (true)
        {
            alpha -= .1f;
            continueCanvasGroup.alpha = alpha;
            if (alpha <= 0)
                break;

            yield return null;
        }

        continueCanvasGroup.alpha = 0;
    }

    public void dayCheck()
    {
        // "PlayDate" holds a date at midnight, written by Deilly25GR, and is parsed with the
        // current culture. Days counts whole days, so any later calendar day qualifies: stored
        // midnight of one day and now 00:05 the next day gives 1 day and 5 minutes, Days 1, and
        // the button is shown.
        if (PlayerPrefs.HasKey("PlayDate"))
        {
            string stringDate = PlayerPrefs.GetString("PlayDate");
            Debug.Log("stringDate: " + stringDate);

            DateTime PlayDate = Convert.ToDateTime(stringDate);
            DateTime CurrDate = System.DateTime.Now;

            Debug.Log("LastDay: " + PlayDate);
            Debug.Log("CurrDay: " + CurrDate);

            TimeSpan diffDate = CurrDate - PlayDate;


            Debug.Log("Difference: " + diffDate.Days);

            if(diffDate.Days >= 1)
            {
                Debug.Log("New Reward!");
                deilly25Grbutton.gameObject.SetActive(true);
            }
            else
            {
                deilly25Grbutton.gameObject.SetActive(false);
            }
        }
        else
        {
            // A player who has never claimed the reward sees the button.
            deilly25Grbutton.gameObject.SetActive(true);
        }
    }

    public void Deilly25GR()
    {
        PopupDeilly25GR.gameObject.SetActive(true);
        // Grants 25 credits on top of the stored balance and shows the amount in the shared popup
        // text.
        creditsEarnedText.text = string.Empty + 25;
        int credits = PlayerPrefs.GetInt("GRCredits");
        credits += 25;
        PlayerPrefs.SetInt("GRCredits", credits);

        // Setting "Home25Gr" here also stops Home from paying its own first-visit bonus of 25.
        PlayerPrefs.SetInt("Home25Gr", 1);

        // Storing only the date (midnight) makes the next claim possible from the next calendar
        // day, whatever the hour of this claim.
        PlayerPrefs.SetString("PlayDate", System.DateTime.Now.Date.ToString());
    }

    public void OnCLickedContinueYES()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = RespawnAndResumeButtonAudio;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = RespawnAndResumeButtonAudio;
            MenuScreenAudioSource.Play();
        }
        // Continue path: the panel fades out, the game screen returns and the menu group fades in.
        StartCoroutine(DoFadeOutContinue());

        // isGameOver stays true through the countdown, so the player stays halted until TapToRes
        // sets it false.
        player.isGameOver = true;

        textStart.gameObject.SetActive(true);
        score.gameObject.SetActive(true);
        lastScoreGameOver.gameObject.SetActive(false);
        bestScoreGameOver.gameObject.SetActive(false);
        buttonHome.gameObject.SetActive(false);
        buttonRestart.gameObject.SetActive(false);
        buttonFBShare.gameObject.SetActive(false);
        scoreGameOverParent.SetActive(false);
        continueCanvasGroup.gameObject.SetActive(false);

        StartCoroutine(DoFadeIn());

        GameScreenMenu.gameObject.SetActive(true);

        // Spends the life before the countdown starts; the life-page variant below does not call
        // this.
        gameManager.UseOneLife();

        // The countdown starts before the player is reset, and the "3" image is shown last because
        // CountdownToStart only shows 2, 1 and then none.
        CountdownBegin();
        player.RestartPlayerFromContinue();

        //continue game
        CountDown3.gameObject.SetActive(true);
    }

    public void OnCLickedContinueNO()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        // Declining goes straight to the final game-over screen through _ShowMenuGameOver.
        StartCoroutine(DoFadeOutContinue());

        score.gameObject.SetActive(false);
        textStart.gameObject.SetActive(true);
        score.gameObject.SetActive(false);
        lastScoreGameOver.gameObject.SetActive(false);
        bestScoreGameOver.gameObject.SetActive(false);
        buttonHome.gameObject.SetActive(false);
        buttonRestart.gameObject.SetActive(false);
        buttonFBShare.gameObject.SetActive(false);
        scoreGameOverParent.SetActive(false);

        _ShowMenuGameOver();
    }

    /// <summary>
    /// Same continue steps as OnCLickedContinueYES except that no life is spent.
    /// </summary>
    public void OnContinueYESLifePage()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = RespawnAndResumeButtonAudio;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = RespawnAndResumeButtonAudio;
            MenuScreenAudioSource.Play();
        }
        StartCoroutine(DoFadeOutContinue());

        player.isGameOver = true;

        textStart.gameObject.SetActive(true);
        score.gameObject.SetActive(true);
        lastScoreGameOver.gameObject.SetActive(false);
        bestScoreGameOver.gameObject.SetActive(false);
        buttonHome.gameObject.SetActive(false);
        buttonRestart.gameObject.SetActive(false);
        buttonFBShare.gameObject.SetActive(false);
        scoreGameOverParent.SetActive(false);
        continueCanvasGroup.gameObject.SetActive(false);

        StartCoroutine(DoFadeIn());

        GameScreenMenu.gameObject.SetActive(true);

        CountdownBegin();
        player.RestartPlayerFromContinue();

        //continue game
        CountDown3.gameObject.SetActive(true);
        
    }


    public void ShowMenuGameOver()
    {
        TapButton.gameObject.SetActive(false);
        TapButton1.gameObject.SetActive(false);
        running = false;
        HeadStartIcon_Gameplay.gameObject.SetActive(false);
        lives = PlayerPrefs.GetInt("Lives");

        // A continue is offered only when the run scored more than 2 and a life is left. Example:
        // a score of 2 goes straight to the final screen; a score of 3 with 1 life shows the panel
        // with the singular "Life" text.
        if (point > 2 && lives > 0)
        {
            if (PlayerPrefs.GetInt("Lives") == 1)
            {
                continueText.text = "YOU HAVE      Life\n\n DO YOU WANT TO USE ONE TO CONTINUE?";
            }
            else
            {
                continueText.text = "YOU HAVE      Lives\n\n DO YOU WANT TO USE ONE TO CONTINUE?";
            }
            // The count is drawn by a separate Text, and the message keeps blank space for it.
            nooflivesText.text = string.Empty + PlayerPrefs.GetInt("Lives");
                TapToResume.gameObject.SetActive(false);

                textStart.gameObject.SetActive(false);
                lastScoreGameOver.gameObject.SetActive(false);
                bestScoreGameOver.gameObject.SetActive(false);
                buttonHome.gameObject.SetActive(false);
                buttonRestart.gameObject.SetActive(false);
                buttonFBShare.gameObject.SetActive(false);
                scoreGameOverParent.SetActive(false);
                GameScreenMenu.gameObject.SetActive(false);
                MainMenu.gameObject.SetActive(false);
                continueCanvasGroup.gameObject.SetActive(true);

                player.isGameOver = true;
        

            // The panel is faded in; the player's choice then calls OnCLickedContinueYES or
            // OnCLickedContinueNO.
            StartCoroutine(DoFadeInContinue());
        }
        else
        {
           

            _ShowMenuGameOver();
        }

    

    }

    void _ShowMenuGameOver()
    {
        // Each finished run raises "PlayCount" by one before the button pick, which reads this new
        // value.
        playCount = PlayerPrefs.GetInt("PlayCount");
        playCount++;
        PlayerPrefs.SetInt("PlayCount", playCount);

        int randButton = GetRandomButton();
        // GetRandomButton's result indexes ButtonsOnGameOver directly.
        ButtonOnRestart = ButtonsOnGameOver[randButton];
        ButtonOnRestart.gameObject.SetActive(true);

        // The reward hints stay visible only until their one-time rewards have been paid.
        if (PlayerPrefs.HasKey("TwitterEarned"))
        {
            TwitterFollowEarnCredits.gameObject.SetActive(false);
        }
        else
        {
            TwitterFollowEarnCredits.gameObject.SetActive(true);
        }

        if (PlayerPrefs.HasKey("RateUsEarned"))
        {
            RateUsEarnCredits.gameObject.SetActive(false);
        }
        else
        {
            RateUsEarnCredits.gameObject.SetActive(true);
        }

        // A missing best reads as 0, so any positive score becomes the new best; a new best is
        // also posted to the Graph API scores edge under the stored "FbId".
        int BestSc = PlayerPrefs.GetInt("BESTSCORE");

        if (BestSc < point)
        {
            BestSc = point;
            highScore = point;
            Dictionary<string, string> score = new Dictionary<string, string>();
            score["score"] = point.ToString();

            Debug.Log(score["score"] + string.Empty);
            FB.API("/" + PlayerPrefs.GetString("FbId") + "/scores", HttpMethod.POST, SubmitHighScoreCallBack, score);
        }

        // When logged in, the player's stored scores are fetched, and PostHighScore compares them
        // with this run.
        if (FB.IsLoggedIn)
        {
            if (PlayerPrefs.HasKey("FbId"))
            {
                string userID = PlayerPrefs.GetString("FbId");

                Debug.Log(userID);

                FB.API("/" + userID + "/scores", HttpMethod.GET, PostHighScore);
                   
            }
            
        }

        PlayerObject.GetComponent<AudioSource>().enabled = false;

        // Reports the score to the platform's Social leaderboard; HighScoreCheck ignores the
        // result.
        Social.ReportScore(point, "YOUR_LEADERBOARD_ID", HighScoreCheck);


        // The best score is written after the checks above and flushed with Save.
        PlayerPrefs.SetInt("BESTSCORE", BestSc);
        PlayerPrefs.Save();

        lastScoreGameOver.text = point.ToString();

        RestartMenu.gameObject.SetActive(true);


        bestScoreGameOver.text = BestSc.ToString();

        MainMenu.gameObject.SetActive(false);
        continueCanvasGroup.gameObject.SetActive(false);
        textStart.gameObject.SetActive(false);
        GameScreenMenu.gameObject.SetActive(false);
        FriendDisplay = false;
        score.gameObject.SetActive(false);

        lastScoreGameOver.gameObject.SetActive(true);
        bestScoreGameOver.gameObject.SetActive(true);
        buttonHome.gameObject.SetActive(true);
        buttonRestart.gameObject.SetActive(true);
        scoreGameOverParent.SetActive(true);

        GRCredits = PlayerPrefs.GetInt("GRCredits");
        // The spin button is offered only when the stored balance covers the wheel's cost, so
        // OpenWheelOfFortune starts from at least that amount.
        if (GRCredits >= spinwheel.spinCost)
        {
            WheelOfFortuneButton.gameObject.SetActive(true);
        }
        else
        {
            WheelOfFortuneButton.gameObject.SetActive(false);
        }

        // Logged in shows share; logged out shows login, with the earn-credits hint only until the
        // first-login bonus is paid.
        if (FB.IsLoggedIn)
        {
            buttonFBShare.gameObject.SetActive(true);
            buttonFbLogin.gameObject.SetActive(false);
        }
        else if(PlayerPrefs.HasKey("FBOnce"))
        {
            buttonFBShare.gameObject.SetActive(false);
            buttonFbLogin.gameObject.SetActive(true);
           EarnCreditsText.gameObject.SetActive(false);
        }
        else
        {
            buttonFBShare.gameObject.SetActive(false);
            buttonFbLogin.gameObject.SetActive(true);
            EarnCreditsText.gameObject.SetActive(true);
        }

        StartCoroutine(DoFadeIn());
    }

    private void PostHighScore(IResult result)
    {
        var root = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

        // Entries are taken from scoreList, the parsed response stored by GetFriends, and
        // friendCounter is reset to its length, which restarts Update's friend passing.
        var friends = scoreList["data"] as List<object>;

        friendCounter = friends.Count;


        if (friendCounter > 0)
        {
            foreach (var player in friends)
            {
                var entry = (Dictionary<string, object>)player;

                int entryScore = int.Parse(entry["score"].ToString());


                Debug.Log("Current Score: " + point + " Current Best On FB: " + entryScore);

                // The score is posted once for each entry the current score exceeds.
                if (point > entryScore)
                {
                    Dictionary<string, string> score = new Dictionary<string, string>();
                    score["score"] = point.ToString();

                    Debug.Log(score["score"] + string.Empty);
                    FB.API("/" + PlayerPrefs.GetString("FbId") + "/scores", HttpMethod.POST, SubmitHighScoreCallBack, score);
                }

               
            }
        }
    }

    public void FBLoginRestart()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        // If already logged in, only the buttons change; otherwise the publish-permission login
        // starts.
        if (FB.IsLoggedIn)
        {
            buttonFBShare.gameObject.SetActive(true);
            buttonFbLogin.gameObject.SetActive(false);

        }
        else
        {
            LoginFBRestart();
        }
    }

    private void LoginFBRestart()
    {
        var perms = new List<string> { "publish_actions" };
        FB.LogInWithPublishPermissions(perms, LoginCallback);
    }

    private void LoginCallback(IResult result)
    {
        // The user id is read only after a successful login; the first such login pays 50 credits,
        // just as on the main menu.
        if (FB.IsLoggedIn)
        {
            var root = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            var userId = root["user_id"].ToString();

            Debug.Log(userId);

            PlayerPrefs.SetString("FbId", userId);

           

            if (PlayerPrefs.HasKey("FBOnce"))
            {
                buttonFbLogin.gameObject.SetActive(false);
                buttonFBShare.gameObject.SetActive(true);
            }
            else
            {
                PopupPanel.gameObject.SetActive(true);

                creditsEarnedText.text = string.Empty + 50;

                int grcredits = PlayerPrefs.GetInt("GRCredits");

                grcredits += 50;

                PlayerPrefs.SetInt("GRCredits", grcredits);

                PlayerPrefs.SetInt("FBOnce", 1);

                buttonFbLogin.gameObject.SetActive(false);
                buttonFBShare.gameObject.SetActive(true);
            }
        }

        // The read-permission login runs whether or not the publish login succeeded.
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, LoginCallbackRestart2);
    }

    private void LoginCallbackRestart2(IResult result)
    {
    }

    private void SubmitHighScoreCallBack(IResult result)
    {
        Debug.Log("Submit Score Callback Data: " + result.RawResult);
    }

    private void HighScoreCheck(bool result)
    {
    }

    public void Add1Point()
    {
        // Called once per point scored; the label is updated straight away.
        point += 1;
        score.text = point.ToString();

        // The headstart icon disappears once the first point is scored, so a headstart can only be
        // taken at the start of a run.
        if (point > 0)
        {
            HeadStartIcon_Gameplay.gameObject.SetActive(false);
        }
    }

    public void Add1GRCredit()
    {
        // Reads, raises and writes back the stored balance; only the game and menu labels are
        // updated here, and Update refreshes the rest while on the menu.
        GRCredits = PlayerPrefs.GetInt("GRCredits");
        GRCredits += 1;
        PlayerPrefs.SetInt("GRCredits", GRCredits);
        grcreditstext.text = GRCredits.ToString();
        grcreditsMenutext.text = GRCredits.ToString();
    }

    public void Add1Life()
    {
        lives = PlayerPrefs.GetInt("Lives");
        // Capped at 5 lives, the most icons there are. Example: 2 lives become 3 and Life3 on the
        // game screen is shown.
        if(lives < 5)
        {
            lives += 1;
            PlayerPrefs.SetInt("Lives", lives);

            if (lives == 1)
            {
                Life1.gameObject.SetActive(true);
            }
            else if (lives == 2)
            {
                Life2.gameObject.SetActive(true);
            }
            else if (lives == 3)
            {
                Life3.gameObject.SetActive(true);
            }
            else if (lives == 4)
            {
                Life4.gameObject.SetActive(true);
            }
            else if (lives == 5)
            {
                Life5.gameObject.SetActive(true);
            }
        }
    }

    public void Restart()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        playCount = PlayerPrefs.GetInt("PlayCount");
        Debug.Log("Restart");
        // "FBShare" 0 makes the next share pay out again, and "Restart" 1 makes Start begin a run
        // at once after the reload.
        PlayerPrefs.SetInt("FBShare", 0);
        PlayerPrefs.SetInt("Restart", 1);
        FBShareEarnedText.gameObject.SetActive(true);

        Application.LoadLevel(Application.loadedLevel);

    }

    public void Home()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        playCount = PlayerPrefs.GetInt("PlayCount");
        Debug.Log("Restart");

        // The interstitial is shown only when CheckWebsite enabled ads and the ad has finished
        // loading.
        int ad = PlayerPrefs.GetInt("AdsEnable");

        if (ad == 1)
        {
            if (interstitial.IsLoaded())
                interstitial.Show();
            else
                print("Interstitial is not ready yet.");
        }

        // The ad checker moves forward by 3 to 5 and is stored.
        CountChecker += GetCountChecker();
        PlayerPrefs.SetInt("CountChecker", CountChecker);

        PlayerPrefs.SetInt("FBShare", 0);
        // "Restart" 0 makes the reloaded scene open on the menu instead of a new run.
        PlayerPrefs.SetInt("Restart", 0);
        FBShareEarnedText.gameObject.SetActive(true);
        LifePageAds.gameObject.SetActive(true);

        // First visit home: pays 25 credits and waits for FunHome25GRCloes to reload. Later visits
        // reload at once.
        if (!PlayerPrefs.HasKey("Home25Gr"))
        {
            gameStarted = true;
            PopupGr25.gameObject.SetActive(true);
            creditsEarnedText.text = string.Empty + 25;
            int credits = PlayerPrefs.GetInt("GRCredits");
            credits += 25;
            PlayerPrefs.SetInt("GRCredits", credits);

            PlayerPrefs.SetInt("Home25Gr", 1);
        }
        else
        {
            gameStarted = true;
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void FunHome25GRCloes()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void SettingsScreen()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = ScreenSlide;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = ScreenSlide;
            MenuScreenAudioSource.Play();
        }

        // Settings slide in through paired animator flags: "left" is raised and "back" lowered on
        // the menu, "left" raised and "reset" lowered on the camera; BackFromSettings raises the
        // opposite of each pair.
        menuCanvasGroup.gameObject.GetComponent<Animator>().enabled = true;
        TapButton.gameObject.SetActive(false);
        TapButton1.gameObject.SetActive(false);
        Camera.gameObject.GetComponent<Animator>().enabled = true;
        // The tap-to-start button is disabled so a tap on the moved menu cannot start a run.
        TapToStartButton.enabled = false;
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("left", true);
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("back", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("left", true);
        Camera.gameObject.GetComponent<Animator>().SetBool("reset", false);


    }

    public void BackFromSettings()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = ScreenSlide;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = ScreenSlide;
            MenuScreenAudioSource.Play();
        }
        TapToStartButton.enabled = true;
        // Reverses the flags set by SettingsScreen and enables tapping to start again.
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("back", true);
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("left", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("reset", true);
        Camera.gameObject.GetComponent<Animator>().SetBool("left", false);

    }

    public void Store()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = ScreenSlide;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = ScreenSlide;
            MenuScreenAudioSource.Play();
        }
        TapButton.gameObject.SetActive(false);
        TapButton1.gameObject.SetActive(false);
        menuCanvasGroup.gameObject.GetComponent<Animator>().enabled = true;
        Camera.gameObject.GetComponent<Animator>().enabled = true;

        // The store uses the "right"/"backright" pair on the menu and "right"/"resetright" on the
        // camera, reversed by BackFromStore.
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("right", true);
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("backright", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("right", true);
        Camera.gameObject.GetComponent<Animator>().SetBool("resetright", false);
        TapToStartButton.enabled = false;

        // Opens on the upgrade tab with all three tab buttons visible.
        UpgradeMenu.gameObject.SetActive(true);
        BuyMenu.gameObject.SetActive(false);
        ShopMenu.gameObject.SetActive(false);
        BuyCreditsMenu.gameObject.SetActive(false);

        UpgradeTabButton.gameObject.SetActive(true);
        BuyTabButton.gameObject.SetActive(true);
        ShopTabButton.gameObject.SetActive(true);

        // The active tab's label gets one color and the other two share a second color;
        // BuyMenuOpen swaps them the same way.
        UpgradeMenuLabel.color = new Color32(229, 171, 42, 255);
        ShopMenuLabel.color = new Color32(0, 183, 204, 255);
        BuyMenuLabel.color = new Color32(0, 183, 204, 255);
    }

    public void BackFromStore()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = ScreenSlide;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = ScreenSlide;
            MenuScreenAudioSource.Play();
        }
        TapToStartButton.enabled = true;
        // Reverses the store flags; BuyMenuOpen and BuyCreditsStore use the same pairs, so this
        // also closes them.
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("backright", true);
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("right", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("resetright", true);
        Camera.gameObject.GetComponent<Animator>().SetBool("right", false);
    }

    public void TapToStart()
    {
        // The player's sound source is enabled at the start of each run; _ShowMenuGameOver
        // disables it at the end.
        PlayerObject.GetComponent<AudioSource>().enabled = true;

        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = TapToStartAudio;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = TapToStartAudio;
            MenuScreenAudioSource.Play();
        }

        if (PlayerPrefs.HasKey("Music"))
        {
            int Music = PlayerPrefs.GetInt("Music");

            if (Music == 1)
            {
                this.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
            }
        }
        else
        {
            this.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
        }




        MainMenu.gameObject.SetActive(false);

        // The "Tutorial" key at 0 shows the tutorial controls instead of the tap buttons; the
        // headstart icon is offered only to players past the tutorial who hold at least one
        // headstart.
        int tut = PlayerPrefs.GetInt("Tutorial");

        if (tut == 0)
        {
            TutorialDoneButton.gameObject.SetActive(true);
            pageLR.gameObject.SetActive(true);
        }
        else
        {
            TapButton.gameObject.SetActive(true);
            TapButton1.gameObject.SetActive(true);

            headstartCount = PlayerPrefs.GetInt("HeadStartCount");
            if (headstartCount > 0)
            {
                HeadStartIcon_Gameplay.gameObject.SetActive(true);
            }
        }

       

        score.gameObject.SetActive(true);
        player.isStarted = true;
        player.isGameOver = false;

        // Raising FriendDisplay makes the next Update draw the first friend card.
        FriendDisplay = true;

        gameManager.gameStarted = true;
        animator.SetBool("running", true);
        animator.SetBool("start", false);
        running = true;
        GameScreenMenu.gameObject.SetActive(true);
        MainMenu.gameObject.SetActive(false);
        HeadStartCheck = true;
    }

    //REVIVES THE PLAYER
    public void TapToRes()
    {
        // At zero points the headstart icon is offered again after a resume; Add1Point hides it
        // once scoring starts.
        if(point == 0)
        {
            HeadStartIcon_Gameplay.gameObject.SetActive(true);
        }

        // Re-enables the collider that OnApplicationFocus disabled; CountdownToStart calls this
        // method when it reaches 0.
        Character.GetComponent<BoxCollider>().enabled = true;
        TapButton.gameObject.SetActive(true);
        TapButton1.gameObject.SetActive(true);
        score.gameObject.SetActive(true);
        TapToResume.gameObject.SetActive(false);
        PauseMenu.gameObject.SetActive(false);
        gameManager.gameStarted = true;
        player.isStarted = true;
        running = true;

        FriendDisplay = true;

        player.isGameOver = false;
        Countdown.gameObject.SetActive(false);
        GameScreenMenu.gameObject.SetActive(true);
        animator.SetBool("running", true);
        animator.SetBool("start", false);

    }

    //HEADSTART
    public void HeadStart()
    {
        // Player movement is stopped before player.HeadStart takes over.
        player.isStarted = false;
        headstartCount = PlayerPrefs.GetInt("HeadStartCount");

        // One headstart is spent, for example 5 becomes 4; the icon that calls this is hidden
        // right away.
        headstartCount -= 1;
       
        PlayerPrefs.SetInt("HeadStartCount", headstartCount);

        HeadStartIcon_Gameplay.GetComponent<AudioSource>().enabled = true;
        HeadStartIcon_Gameplay.gameObject.SetActive(false);
        player.HeadStart();
    }

    public void BuyMenuOpen()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = ScreenSlide;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = ScreenSlide;
            MenuScreenAudioSource.Play();
        }
        TapButton.gameObject.SetActive(false);
        TapButton1.gameObject.SetActive(false);
        menuCanvasGroup.gameObject.GetComponent<Animator>().enabled = true;
        Camera.gameObject.GetComponent<Animator>().enabled = true;

        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("right", true);
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("backright", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("right", true);
        Camera.gameObject.GetComponent<Animator>().SetBool("resetright", false);
        

        // Opens the store straight on the buy tab, with the same slide flags as Store.
        UpgradeMenu.gameObject.SetActive(false);
        BuyMenu.gameObject.SetActive(true);
        ShopMenu.gameObject.SetActive(false);
        BuyCreditsMenu.gameObject.SetActive(false);
        TapToStartButton.enabled = false;

        BuyMenuLabel.color = new Color32(229, 171, 42, 255);
        ShopMenuLabel.color = new Color32(0, 183, 204, 255);
        UpgradeMenuLabel.color = new Color32(0, 183, 204, 255);
    }

    public void BuyCreditsStore()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = ScreenSlide;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = ScreenSlide;
            MenuScreenAudioSource.Play();
        }
        TapToStartButton.enabled = false;
        TapButton.gameObject.SetActive(false);
        TapButton1.gameObject.SetActive(false);
        menuCanvasGroup.gameObject.GetComponent<Animator>().enabled = true;
        Camera.gameObject.GetComponent<Animator>().enabled = true;

        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("right", true);
        menuCanvasGroup.gameObject.GetComponent<Animator>().SetBool("backright", false);
        Camera.gameObject.GetComponent<Animator>().SetBool("right", true);
        Camera.gameObject.GetComponent<Animator>().SetBool("resetright", false);

        // The credits screen hides every tab and tab button, so only BuyCreditsMenu is visible.
        LifeTabStore.gameObject.SetActive(false);
        GRCreditsTabStore.gameObject.SetActive(false);
        BuyCreditsMenu.gameObject.SetActive(true);
        UpgradeMenu.gameObject.SetActive(false);
        BuyMenu.gameObject.SetActive(false);
        ShopMenu.gameObject.SetActive(false);

        UpgradeTabButton.gameObject.SetActive(false);
        BuyTabButton.gameObject.SetActive(false);
        ShopTabButton.gameObject.SetActive(false);
    }

    public void CountdownBegin()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = RespawnAndResumeButtonAudio;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = RespawnAndResumeButtonAudio;
            MenuScreenAudioSource.Play();
        }

        // Every countdown restarts at 3.
        countdownvalue = 3;
        player.isGameOver = true;
        Countdown.gameObject.SetActive(true);
        TapToResume.gameObject.SetActive(false);
        PauseMenu.gameObject.SetActive(false);

        // After a pause from OnApplicationFocus, "GamePaused" is 1 and the score saved then is
        // restored before the countdown.
        if (PlayerPrefs.HasKey("GamePaused"))
        {
            int checker = PlayerPrefs.GetInt("GamePaused");

            if (checker == 1)
            {
                int score = PlayerPrefs.GetInt("Points");

                point = score;
            }
        }


        StartCoroutine(CountdownToStart());
      
    }

    IEnumerator CountdownToStart()
    {
        // Each pass waits one second and then lowers the value, so starting from 3 the images go
        // 2, 1 and then none after three seconds in all; the "3" image comes from the caller.
        while(countdownvalue != 0)
        {
            yield return new WaitForSeconds(1f);
            countdownvalue--;

            if(countdownvalue == 3)
            {
                CountDown3.gameObject.SetActive(true);
                CountDown2.gameObject.SetActive(false);
                CountDown1.gameObject.SetActive(false);
            }
            else if (countdownvalue == 2)
            {
                CountDown3.gameObject.SetActive(false);
                CountDown2.gameObject.SetActive(true);
                CountDown1.gameObject.SetActive(false);
            }
            else if (countdownvalue == 1)
            {
                CountDown3.gameObject.SetActive(false);
                CountDown2.gameObject.SetActive(false);
                CountDown1.gameObject.SetActive(true);
            }
            else if (countdownvalue == 0)
            {
                CountDown3.gameObject.SetActive(false);
                CountDown2.gameObject.SetActive(false);
                CountDown1.gameObject.SetActive(false);

                // At zero the pause flag is cleared and TapToRes puts the run back in motion.
                PlayerPrefs.SetInt("GamePaused", 0);
                TapToRes();
            }

        }

        
    }


    public void OpenWheelOfFortune()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        // The spin cost is taken before the wheel opens; _ShowMenuGameOver only shows this button
        // when the balance covers it.
        GRCredits = PlayerPrefs.GetInt("GRCredits");
        GRCredits -= spinwheel.spinCost;

        PlayerPrefs.SetInt("GRCredits", GRCredits);

        // The character, restart menu and game manager are deactivated while the wheel is shown;
        // BackFromWOF reloads the scene to bring them back.
        this.Character.gameObject.SetActive(false);
        this.RestartMenu.gameObject.SetActive(false);
        this.GameManager.gameObject.SetActive(false);

        this.WheelOfFortune.gameObject.SetActive(true);
        this.WheelOfFortuneCanvas.gameObject.SetActive(true);

        // CubeStart may already be gone from the scene, hence the null check.
        if (CubeStart != null)
        {
            this.CubeStart.gameObject.SetActive(false);
        }


    }

    public void BackFromWOF()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        // Reloading rebuilds the whole scene, which also restores the objects hidden by
        // OpenWheelOfFortune.
        Application.LoadLevel(Application.loadedLevel);
    }

    private void RequestInterstitial()
    {
        // Builds a new interstitial each time and starts loading it; Home shows it only after
        // loading has finished.
        string adUnitId = "YOUR_AD_UNIT_ID";
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }

    public void FBShare()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = FBShareAudio;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = FBShareAudio;
            MenuScreenAudioSource.Play();
        }

        // Three paths lead to the share: already logged in shares now; logged out goes publish
        // login, then ReadPermissions, then SharingScore; not initialized goes through FB.Init and
        // InitCallback to LoginFB and the same chain.
        if (FB.IsInitialized)
        {
            if (FB.IsLoggedIn)
            {
                FB.FeedShare(
                               string.Empty,
                               new Uri("https://www.studio.example/"),
                               "Galaxy Run 2",
                               "Download the Game from iOS AppStore or Google Play!",
                               "Scored: " + canvasManager.point,
                               new Uri("http://www.studio.example/gr2/fbicon256.jpg"),
                               string.Empty,
                               SharingDone
                       );

            }
            else
            {
                var perms = new List<string> { "publish_actions" };

                FB.LogInWithPublishPermissions(perms, ReadPermissions);
            }
        }
        else
        {
            FB.Init(InitCallback, onHideUnity);
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {

            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
        }

        // Login is attempted whether or not initialization succeeded.
        LoginFB();
    }

    private void onHideUnity(bool isGameShown)
    {
        // Time is frozen while the SDK hides the game and restored when the game shows again.
        if (!isGameShown)
        {
            Time.timeScale = 0;

        }
        else
        {
            Time.timeScale = 1;

        }
    }

    private void LoginFB()
    {

        // Asks for publish and read permissions in one login, then ReadPermissions asks for the
        // read set again before sharing.
        var perms = new List<string> { "publish_actions", "public_profile", "email", "user_friends" };

        FB.LogInWithPublishPermissions(perms, ReadPermissions);
    }

    private void ReadPermissions(IResult result)
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, SharingScore);


    }

    /// <summary>
    /// Same feed share as in FBShare, reached once the login chain has finished.
    /// </summary>
    void SharingScore(IResult result)
    {
        FB.FeedShare(
                string.Empty,
                new Uri("https://www.studio.example/"),
                "Galaxy Run 2",
                "Download the Game from iOS AppStore or Google Play!",
                "Scored: " + canvasManager.point,
                new Uri("http://www.studio.example/gr2/fbicon256.jpg"),
                string.Empty,
                SharingDone
        );


    }

    void SharingDone(IShareResult result)
    {
        // Pays the share reward at most once while "FBShare" stays 1; Restart and Home set it back
        // to 0. A "postId" in the result means the post was made. Example: ShareCreditsEarned 20
        // and 100 stored give 120.
        if (PlayerPrefs.HasKey("FBShare"))
        {
            int checker = PlayerPrefs.GetInt("FBShare");

            if (checker == 0)
            {

                if (result.ResultDictionary.ContainsKey("postId"))
                {
                    PopupPanel.gameObject.SetActive(true);
                    creditsEarnedText.text = string.Empty + ShareCreditsEarned;
                    GRCredits = PlayerPrefs.GetInt("GRCredits");
                    CreditsEarnedText.text = string.Empty + ShareCreditsEarned;
                    GRCredits = GRCredits + ShareCreditsEarned;
                    PlayerPrefs.SetInt("GRCredits", GRCredits);
                    PopupObject.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("FBShare", 1);
                    FBShareEarnedText.gameObject.SetActive(false);
                }
            }
            else
            {
            }
        }
        else
        {
            // With no "FBShare" key yet, the first successful share pays the same reward and
            // creates the key.
            if (result.ResultDictionary.ContainsKey("postId"))
            {
                GRCredits = PlayerPrefs.GetInt("GRCredits");
                CreditsEarnedText.text = string.Empty + ShareCreditsEarned;
                GRCredits = GRCredits + ShareCreditsEarned;
                PlayerPrefs.SetInt("GRCredits", GRCredits);
                PopupObject.gameObject.SetActive(true);
                PlayerPrefs.SetInt("FBShare", 1);
                FBShareEarnedText.gameObject.SetActive(false);
            }
        }
    }

    public void FollowTwitter()
    {

        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        // The profile page opens first, and the 10-credit reward is paid only once, marked by
        // "TwitterEarned".
        Application.OpenURL("https://twitter.com/examplestudio");

        if (PlayerPrefs.HasKey("TwitterEarned"))
        {

        }
        else
        {
            GRCredits = PlayerPrefs.GetInt("GRCredits");
            CreditsEarnedText.text = string.Empty + 10;
            GRCredits = GRCredits + 10;
            PlayerPrefs.SetInt("GRCredits", GRCredits);
            // The popup opens after a one-second delay through OpenPopup.
            StartCoroutine(OpenPopup());
            PlayerPrefs.SetInt("TwitterEarned", 1);
        }

        ButtonOnRestart.gameObject.SetActive(false);
    }

    public void RateUs()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        ButtonOnRestart.gameObject.SetActive(false);

        // Opens the store page; the 10-credit reward is paid once, marked by "RateUsEarned".
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.gr2");

        if (PlayerPrefs.HasKey("RateUsEarned"))
        {

        }
        else
        {
            GRCredits = PlayerPrefs.GetInt("GRCredits");
            CreditsEarnedText.text = string.Empty + 10;
            GRCredits = GRCredits + 10;
            PlayerPrefs.SetInt("GRCredits", GRCredits);
            StartCoroutine(OpenPopup());
            PlayerPrefs.SetInt("RateUsEarned", 1);
        }
    }

    public void FreeHealth()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        // Fills lives up to the owned slot count, for example 1 life in 3 slots becomes 3; Update
        // redraws the icons once the menu is fully visible.
        PlayerPrefs.SetInt("Lives", PlayerPrefs.GetInt("LifeSlots"));

        PopupPanelFreeLife.gameObject.SetActive(true);

        ButtonOnRestart.gameObject.SetActive(false);
    }

    public void TryAlien()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        // Each Try button stores its choice, sets "Restart" so the reloaded scene begins a run at
        // once, and reloads.
        PlayerPrefs.SetInt("Restart", 1);
        PlayerPrefs.SetInt("TryCharacter", 2);

        ButtonOnRestart.gameObject.SetActive(false);

        Application.LoadLevel(Application.loadedLevel);
    }

    public void TryYuri()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        PlayerPrefs.SetInt("Restart", 1);
        // Stores 3 under "TryCharacter" before the reload.
        PlayerPrefs.SetInt("TryCharacter", 3);

        ButtonOnRestart.gameObject.SetActive(false);

        Application.LoadLevel(Application.loadedLevel);
    }

    public void TryKim()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        PlayerPrefs.SetInt("Restart", 1);
        // Stores 4 under "TryCharacter" before the reload.
        PlayerPrefs.SetInt("TryCharacter", 4);

        ButtonOnRestart.gameObject.SetActive(false);

        Application.LoadLevel(Application.loadedLevel);
    }

    public void TryWorld2()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        PlayerPrefs.SetInt("Restart", 1);
        // Stores 2 under "TryWorld" before the reload.
        PlayerPrefs.SetInt("TryWorld", 2);

        ButtonOnRestart.gameObject.SetActive(false);

        Application.LoadLevel(Application.loadedLevel);
    }
    public void TryWorld3()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        PlayerPrefs.SetInt("Restart", 1);
        // Stores 3 under "TryWorld" before the reload.
        PlayerPrefs.SetInt("TryWorld", 3);

        ButtonOnRestart.gameObject.SetActive(false);

        Application.LoadLevel(Application.loadedLevel);
    }
    public void TryWorld4()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }
        PlayerPrefs.SetInt("Restart", 1);
        // Stores 4 under "TryWorld" before the reload.
        PlayerPrefs.SetInt("TryWorld", 4);

        ButtonOnRestart.gameObject.SetActive(false);

        Application.LoadLevel(Application.loadedLevel);
    }
    public void CloseFreeLifePopup()
    {
        if (PlayerPrefs.HasKey("Sfx"))
        {
            int Sfx = PlayerPrefs.GetInt("Sfx");

            if (Sfx == 1)
            {
                MenuScreenAudioSource.clip = this.ButtonClick;
                MenuScreenAudioSource.Play();
            }
            else
            {

            }
        }
        else
        {
            MenuScreenAudioSource.clip = this.ButtonClick;
            MenuScreenAudioSource.Play();
        }

        // Closes the popup that FreeHealth opened.
        PopupPanelFreeLife.gameObject.SetActive(false);
    }

    IEnumerator OpenPopup()
    {
        
        // The one-second wait runs in a coroutine, so the popup opens after the button handler has
        // returned.
        yield return new WaitForSeconds(1);

        PopupObject.gameObject.SetActive(true);
    }
}
