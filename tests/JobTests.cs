using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One short test for each job of the design, played through the start's scene and commands.</summary>
public class JobTests
{
    static CanvasManager Canvas { get { return Object.FindObjectOfType<CanvasManager>(); } }
    static Player Runner { get { return Object.FindObjectOfType<Player>(); } }

    [Fact]
    public void Job01_LaunchShowsTheMenuAndKeepsWhatWasSaved()
    {
        using (var play = new Play())
        {
            string screen = play.Show();
            Assert.Contains("text GRCreditsMenuScreen: 0", screen);
            Assert.Contains("text HeadStartCountMainMenu: 5", screen);
            Assert.Contains("text TipsText: TIP:", screen);
            Assert.Contains("icons: LifeBlank1Menu, Life1Menu", screen);
            Assert.Equal(new[] { 1, 1, 5, 0 }, new[] { "Lives", "LifeSlots", "HeadStartCount", "GRCredits" }.Select(k => PlayerPrefs.GetInt(k)));

            PlayerPrefs.SetInt("Lives", 2);
            PlayerPrefs.SetInt("LifeSlots", 3);
            PlayerPrefs.SetInt("GRCredits", 120);
            PlayerPrefs.SetInt("HeadStartCount", 4);
            PlayerPrefs.SetInt("BESTSCORE", 17);
            PlayerPrefs.SetInt("PlayCount", 6);
            play.Relaunch();
            screen = play.Show();
            Assert.Contains("text BestScoreText: BESTSCORE: 17", screen);
            Assert.Contains("text RunsText: TOTAL RUNS: 6", screen);
            Assert.Contains("text GRCreditsMenuScreen: 120", screen);
            Assert.Contains("text HeadStartCountMainMenu: 4", screen);
            Assert.Contains("icons: LifeBlank1Menu, LifeBlank2Menu, LifeBlank3Menu, Life1Menu, Life2Menu", screen);
        }
    }

    [Fact]
    public void Job02_ARunScoresGoodLandingsAndAWrongTapEndsIt()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(2);
            Assert.Equal(2, Canvas.point);
            Assert.Contains("text ScoreGameScreen: 2", play.Show());
            Assert.Same(Runner.hitTile, Object.FindObjectOfType<GameManager>().GameCubes[1]);

