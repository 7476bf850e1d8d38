/*
 * Plays the game's scene through a Play object that each test opens in a using block so it is
 * disposed at the end. Some tests first seed PlayerPrefs through the callback given to its
 * constructor. The test then drives the game with text commands through Do ("click", "frames",
 * "send", "focus") and with StartRun, Steer and Fall. It checks the screen text from Show,
 * PlayerPrefs values and the output gathered in Printed. Outcomes that come from services are
 * chosen by setting their static switches first: FB.cancelLogins, Advertisement.hasFill,
 * AdColony.hasFill, or a direct TestStore.Pay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One short test for each thing a player does, played through the start's scene and commands.</summary>
public class FeatureTests
{
    /// <summary>
    /// Both properties look the object up again on every access rather than caching it, so after
    /// Relaunch or a restart that reloads the scene they find the new objects.
    /// </summary>
    static CanvasManager Canvas { get { return Object.FindObjectOfType<CanvasManager>(); } }
    static Player Runner { get { return Object.FindObjectOfType<Player>(); } }

    [Fact]
    public void LaunchShowsTheMenuAndKeepsWhatWasSaved()
    {
        using (var play = new Play())
        {
            string screen = play.Show();
            Assert.Contains("text GRCreditsMenuScreen: 0", screen);
            Assert.Contains("text HeadStartCountMainMenu: 5", screen);
            Assert.Contains("text TipsText: TIP:", screen);
            Assert.Contains("icons: LifeBlank1Menu, Life1Menu", screen);
            // GetInt falls back to 0, so reading 1, 1 and 5 proves the first launch wrote these
            // defaults to PlayerPrefs rather than only showing them; the 0 for GRCredits cannot
            // tell the two apart.
            Assert.Equal(new[] { 1, 1, 5, 0 }, new[] { "Lives", "LifeSlots", "HeadStartCount", "GRCredits" }.Select(k => PlayerPrefs.GetInt(k)));

            PlayerPrefs.SetInt("Lives", 2);
            PlayerPrefs.SetInt("LifeSlots", 3);
            PlayerPrefs.SetInt("GRCredits", 120);
            PlayerPrefs.SetInt("HeadStartCount", 4);
            PlayerPrefs.SetInt("BESTSCORE", 17);
            PlayerPrefs.SetInt("PlayCount", 6);
            // The values are set directly in PlayerPrefs before relaunching, so the menu below
            // shows what the game reads back at launch.
            play.Relaunch();
            screen = play.Show();
            Assert.Contains("text BestScoreText: BESTSCORE: 17", screen);
            Assert.Contains("text RunsText: TOTAL RUNS: 6", screen);
            Assert.Contains("text GRCreditsMenuScreen: 120", screen);
            Assert.Contains("text HeadStartCountMainMenu: 4", screen);
            // The icons list every blank slot before the filled lives: three slots give three
            // blanks, and two lives give Life1Menu and Life2Menu.
            Assert.Contains("icons: LifeBlank1Menu, LifeBlank2Menu, LifeBlank3Menu, Life1Menu, Life2Menu", screen);
        }
    }

    [Fact]
    public void ARunScoresGoodLandingsAndAWrongTapEndsIt()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(2);
            // Two good landings score 2 points and leave the runner on the second tile spawned,
            // which is index 1 of GameCubes.
            Assert.Equal(2, Canvas.point);
            Assert.Contains("text ScoreGameScreen: 2", play.Show());
            Assert.Same(Runner.hitTile, Object.FindObjectOfType<GameManager>().GameCubes[1]);

            // A wrong tap: away from the tile the player stands on, with no tile there.
            play.Do("frames 5", "click TapButton", "click TapButton", "frames 20");
            // The 20 frames give the runner time to fall, so the run has ended by the time
            // isGameOver is read.
            Assert.True(Runner.isGameOver);
            string screen = play.Show();
            Assert.Contains("text LastScoreText: 2", screen);
            Assert.Contains("ButtonRestart", screen);
        }
    }

    [Fact]
    public void TheTrackSpawnsAheadAndIsRemovedBehind()
    {
        using (var play = new Play())
        {
            var track = Object.FindObjectOfType<GameManager>();
            // With no run started, 90 frames let the track fill to 21 child tiles.
            play.Do("frames 90");
            Assert.Equal(21, track.transform.childCount);
            play.StartRun();
            play.Steer(8);
            // After 8 landings, GameCubes still keeps an entry for every tile ever spawned, so it
            // grows past 21. Tiles removed behind the runner read as null, and the parent never
            // holds more than 21 live tiles.
            Assert.Contains(track.GameCubes, c => c == null);
            Assert.True(track.GameCubes.Count > 21);
            Assert.True(track.transform.childCount <= 21);
        }
    }

    [Fact]
    public void TutorialPageEndsWithDoneAndSettingsTurnItOnAndOff()
    {
        using (var play = new Play())
        {
            // On a fresh save, TapToStartButton leads to the tutorial page first, not straight
            // into a run.
            play.Do("click TapToStartButton");
            string screen = play.Show();
            Assert.Contains("text pageLR: TUTORIAL", screen);
            Assert.Contains("buttons: DoneButton", screen);
            play.Do("click DoneButton");
            Assert.Contains("buttons: TapButton, TapButton1", play.Show());
            // Done stores Tutorial 1. In the settings below, the Off button stores 0 and is
            // swapped for the On button, which stores 1 again. Tests that seed Tutorial 1 go from
            // TapToStartButton straight to the run buttons.
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

            play.Relaunch();
            play.Do("click SettingsButton", "click TutorialOffButton");
            Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
            Assert.Contains("TutorialOnButton", play.Show());
            play.Do("click TutorialOnButton");
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            Assert.Contains("TutorialOffButton", play.Show());
        }
    }

    [Fact]
    public void PickupsGiveCreditsBoostAndLife()
    {
        using (var play = new Play(p => { PlayerPrefs.SetInt("LifeSlots", 3); }))
        {
            var track = Object.FindObjectOfType<GameManager>();
            // No coin of the track's own timer; the next tiles it spawns carry a coin, a health pack and a jetpack.
            track.coinScoreCheck = -1;
            foreach (var mark in new System.Action[] { () => track.coinInitialize = true, () => track.healthInitialize = true, () => track.jetInitialize = true })
            {
                // For each flag, remember how many tiles exist, raise the flag and step single
                // frames until the track spawns again. The next spawns therefore carry the coin,
                // the health pack and the jetpack in that order.
                int spawned = track.GameCubes.Count;
                mark();
                while (track.GameCubes.Count == spawned)
                    play.Do("frames 1");
            }
            play.StartRun();
            bool boosted = false;
            // The jetpack's boost can end before Steer returns, so boosterOn is OR-ed into boosted
            // on every frame instead of being read once at the end.
            play.Steer(5, eachFrame: () => boosted |= Runner.boosterOn);
            Assert.Equal(1, PlayerPrefs.GetInt("GRCredits"));
            // The default single life plus the health pack gives 2, which the three slots seeded
            // above leave room for; the coin gives 1 credit.
            Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
            Assert.True(boosted);
            Assert.Contains("Life2Game", play.Show());
        }
        // A pickup pays once: a continue that puts the runner back on its tile gives nothing again.
        using (var play = new Play(p => { PlayerPrefs.SetInt("LifeSlots", 3); }))
        {
            var track = Object.FindObjectOfType<GameManager>();
            track.coinScoreCheck = track.jetScoreCheck = -1;
            // Waiting for two tiles and raising the coin flag puts the coin on the third tile,
            // index 2. Waiting for three tiles and raising the health flag puts the health pack on
            // index 3.
            while (track.GameCubes.Count < 2)
                play.Do("frames 1");
            track.coinInitialize = true;
            while (track.GameCubes.Count < 3)
                play.Do("frames 1");
            track.healthInitialize = true;
            play.StartRun();
            // Three landings reach index 2 and take its coin. The continue below spends the only
            // life (1 to 0) and puts the runner back on that tile, and the credits stay at 1.
            play.Steer(3);
            play.Fall();
            play.Do("click ButtonContinueYES", "frames 95");
            Assert.Equal(1, PlayerPrefs.GetInt("GRCredits"));
            // Landing on index 3 takes the health pack, 0 to 1 life. The second continue spends it
            // and returns the runner to that same tile without another life, leaving 0.
            play.Steer(1);
            play.Fall();
            Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
            play.Do("click ButtonContinueYES", "frames 95");
            Assert.Equal(0, PlayerPrefs.GetInt("Lives"));
        }
    }

    [Fact]
    public void SlowAndFastTilesChangeTheSpeedUntilTheNextNormalTile()
    {
        using (var play = new Play())
        {
            var speeds = new System.Collections.Generic.List<float>();
            var track = Object.FindObjectOfType<GameManager>();
            track.addSlowTile = track.addFastTile = true;
            // The -1 checks keep the track's own timers from spawning slow or fast tiles, so only
            // the two flags raised in the loop below add them.
            track.slowTileCheck = track.fastTileCheck = -1;
            play.StartRun();
            play.Steer(60, 6000, () =>
            {
                // Past 30 tiles the track spawns a slow tile, and a few tiles on a fast one, when they are due.
                if (track.GameCubes.Count == 32)
                    track.slowTileInitialize = true;
                if (track.GameCubes.Count == 36)
                    track.fastTileInitialize = true;
                // Each change of MoveForward.sensitivity is recorded once per change, not once per
                // frame. That gives 4, then 2 on the slow tile, 4 on the next normal tile, 6 on
                // the fast tile, and 4 again.
                float speed = Play.PlayerParent.GetComponent<MoveForward>().sensitivity;
                if (speeds.Count == 0 || speeds[speeds.Count - 1] != speed)
                    speeds.Add(speed);
            });
            Assert.False(Runner.isGameOver);
            // The saved Speed stays 4, so the tile speeds change only the running value.
            Assert.Equal(4f, PlayerPrefs.GetFloat("Speed"));
            Assert.Equal("4 2 4 6 4", string.Join(" ", speeds));
        }
    }

    [Fact]
    public void HeadStartSpendsOneAndBoosts()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Do("click HeadStart_Gameplay");
            // The head start spends one of the five given on a fresh save, 5 to 4, and the runner
            // boosts before the run counts as started.
            Assert.Equal(4, PlayerPrefs.GetInt("HeadStartCount"));
            Assert.True(Runner.boosterOn);
            Assert.False(Runner.isStarted);
            Assert.DoesNotContain("HeadStart_Gameplay", play.Show());
            play.Do("frames 80");
            Assert.True(Runner.boosterOn);
            // It flies over the tiles it would have fallen from, then lands on the track.
            Assert.True(Play.PlayerParent.position.z > 10);
            play.Do("frames 10");
            Assert.False(Runner.boosterOn);
            Assert.True(Runner.isStarted);
            // On landing, the runner takes the z rotation of the tile it lands on, compared here
            // to one decimal place.
            Assert.Equal(Runner.hitTile.transform.eulerAngles.z, Play.PlayerParent.eulerAngles.z, 1);
            play.Steer(1);
            Assert.False(Runner.isGameOver);
        }
    }

    [Fact]
    public void ContinueSpendsALifeAndResumesAtTheLastGoodTile()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(3);
            // The tile of the third landing is kept as the last good tile, for the checks after
            // the continue.
            GameObject lastGood = Runner.hitTile;
            play.Fall();
            string screen = play.Show();
            Assert.Contains("text ContinueText: YOU HAVE      Life", screen);
            Assert.Contains("text LivesText: 1", screen);
            play.Do("click ButtonContinueYES");
            // The only life is spent, 1 to 0, and the runner is back at that tile's z position, to
            // two decimal places, and its z rotation.
            Assert.Equal(0, PlayerPrefs.GetInt("Lives"));
            Assert.Equal(lastGood.transform.position.z, Play.PlayerParent.position.z, 2);
            Assert.Equal(lastGood.transform.eulerAngles.z, Play.PlayerParent.eulerAngles.z, 1);
            Assert.Contains("text Countdown3: 3", play.Show());
            // During the countdown the run still counts as over; 95 frames later it has resumed.
            Assert.True(Runner.isGameOver);
            play.Do("frames 95");
            Assert.False(Runner.isGameOver);
            Assert.Contains("TapButton1", play.Show());
            play.Steer(1);
            // The 3 points from before the fall carry over, so one more landing makes 4.
            Assert.Equal(4, Canvas.point);
        }
    }

    [Fact]
    public void NoGoesToGameOverAndTheLifePageVideoContinues()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(3);
            play.Fall();
            // With no video ready, the no-ads popup shows and the life page keeps its video button.
            Advertisement.hasFill = false;
            play.Do("click LifePageAds");
            Assert.Contains("text NoAdsText", play.Show());
            play.Do("click NoAdsCloseButton");
            Assert.Contains("LifePageAds", play.Show());
            Advertisement.hasFill = true;
            play.Do("click LifePageAds");
            // The video continue leaves the single life unspent, still 1, and the run resumes
            // after the countdown like a paid continue.
            Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
            play.Do("frames 95");
            Assert.False(Runner.isGameOver);

            play.Fall();
            play.Do("click ButtonContinueNO");
            Assert.Contains("text LastScoreText: 3", play.Show());
            // The second fall ends with NO. The last score is the 3 from before the first fall,
            // and the whole continued run counts as one play.
            Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
        }
    }

    [Fact]
    public void GameOverShowsScoresRewardWheelAndReportsTheScore()
    {
        // The seeds give an old best of 1 to beat and no lives, so a fall after two landings is a
        // new best.
        using (var play = new Play(p => { PlayerPrefs.SetInt("BESTSCORE", 1); PlayerPrefs.SetInt("GRCredits", 30); PlayerPrefs.SetInt("Lives", 0); }))
        {
            play.StartRun();
            play.Steer(2);
            play.Fall();
            string screen = play.Show();
            Assert.Contains("text LastScoreText: 2", screen);
            Assert.Contains("text BestScoreTextRestart: 2", screen);
            Assert.Contains("text NewHighScoreText: NEW BEST SCORE!", screen);
            Assert.Contains("SpinTheWheelButton", screen);
            Assert.Contains("ButtonLogin", screen);
            Assert.Contains("text RestartLoginEarnCreditsText: LOG IN: +50 CREDITS", screen);
            // Exactly one of the game-over buttons is active after this run.
            Assert.Single(Canvas.ButtonsOnGameOver, b => b.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("BESTSCORE"));

            // Going home shows the welcome-back popup, which has to be closed before the menu; Do
            // gives an empty string for these two clicks.
            Assert.Equal("", play.Do("click ButtonHome", "click PopupGr25CloseButton"));
            Assert.Contains("text RunsText: TOTAL RUNS: 1", play.Show());
            play.Do("click LeaderboardButton");
            // The leaderboard reports the new best of 2, saved at game over.
            Assert.Contains("YOUR_LEADERBOARD_ID: best 2", play.Printed.ToString());
        }
    }

    [Fact]
    public void FocusPausesARunAndTheCountdownResumesIt()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(1);
            play.Do("focus");
            // The focus command pauses the run. The z position is read after it, and 30 more
            // frames leave it exactly unchanged.
            float z = Play.PlayerParent.position.z;
            Assert.Contains("TapToContinueButton", play.Show());
            play.Do("frames 30");
            Assert.Equal(z, Play.PlayerParent.position.z);
            play.Do("click TapToContinueButton", "frames 95");
            Assert.DoesNotContain("TapToContinueButton", play.Show());
            Assert.False(Runner.isGameOver);
            play.Steer(1);
            // After the tap and the countdown, the 1 point from before the pause carries over, so
            // one more landing makes 2.
            Assert.Equal(2, Canvas.point);
        }
    }

    [Fact]
    public void RestartRunsAgainAndHomeShowsTheMenu()
    {
        // Tutorial 1 lets TapToStartButton go straight into a run, so Fall can end it at once.
        using (var play = new Play(p => PlayerPrefs.SetInt("Tutorial", 1)))
        {
            play.Do("click TapToStartButton");
            play.Fall();
            play.Do("click ButtonRestart");
            Assert.True(Canvas.running);
            Assert.Contains("TapButton, TapButton1", play.Show());

            play.Fall();
            play.Do("click ButtonHome");
            // The first trip home after a run prints an interstitial ad and shows the welcome-back
            // popup, which pays 25 credits.
            Assert.Contains("Interstitial ad shows", play.Printed.ToString());
            Assert.Contains("text PopupGr25Text: WELCOME BACK: +25 CREDITS", play.Show());
            Assert.Equal(25, PlayerPrefs.GetInt("GRCredits"));
            play.Do("click PopupGr25CloseButton");
            Assert.Contains("TapToStartButton", play.Show());

            play.Do("click TapToStartButton");
            play.Fall();
            play.Do("click ButtonHome");
            Assert.Contains("TapToStartButton", play.Show());
            // A second trip home in the same Play shows the menu directly and pays nothing more,
            // so the credits stay 25.
            Assert.Equal(25, PlayerPrefs.GetInt("GRCredits"));
        }
    }

    [Fact]
    public void DailyRewardOncePerDay()
    {
        using (var play = new Play())
        {
            play.Do("click DailyRewardButton");
            // The daily reward pays 25 credits. After its popup is closed, its button is gone, and
            // a relaunch does not bring it back.
            Assert.Equal(25, PlayerPrefs.GetInt("GRCredits"));
            Assert.Contains("text DailyRewardText", play.Show());
            play.Do("click DailyCloseButton");
            Assert.DoesNotContain("DailyRewardButton", play.Show());
            play.Relaunch();
            Assert.DoesNotContain("DailyRewardButton", play.Show());
        }
    }

    // Plays runs that fall at once until the game-over screen offers the given reward button.
    static void GameOverWith(Play play, string button)
    {
        // From the menu, a run is started and ended first, so there is a game-over screen to look
        // at.
        if (play.Show().Contains("TapToStartButton"))
        {
            play.StartRun();
            play.Fall();
        }
        // Each pass restarts and falls again until the game-over screen offers the button. After
        // 300 passes the loop stops rather than run forever, and the caller's next checks then
        // fail.
        for (int i = 0; i < 300 && !play.Show().Contains(button); i++)
        {
            play.Do("click ButtonRestart");
            play.Fall();
        }
    }

    [Fact]
    public void FollowAndRatePayTenCreditsOnceEach()
    {
        using (var play = new Play())
        {
            GameOverWith(play, "FollowButton");
            Assert.Contains("text TwitterFollowEarnCredits: +10 CREDITS", play.Show());
            play.Do("click FollowButton", "frames 30");
            Assert.Contains("Opening URL: https://twitter.com/examplestudio", play.Printed.ToString());
            // Following pays 10 credits, read after the 30 frames; rating then pays 10 more, for
            // 20 in all.
            Assert.Equal(10, PlayerPrefs.GetInt("GRCredits"));
            Assert.Contains("text PopupCreditsEarnedText: 10", play.Show());

            GameOverWith(play, "RateButton");
            play.Do("click RateButton");
            Assert.Equal(20, PlayerPrefs.GetInt("GRCredits"));

            GameOverWith(play, "FollowButton");
            // A second follow shows no credit offer and leaves the credits at 20, so each of these
            // pays only once.
            Assert.DoesNotContain("TwitterFollowEarnCredits", play.Show());
            play.Do("click FollowButton", "frames 30");
            Assert.Equal(20, PlayerPrefs.GetInt("GRCredits"));
        }
    }

    [Fact]
    public void FreeLivesFillTheSlotsAndTryStartsANewRun()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("LifeSlots", 3)))
        {
            GameOverWith(play, "FreeLivesButton");
            play.Do("click FreeLivesButton");
            // Free lives fill all three seeded slots, up from the single default life.
            Assert.Equal(3, PlayerPrefs.GetInt("Lives"));
            Assert.Contains("text FreeLifeText", play.Show());
            play.Do("click FreeLifeCloseButton");
            Assert.DoesNotContain("FreeLifeText", play.Show());

            GameOverWith(play, "TryAlienButton");
            play.Do("click TryAlienButton");
            // The try button stores TryCharacter 2 and starts a run straight away instead of
            // returning to the menu.
            Assert.Equal(2, PlayerPrefs.GetInt("TryCharacter"));
            Assert.True(Canvas.running);
            Assert.Contains("TapButton, TapButton1", play.Show());
        }
    }

    [Fact]
    public void WatchAVideoForCreditsOrSeeThatNoneIsReady()
    {
        using (var play = new Play())
        {
            GameOverWith(play, "WatchVideoButton");
            play.Do("click WatchVideoButton");
            // The video pays 15 credits and hides its button on this game-over screen.
            Assert.Equal(15, PlayerPrefs.GetInt("GRCredits"));
            string screen = play.Show();
            Assert.Contains("text VideoCreditsEarnedText: 15", screen);
            Assert.DoesNotContain("WatchVideoButton", screen);
            play.Do("click VideoPopupCloseButton");

            // With neither ad service able to fill, the same button leads to the no-ads popup, the
            // button is hidden again, and the credits stay at 15.
            AdColony.hasFill = false;
            Advertisement.hasFill = false;
            GameOverWith(play, "WatchVideoButton");
            play.Do("click WatchVideoButton");
            Assert.Contains("text NoAdsText", play.Show());
            play.Do("click NoAdsCloseButton");
            Assert.DoesNotContain("WatchVideoButton", play.Show());
            Assert.Equal(15, PlayerPrefs.GetInt("GRCredits"));
        }
    }

    [Fact]
    public void PrizeWheelPaysThePrizeUnderThePointer()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("GRCredits", 100)))
        {
            play.StartRun();
            play.Fall();
            play.Do("click SpinTheWheelButton");
            // Opening the wheel costs 25 of the 100 seeded credits, 100 to 75.
            Assert.Equal(75, PlayerPrefs.GetInt("GRCredits"));
            Assert.Contains("text CostText: SPIN FOR 25 CREDITS", play.Show());
            var arrow = GameObject.Find("Arrow").transform;
            var rad = GameObject.Find("Rad").transform;
            for (int spin = 0; spin < 5 && play.Show().Contains("PressButton"); spin++)
            {
                int credits = PlayerPrefs.GetInt("GRCredits"), boosts = PlayerPrefs.GetInt("HeadStartCount");
                // The 310 frames let the wheel stop. WheelValue holds the prize, which is also the
                // name of the wheel segment under Rad.
                play.Do("click PressButton", "frames 310");
                string prize = PlayerPrefs.GetString("WheelValue");
                var segment = Engine.Objects.First(o => o.name == prize && o.transform.parent == rad).transform;
                Vector3 a = arrow.position - rad.position, b = segment.position - rad.position;
                // Both directions are measured from the wheel's centre in the x-y plane, and
                // DeltaAngle takes the shorter way round. Angles of 170 and -170 therefore differ
                // by 20 degrees, not 340, and 20 is within the 23 allowed.
                Assert.True(System.Math.Abs(Mathf.DeltaAngle(Angle(a), Angle(b))) < 23f, prize);
                // A numeric prize pays that many credits. "Boost x N" adds N head starts, because
                // Substring(8) skips the eight characters of "Boost x ", so "Boost x 3" gives 3.
                // Any other prize pays neither.
                int paid = int.TryParse(prize, out int n) ? n : 0;
                int boosted = prize.StartsWith("Boost x ") ? int.Parse(prize.Substring(8)) : 0;
                // Pressing adds only the prize, with no further charge for the spin.
                Assert.Equal(credits + paid, PlayerPrefs.GetInt("GRCredits"));
                Assert.Equal(boosts + boosted, PlayerPrefs.GetInt("HeadStartCount"));
                Assert.StartsWith(prize, Play.Text("ShowText"));
            }
            play.Do("click ExitButton");
            Assert.Contains("TapToStartButton", play.Show());
        }
    }

    /// <summary>
    /// Gives the direction of v in degrees from -180 to 180 in the x-y plane; (0, 1, 0) gives 90.
    /// </summary>
    static float Angle(Vector3 v) { return (float)(System.Math.Atan2(v.y, v.x) * 180 / System.Math.PI); }

    [Fact]
    public void SettingsToggleMusicAndSoundShowCreditsAndLinks()
    {
        // Tutorial 1 is seeded so the menu and its settings appear without the tutorial page.
        using (var play = new Play(p => PlayerPrefs.SetInt("Tutorial", 1)))
        {
            play.Do("click SettingsButton");
            string screen = play.Show();
            Assert.Contains("MusicOnBG, SfxOnButton, TutorialOffButton, FBLoginButton", screen);
            Assert.DoesNotContain("TapToStartButton", screen);
            play.Do("click MusicOnBG", "click SfxOnButton");
            Assert.Equal(0, PlayerPrefs.GetInt("Music"));
            Assert.Equal(0, PlayerPrefs.GetInt("Sfx"));
            // Music off stores 0 and disables the AudioSource on the GameManager object; Music on
            // stores 1 and enables it again.
            Assert.False(GameObject.Find("GameManager").GetComponent<AudioSource>().enabled);
            Assert.Contains("MusicOffButton, SfxOffButton", play.Show());
            play.Do("click MusicOffButton", "click SfxOffButton");
            Assert.Equal(1, PlayerPrefs.GetInt("Music"));
            Assert.True(GameObject.Find("GameManager").GetComponent<AudioSource>().enabled);

            play.Do("click CreditsButton");
            Assert.Contains("text CreditsText", play.Show());
            play.Do("click CreditsBackButton", "click RateUsButton", "click OtherGamesButton");
            Assert.Contains("Opening URL: https://play.google.com/store/apps/details?id=com.example.runner", play.Printed.ToString());
            Assert.Contains("Opening URL: https://play.google.com/store/search?q=pub:Example+Studio", play.Printed.ToString());
            play.Do("click SettingsBackButton");
            Assert.Contains("TapToStartButton", play.Show());
        }
    }

    [Fact]
    public void FacebookLoginBonusInviteShareAndFriendsScores()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("Tutorial", 1)))
        {
            // A cancelled login pays nothing and still asks for the read permissions.
            Facebook.Unity.FB.cancelLogins = 1;
            play.Do("click FbLoginMainMenu");
            Assert.True(Facebook.Unity.FB.IsLoggedIn);
            Assert.Equal(0, PlayerPrefs.GetInt("GRCredits"));
            play.Do("click FbLoginMainMenu");
            // The second login pays the 50-credit bonus.
            Assert.Equal(50, PlayerPrefs.GetInt("GRCredits"));
            Assert.Contains("text PopupCreditsEarnedText: 50", play.Show());
            play.Do("click PopupCloseButton", "click SettingsButton", "click FBLogoutButton");
            Assert.False(Facebook.Unity.FB.IsLoggedIn);
            // A cancelled login from the invite button leaves the settings as they were.
            Facebook.Unity.FB.cancelLogins = 1;
            play.Do("click InviteButton");
            Assert.False(Facebook.Unity.FB.IsLoggedIn);
            Assert.DoesNotContain("FriendsList", play.Show());
            play.Do("click FBLoginButton");
            // Logging in again from the settings pays no second bonus, so the credits stay 50.
            Assert.Equal(50, PlayerPrefs.GetInt("GRCredits"));
            play.Do("click InviteButton");
            // The Facebook graph in this play has no invitable friends, so the list says there are
            // none.
            Assert.Contains("text FriendsList: No friends to invite", play.Show());
            play.Do("click InviteBackButton", "click SettingsBackButton");

            play.StartRun();
            play.Steer(2);
            play.Do("frames 5", "click TapButton", "click TapButton", "frames 20");
            // The game-over posts the score of 2, which the graph's app-wide score list now holds.
            Assert.Contains("\"score\":2", GraphScores());
            play.Do("click ButtonShare", "click ButtonShare");
            // Two clicks of the share button leave 70 credits, 20 above the login bonus.
            Assert.Equal(70, PlayerPrefs.GetInt("GRCredits"));
            Assert.DoesNotContain("FBShareCreditsEarnedText", play.Show());

            play.Do("click ButtonRestart", "frames 3");
            // After the restart, the score posted earlier shows as a friend's score ahead. It is
            // hidden once two landings reach it.
            Assert.Contains("text FriendScoreText: 2", play.Show());
            play.Steer(2);
            Assert.DoesNotContain("FriendScoreText", play.Show());
            // Play.Log is checked for exception text from the whole Facebook sequence.
            Assert.DoesNotContain("Exception", play.Log.ToString());
        }
    }

    static string GraphScores()
    {
        string raw = null;
        // FB.API runs its callback before it returns, so raw is already set when it is read on the
        // next line.
        Facebook.Unity.FB.API("/app/scores", Facebook.Unity.HttpMethod.GET, r => raw = r.RawResult);
        return raw;
    }

    [Fact]
    public void StoreTabsAndTheCharacterAndWorldButtons()
    {
        // Character 2 is being browsed and not bought. World 3 is browsed, bought and in use.
        using (var play = new Play(p => { PlayerPrefs.SetInt("Tutorial", 1); PlayerPrefs.SetInt("CharacterBrowse", 2); PlayerPrefs.SetInt("WorldBrowse", 3); PlayerPrefs.SetInt("World3Bought", 1); PlayerPrefs.SetInt("WorldInUse", 3); }))
        {
            play.Do("click StoreButton");
            string screen = play.Show();
            Assert.Contains("text UpgradeTitle", screen);
            Assert.Contains("UpgradeTab, BuyTab, ShopTab, StoreBackButton", screen);
            play.Do("click BuyTab");
            screen = play.Show();
            Assert.DoesNotContain("UpgradeTitle", screen);
            Assert.Contains("text CharacterNoCreditsOverlay", screen);
            // With no credits, character 2 shows its 500 price, the no-credits overlay and a buy
            // button. World 3 shows the in-use overlay and a use button but no buy button.
            Assert.Contains("text CharacterPriceText: 500", screen);
            Assert.Contains("BuyCharacterButton", screen);
            Assert.Contains("text WorldInUseOverlay", screen);
            Assert.Contains("UseWorldButton", screen);
            Assert.DoesNotContain("BuyWorldButton", screen);

            PlayerPrefs.SetInt("Character2Bought", 1);
            // A Character2Bought flag set directly in PlayerPrefs reaches the store after one
            // frame.
            play.Do("frames 1");
            Assert.Contains("UseCharacterButton", play.Show());
            play.Do("click StoreBackButton");
            Assert.Contains("TapToStartButton", play.Show());

            play.Do("click BuyCreditsButton");
            screen = play.Show();
            Assert.Contains("BuyPack1", screen);
            // The buy-credits button opens the store on the credit packs, without the tabs or the
            // life icons.
            Assert.DoesNotContain("UpgradeTab", screen);
            Assert.DoesNotContain("LifeBlank1Store", screen);
            // After DisableAnimator is sent to Menu, the store button opens the upgrade page with
            // its life icons again rather than the packs.
            play.Do("click StoreBackButton", "send Menu DisableAnimator", "click StoreButton");
            screen = play.Show();
            Assert.DoesNotContain("BuyPack1", screen);
            Assert.Contains("LifeBlank1Store", screen);
        }
    }

    [Fact]
    public void CreditPacksAreListedRefusedAndPaidOnlyByATest()
    {
        using (var play = new Play())
        {
            play.Do("click BuyCreditsButton");
            string screen = play.Show();
            Assert.Contains("text ProductName1: GR2000", screen);
            Assert.Contains("text ProductPrice1: $9.99", screen);
            Assert.Contains("text ProductName4: GR800", screen);
            // The pack names and prices are filled in from the store, and the loading panel is
            // gone.
            Assert.DoesNotContain("LoadingPanel", screen);
            play.Do("click BuyPack2");
            // A purchase from the button is declined and changes neither the credits nor
            // AdsDisable.
            Assert.Contains("declined", play.Printed.ToString());
            Assert.Equal(0, PlayerPrefs.GetInt("GRCredits"));
            Assert.False(PlayerPrefs.HasKey("AdsDisable"));

            // A payment made through TestStore adds 100 credits and disables ads.
            TestStore.Pay("consumable2");
            Assert.Equal(100, PlayerPrefs.GetInt("GRCredits"));
            Assert.Equal(1, PlayerPrefs.GetInt("AdsDisable"));
        }
    }

    [Fact]
    public void LeaderboardAndOneSignInPerLaunch()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Fall();
            play.Do("click ButtonHome", "click PopupGr25CloseButton", "click LeaderboardButton");
            string printed = play.Printed.ToString();
            // Only one sign-in line is printed, even though the game has been to the menu twice. A
            // relaunch adds exactly one more, for two.
            Assert.Single(printed.Split('\n'), l => l.StartsWith("Signed in to Play Games"));
            Assert.Contains("Leaderboards:", printed);
            // The best is 0 because the run fell before any landing.
            Assert.Contains("YOUR_LEADERBOARD_ID: best 0", printed);
            play.Relaunch();
            Assert.Equal(2, play.Printed.ToString().Split('\n').Count(l => l.StartsWith("Signed in to Play Games")));
        }
    }

    [Fact]
    public void BannerUnlessAdsAreDisabled()
    {
        using (var play = new Play())
        {
            play.Do("frames 1");
            Assert.Contains("Banner ad shows", play.Printed.ToString());
            // A reloaded scene shows its own banner once the old one is removed.
            play.StartRun();
            play.Fall();
            play.Do("click ButtonRestart", "frames 1");
            var lines = play.Printed.ToString().Split('\n');
            // The restart reloads the scene: the old banner is removed once and the new scene
            // shows its own, for two shows.
            Assert.Equal(2, lines.Count(l => l.StartsWith("Banner ad shows")));
            Assert.Equal(1, lines.Count(l => l.StartsWith("Banner ad removed")));
        }
        using (var play = new Play(p => PlayerPrefs.SetInt("AdsDisable", 1)))
        {
            play.Do("frames 5");
            // With AdsDisable seeded, no banner shows in the first 5 frames.
            Assert.DoesNotContain("Banner ad shows", play.Printed.ToString());
        }
    }

    [Fact]
    public void AnimationEventsResetCountersCreditsAndMenus()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("Tutorial", 1)))
        {
            // After 61 frames the credits animator is still enabled; DisableCreditsAnimation, sent
            // by hand, turns it off.
            play.Do("click SettingsButton", "click CreditsButton", "frames 61");
            Assert.True(Play.Get<Animator>("CreditsBG").enabled);
            play.Do("send CreditsBG DisableCreditsAnimation");
            Assert.False(Play.Get<Animator>("CreditsBG").enabled);

            play.Do("click CreditsBackButton", "click SettingsBackButton", "send Menu DisableAnimator");
            var menu = Play.Get<Animator>("Menu");
            var camera = Play.Get<Animator>("Main Camera");
            // DisableAnimator on Menu leaves both the menu and the camera animators in their
            // default state, with the back, reset and left flags cleared.
            Assert.True(menu.GetBool("default") && !menu.GetBool("back") && !menu.GetBool("left"));
            Assert.True(camera.GetBool("default") && !camera.GetBool("reset") && !camera.GetBool("left"));

            var coins = Play.Get<Animator>("CoinAnimation");
            // "added" is set first so the test can see DisableCoin clear it and set "reset". The
            // same event sent to HealthAnimation also sets its "reset".
            coins.SetBool("added", true);
            play.Do("send CoinAnimation DisableCoin", "send HealthAnimation DisableCoin");
            Assert.True(coins.GetBool("reset") && !coins.GetBool("added"));
            Assert.True(Play.Get<Animator>("HealthAnimation").GetBool("reset"));
        }
    }
}
