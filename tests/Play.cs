using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game for one test: statics as at a new launch, empty preferences in a file of its own, the
/// scene the start builds, and the start's own commands. What the game prints is kept for the test to read.
/// </summary>
public sealed class Play : IDisposable
{
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    public readonly StringWriter Printed = new StringWriter(), Log = new StringWriter();
    public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    public Play(Action<Play> before = null)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        ResetStatics();
        Console.SetOut(Printed);
        Console.SetError(Log);
        before?.Invoke(this);
        Program.Launch();
    }

    // Every static field of the engine, the services and the game as it was when the process began: statics stay
    // for the whole life of an app, so each test's launch starts from them again.
    static Dictionary<FieldInfo, object> launchStatics;

    static void ResetStatics()
    {
        if (launchStatics == null)
        {
            launchStatics = new Dictionary<FieldInfo, object>();
            foreach (var type in new[] { typeof(GameObject).Assembly, typeof(CanvasManager).Assembly }.SelectMany(a => a.GetTypes()))
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
                        launchStatics[f] = Fresh(f.GetValue(null));
        }
        foreach (var pair in launchStatics)
            pair.Key.SetValue(null, Fresh(pair.Value));
    }

    // A new copy of a collection or random generator, so what one launch adds is not seen by the next.
    static object Fresh(object value)
    {
        if (value is System.Random)
            return new System.Random();
        return value is ICollection && !(value is Array) ? Activator.CreateInstance(value.GetType(), value) : value;
    }

    /// <summary>The app closes (preferences saved) and opens again, as a player would relaunch it.</summary>
    public void Relaunch()
    {
        PlayerPrefs.Save();
        ResetStatics();
        Program.Launch();
    }

    /// <summary>Runs the start's commands, one a line, and gives back what they answered.</summary>
    public string Do(params string[] commands)
    {
        var answer = new StringWriter();
        foreach (var c in commands)
            Program.Run(c, answer);
        return answer.ToString();
    }

    public string Show() { return Do("show"); }

    public static T Get<T>(string name) where T : class
    {
        return Engine.Objects.First(o => o.name == name).GetComponent<T>();
    }

    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    public static Transform PlayerParent { get { return GameObject.Find("PlayerParent").transform; } }

    /// <summary>Starts a run past the tutorial, with the tap buttons on screen.</summary>
    public void StartRun()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        Assert.Equal("", Do("click TapToStartButton"));
    }

    /// <summary>
    /// Plays frame by frame as a careful player: a tap toward the next tile's angle shortly before the player reaches
    /// it, so the hop lands there. Stops after the given number of good landings, or when the run ends.
    /// </summary>
    public void Steer(int landings, int maxFrames = 3000, Action eachFrame = null)
    {
        var canvas = UnityEngine.Object.FindObjectOfType<CanvasManager>();
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        var game = UnityEngine.Object.FindObjectOfType<GameManager>();
        int goal = canvas.point + landings;
        for (int i = 0; i < maxFrames && canvas.point < goal && !player.isGameOver; i++)
        {
            var tiles = Program.Track(game);
            float z = PlayerParent.position.z;
            var here = player.TileBelow();
            var next = tiles.FirstOrDefault(c => c.transform.position.z > here.transform.position.z);
            float edge = next == null ? float.MaxValue : (here.transform.position.z + next.transform.position.z) / 2;
            float speed = PlayerParent.GetComponent<MoveForward>().sensitivity;
            float turn = next == null ? 0 : Mathf.DeltaAngle(PlayerParent.eulerAngles.z, next.transform.eulerAngles.z);
            if (Math.Abs(turn) > 1 && z > edge - speed * player.hopTime / 2 && !player.boosterOn)
                Do(turn > 0 ? "click TapButton1" : "click TapButton");
            else
                Do("frames 1");
            eachFrame?.Invoke();
        }
    }

    /// <summary>Runs frames until the run ends, tapping nothing.</summary>
    public void Fall()
    {
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        for (int i = 0; i < 600 && !player.isGameOver; i++)
            Do("frames 1");
        Do("frames 15");
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
        File.Delete(PrefsPath);
    }
}