            // A wrong tap: away from the tile the player stands on, with no tile there.
            play.Do("frames 5", "click TapButton", "click TapButton", "frames 20");
            Assert.True(Runner.isGameOver);
            string screen = play.Show();
            Assert.Contains("text LastScoreText: 2", screen);
            Assert.Contains("ButtonRestart", screen);
        }
    }

    [Fact]
    public void Job02_TheTrackSpawnsAheadAndIsRemovedBehind()
    {
        using (var play = new Play())
        {
            var track = Object.FindObjectOfType<GameManager>();
            play.Do("frames 90");
            Assert.Equal(21, track.transform.childCount);
            play.StartRun();
            play.Steer(8);
            Assert.Contains(track.GameCubes, c => c == null);
            Assert.True(track.GameCubes.Count > 21);
            Assert.True(track.transform.childCount <= 21);
        }
    }

    [Fact]
    public void Job03_TutorialPageEndsWithDoneAndSettingsTurnItOnAndOff()
    {
        using (var play = new Play())
        {
            play.Do("click TapToStartButton");
            string screen = play.Show();
            Assert.Contains("text pageLR: TUTORIAL", screen);
            Assert.Contains("buttons: DoneButton", screen);
            play.Do("click DoneButton");
            Assert.Contains("buttons: TapButton, TapButton1", play.Show());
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
    public void Job04_PickupsGiveCreditsBoostAndLife()
    {
        using (var play = new Play(p => { PlayerPrefs.SetInt("LifeSlots", 3); }))
        {
            var track = Object.FindObjectOfType<GameManager>();
            // The next tiles the track spawns carry a coin, a health pack and a jetpack.
            foreach (var mark in new System.Action[] { () => track.coinInitialize = true, () => track.healthInitialize = true, () => track.jetInitialize = true })
            {
                int spawned = track.GameCubes.Count;
                mark();
                while (track.GameCubes.Count == spawned)
                    play.Do("frames 1");
            }
            play.StartRun();
            bool boosted = false;
            play.Steer(5, eachFrame: () => boosted |= Runner.boosterOn);
            Assert.Equal(1, PlayerPrefs.GetInt("GRCredits"));
            Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
            Assert.True(boosted);
            Assert.Contains("Life2Game", play.Show());
        }
    }

    [Fact]
    public void Job04_SlowAndFastTilesChangeTheSpeedUntilTheNextNormalTile()
    {
        using (var play = new Play())
        {
            var speeds = new System.Collections.Generic.List<float>();
            play.StartRun();
            play.Steer(60, 6000, () =>
            {
                float speed = Play.PlayerParent.GetComponent<MoveForward>().sensitivity;
                if (speeds.Count == 0 || speeds[speeds.Count - 1] != speed)
                    speeds.Add(speed);
            });
            Assert.Equal(4f, PlayerPrefs.GetFloat("Speed"));
            Assert.Contains(2f, speeds);
            Assert.Contains(6f, speeds);
            Assert.Equal(4f, speeds[speeds.Count - 1]);
        }
    }

    [Fact]
    public void Job05_HeadStartSpendsOneAndBoosts()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Do("click HeadStart_Gameplay");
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
            Assert.Equal(Runner.hitTile.transform.eulerAngles.z, Play.PlayerParent.eulerAngles.z, 1);
            play.Steer(1);
            Assert.False(Runner.isGameOver);
        }
    }

    [Fact]
    public void Job06_ContinueSpendsALifeAndResumesAtTheLastGoodTile()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(3);
            GameObject lastGood = Runner.hitTile;
            play.Fall();
            string screen = play.Show();
            Assert.Contains("text ContinueText: YOU HAVE      Life", screen);
            Assert.Contains("text LivesText: 1", screen);
            play.Do("click ButtonContinueYES");
            Assert.Equal(0, PlayerPrefs.GetInt("Lives"));
            Assert.Equal(lastGood.transform.position.z, Play.PlayerParent.position.z, 2);
            Assert.Equal(lastGood.transform.eulerAngles.z, Play.PlayerParent.eulerAngles.z, 1);
            Assert.Contains("text Countdown3: 3", play.Show());
            Assert.True(Runner.isGameOver);
            play.Do("frames 95");
            Assert.False(Runner.isGameOver);
            Assert.Contains("TapButton1", play.Show());
            play.Steer(1);
            Assert.Equal(4, Canvas.point);
        }
    }

    [Fact]
    public void Job06_NoGoesToGameOverAndTheLifePageVideoContinues()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(3);
            play.Fall();
            play.Do("click LifePageAds");
            Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
            play.Do("frames 95");
            Assert.False(Runner.isGameOver);

            play.Fall();
            play.Do("click ButtonContinueNO");
            Assert.Contains("text LastScoreText: 3", play.Show());
            Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
        }
    }

    [Fact]
    public void Job07_GameOverShowsScoresRewardWheelAndReportsTheScore()
    {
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
            Assert.Single(Canvas.ButtonsOnGameOver, b => b.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("BESTSCORE"));

            Assert.Equal("", play.Do("click ButtonHome", "click PopupGr25CloseButton"));
            Assert.Contains("text RunsText: TOTAL RUNS: 1", play.Show());
            play.Do("click LeaderboardButton");
            Assert.Contains("YOUR_LEADERBOARD_ID: best 2", play.Printed.ToString());
        }
    }

    [Fact]
    public void Job08_FocusPausesARunAndTheCountdownResumesIt()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(1);
            play.Do("focus");
            float z = Play.PlayerParent.position.z;
            Assert.Contains("TapToContinueButton", play.Show());
            play.Do("frames 30");
            Assert.Equal(z, Play.PlayerParent.position.z);
            play.Do("click TapToContinueButton", "frames 95");
            Assert.DoesNotContain("TapToContinueButton", play.Show());
            Assert.False(Runner.isGameOver);
            play.Steer(1);
            Assert.Equal(2, Canvas.point);
        }
    }

    [Fact]
    public void Job09_RestartRunsAgainAndHomeShowsTheMenu()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("Tutorial", 1)))
        {
            play.Do("click TapToStartButton");
            play.Fall();
            play.Do("click ButtonRestart");
            Assert.True(Canvas.running);
            Assert.Contains("TapButton, TapButton1", play.Show());

            play.Fall();
            play.Do("click ButtonHome");
            Assert.Contains("Interstitial ad shows", play.Printed.ToString());
            Assert.Contains("text PopupGr25Text: WELCOME BACK: +25 CREDITS", play.Show());
            Assert.Equal(25, PlayerPrefs.GetInt("GRCredits"));
            play.Do("click PopupGr25CloseButton");
            Assert.Contains("TapToStartButton", play.Show());

            play.Do("click TapToStartButton");
            play.Fall();
            play.Do("click ButtonHome");
            Assert.Contains("TapToStartButton", play.Show());
            Assert.Equal(25, PlayerPrefs.GetInt("GRCredits"));
        }
    }

    [Fact]
    public void Job10_DailyRewardOncePerDay()
    {
        using (var play = new Play())
        {
            play.Do("click DailyRewardButton");
            Assert.Equal(25, PlayerPrefs.GetInt("GRCredits"));
            Assert.Contains("text DailyRewardText", play.Show());
            play.Do("click DailyCloseButton");
            Assert.DoesNotContain("DailyRewardButton", play.Show());
            play.Relaunch();
            Assert.DoesNotContain("DailyRewardButton", play.Show());
        }
    }
}
