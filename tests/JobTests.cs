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
}
