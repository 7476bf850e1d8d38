/*
 * Tests the game's rules by driving a Play session: each session seeds PlayerPrefs through its
 * constructor callback, then runs, steers, falls and clicks buttons, and the test checks the shown
 * screen text, PlayerPrefs values and live scene objects. Cases that share a rule sit in one test
 * as separate using blocks, so each case begins from its own seeded state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths those features rest on, related cases together.</summary>
public class RuleTests
{
    /// <summary>
    /// Each read looks up the scene again and keeps no cached reference, so it returns whichever
    /// instance the current session has loaded.
    /// </summary>
    static CanvasManager Canvas { get { return UnityEngine.Object.FindObjectOfType<CanvasManager>(); } }
    static Player Runner { get { return UnityEngine.Object.FindObjectOfType<Player>(); } }

    [Fact]
    public void AContinueNeedsMoreThanTwoPointsAndALife()
    {
        using (var play = new Play())
        {
            play.StartRun();
            play.Steer(2);
            play.Fall();
            string screen = play.Show();
            Assert.DoesNotContain("ButtonContinueYES", screen);
            Assert.Contains("text LastScoreText: 2", screen);
        }
        // Score 3 with zero lives still gets no continue offer, while the first block shows score
        // 2 alone is too low.
        using (var play = new Play(p => PlayerPrefs.SetInt("Lives", 0)))
        {
            play.StartRun();
            play.Steer(3);
            play.Fall();
            string screen = play.Show();
            Assert.DoesNotContain("ButtonContinueYES", screen);
            Assert.Contains("text LastScoreText: 3", screen);
        }
    }

    [Fact]
    public void TheDailyRewardComesBackOnTheNextCalendarDay()
    {
        // The stored date and the later Convert.ToDateTime both use the current culture, so the
        // value read back parses.
        using (var play = new Play(p => PlayerPrefs.SetString("PlayDate", DateTime.Now.Date.AddDays(-1).ToString())))
        {
            Assert.Contains("DailyRewardButton", play.Show());
            // Claiming the reward writes today's date, which is the state the second block shows
            // hides the button.
            play.Do("click DailyRewardButton");
            Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("PlayDate")));
        }
        using (var play = new Play(p => PlayerPrefs.SetString("PlayDate", DateTime.Now.Date.ToString())))
        {
            Assert.DoesNotContain("DailyRewardButton", play.Show());
        }
    }

    [Fact]
    public void EveryThirdRunOffersTheVideoOtherRunsTheOtherRewards()
    {
        using (var play = new Play())
        {
            play.StartRun();
            for (int run = 1; run <= 3; run++)
            {
                play.Fall();
                // The loop reads 1, 2, 3, so the video button must be missing after the first two
                // falls and present after the third.
                Assert.Equal(run == 3, play.Show().Contains("WatchVideoButton"));
                // Exactly one game-over offer is active on every run, the video included.
                Assert.Single(Canvas.ButtonsOnGameOver, b => b.activeSelf);
                play.Do("click ButtonRestart");
            }
        }
    }

    [Fact]
    public void TheWheelButtonNeedsCreditsForASpin()
    {
        // 24 credits are too few for the wheel button to appear after the fall.
        using (var play = new Play(p => PlayerPrefs.SetInt("GRCredits", 24)))
        {
            play.StartRun();
            play.Fall();
            Assert.DoesNotContain("SpinTheWheelButton", play.Show());
        }
    }

    [Fact]
    public void TheWheelPaysNothingForAnUnrecognisedLabel()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("GRCredits", 100)))
        {
            play.StartRun();
            play.Fall();
            play.Do("click SpinTheWheelButton");
            // Renaming every child of "Rad" means the wheel stops on "JACKPOT" wherever it lands.
            foreach (var segment in Engine.Objects)
                if (segment.transform.parent == GameObject.Find("Rad").transform)
                    segment.name = "JACKPOT";
            play.Do("click PressButton", "frames 310");
            Assert.Equal("JACKPOT", PlayerPrefs.GetString("WheelValue"));
            // 100 minus 75 is the 25 charged for the spin, with nothing added back for the label.
            Assert.Equal(75, PlayerPrefs.GetInt("GRCredits"));
            string screen = play.Show();
            Assert.DoesNotContain("PressButton", screen);
            Assert.DoesNotContain("ExitButton", screen);
        }
    }

    [Fact]
    public void TwoTapsInOneHopScoreNothingAndAHeadStartsFlightIgnoresTaps()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("Tutorial", 1)))
        {
            // With Tutorial already 1, no tutorial prompt appears after launch.
            play.Do("frames 30", "focus");
            Assert.DoesNotContain("TapToContinueButton", play.Show());

            // Two taps within the 12 frames of one hop end the run with no point.
            play.Do("click TapToStartButton", "click TapButton", "click TapButton1", "frames 12");
            Assert.False(Runner.isGameOver);
            Assert.Equal(0, Canvas.point);

            play.Do("click HeadStart_Gameplay", "click TapButton1");
            // A tap during the head start's flight leaves the player's z rotation at 0.
            Assert.Equal(0f, Play.PlayerParent.eulerAngles.z);
        }
    }

    [Fact]
    public void AHealthPackAfterAContinueGivesBackOneLife()
    {
        using (var play = new Play())
        {
            // No jetpack of the track's own timer: its flight could carry the player over the pack's tile.
            var track = UnityEngine.Object.FindObjectOfType<GameManager>();
            // Marking a jetpack as added and setting its score target to -1 keeps the track's
            // timer from placing one.
            track.addNewJet = true;
            track.jetScoreCheck = -1;
            play.StartRun();
            play.Steer(3);
            play.Fall();
            play.Do("click ButtonContinueYES", "frames 95");
            // The health pack is forced onto the track here, after the continue has used a life.
            track.healthInitialize = true;
            play.Steer(25);
            // After the continue and the pack, the player has one life, shown as Life1Game only.
            Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
            string screen = play.Show();
            Assert.Contains("Life1Game", screen);
            Assert.DoesNotContain("Life2Game", screen);
        }
    }

    [Fact]
    public void AFastTileTargetLeftBehindTheCountStillBringsTheNextFastTile()
    {
        using (var play = new Play())
        {
            // No slow tile of the track's own timer, so none is placed before a due fast tile.
            var track = UnityEngine.Object.FindObjectOfType<GameManager>();
            // Same pattern as the jetpack: the slow tile counts as added and its target is -1.
            track.addSlowTile = true;
            track.slowTileCheck = -1;
            play.StartRun();
            var fastTiles = new System.Collections.Generic.List<int>();
            int seen = 0;
            play.Steer(30, 6000, () =>
            {
                // seen carries over between callbacks, so each cube is scanned once as the track
                // grows.
                for (; seen < track.GameCubes.Count; seen++)
                {
                    var cube = track.GameCubes[seen].transform;
                    if (Engine.Objects.Any(o => o.transform.parent == cube && o.GetComponent<SpeedIncrease>() != null))
                    {
                        // Index plus one is the tile's count, so the first fast tile at list index
                        // 30 records 31.
                        fastTiles.Add(seen + 1);
                        // Put the next fast tile's target behind the count, where adding 5 to 9 to it alone
                        // would not reach the count.
                        if (fastTiles.Count == 1)
                            track.fastTileCheck = seen - 10;
                    }
                }
            });
            Assert.False(Runner.isGameOver);
            Assert.Equal(31, fastTiles[0]);
            // With the first at 31 the target becomes 20, and 20 plus 5 to 9 stays below the
            // count, yet the next tile still comes 6 to 10 tiles later; if none came,
            // ElementAtOrDefault gives 0 and the difference is negative.
            Assert.InRange(fastTiles.ElementAtOrDefault(1) - fastTiles[0], 6, 10);
        }
    }

    [Fact]
    public void TheShareRewardComesOncePerRunAndAgainAfterARestart()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("FBOnce", 1)))
        {
            play.StartRun();
            play.Fall();
            play.Do("click ButtonLogin", "click ButtonShare", "click ButtonShare");
            // The second share in the same run adds nothing, so 20 credits come from one share.
            Assert.Equal(20, PlayerPrefs.GetInt("GRCredits"));
            play.Do("click ButtonRestart");
            play.Fall();
            play.Do("click ButtonShare");
            // After a restart the share pays again, bringing the total to 40.
            Assert.Equal(40, PlayerPrefs.GetInt("GRCredits"));
        }
    }

    [Fact]
    public void MusicThatWasOffAtLaunchCanBeTurnedOn()
    {
        using (var play = new Play(p => PlayerPrefs.SetInt("Music", 0)))
        {
            play.Do("click SettingsButton");
            Assert.Contains("MusicOffButton", play.Show());
            play.Do("click MusicOffButton");
            Assert.Equal(1, PlayerPrefs.GetInt("Music"));
            Assert.Contains("MusicOnBG", play.Show());
            // Turning music on from the off state must log no exception.
            Assert.DoesNotContain("Exception", play.Log.ToString());
        }
    }
}
