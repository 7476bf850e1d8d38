// The start: plays the part of Unity's player. It registers the scene as the level, loads it, and turns a person's
// typed commands (one a line on standard input) into frames and taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed by Main at start, and by Run when a command is unknown or lacks a word or a valid
    /// number.
    /// </summary>
    public const string Usage = "commands: frames N | click NAME | axis NAME VALUE | focus | send NAME METHOD | show | quit";

    // The scripts' methods that the game's animation clips call by name; `send` calls no other.
    static readonly string[] AnimationEvents = { "DisableAnimator", "DisableCoin", "DisableCreditsAnimation" };

    public static void Main()
    {
        Launch();
        Console.WriteLine("The game is running. " + Usage);
        string line;
        // All work happens in Run. The loop ends at end of input, when ReadLine gives null, or
        // when Run returns false for quit. Either way it falls through to PlayerPrefs.Save.
        while ((line = Console.ReadLine()) != null && Run(line, Console.Out))
        {
        }
        PlayerPrefs.Save();
    }

    // Loads the scene and runs its first frame, as Unity does when the app opens.
    public static void Launch()
    {
        // Scene.Build is set as the level before LoadLevel is called. The extra Frame after
        // loading means the first typed command meets a scene that has already run a frame.
        Engine.SetLevel(Scene.Build);
        Engine.LoadLevel();
        Engine.Frame();
    }

    // Carries out one command; false for quit. A command missing a word or a number prints the usage.
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // rest keeps everything after the command word, inner spaces included, so a name with a
        // space works: "click Main Camera" gives rest "Main Camera". send and axis read single
        // words instead.
        string rest = words.Length > 1 ? line.Trim().Substring(command.Length).Trim() : "";
        // Minimum word count: frames and click need 2, axis and send need 3, everything else needs
        // 1. So "axis Horizontal" has 2 words and prints the usage.
        int needed = command == "frames" || command == "click" ? 2 : command == "axis" || command == "send" ? 3 : 1;
        int count = 0;
        float value = 0;
        // frames parses all of rest, so "frames 10 x" fails. axis parses only the third word, with
        // the invariant culture, so "0.5" reads the same on any locale.
        if (words.Length < needed || (command == "frames" && !int.TryParse(rest, out count))
            || (command == "axis" && !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value)))
        {
            output.WriteLine(Usage);
            return true;
        }
        switch (command)
        {
            case "frames":
                Engine.Frames(count);
                break;
            case "click":
                Click(rest, output);
                break;
            case "axis":
                // Unlike click, focus and send, no frame runs here.
                Engine.SetAxis(words[1], value);
                break;
            case "focus":
                Engine.Focus(true);
                Engine.Frame();
                break;
            case "send":
                // GameObject.Find matches only active objects, hence the wording of the message
                // below.
                var target = GameObject.Find(words[1]);
                if (!AnimationEvents.Contains(words[2]))
                    output.WriteLine(words[2] + " is no animation event");
                else if (target == null)
                    output.WriteLine("no active object named " + words[1]);
                else
                {
                    target.SendMessage(words[2]);
                    Engine.Frame();
                }
                break;
            case "show":
                Show(output);
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                output.WriteLine(Usage);
                break;
        }
        return true;
    }

    static void Click(string name, TextWriter output)
    {
        // The first match in Engine.Objects wins. A button on a slid-away panel or under an
        // inactive parent is skipped as not on screen.
        var target = Engine.Objects.FirstOrDefault(o => o.name == name && o.GetComponent<Button>() != null && OnScreen(o));
        if (target == null)
        {
            output.WriteLine("no button " + name + " on screen");
            return;
        }
        var button = target.GetComponent<Button>();
        // A disabled button is reported and no frame runs.
        if (!button.enabled)
        {
            output.WriteLine("button " + name + " is not enabled");
            return;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            // An exception from a listener is handed to Engine.Report so the command loop goes on;
            // the frame after it still runs.
            Engine.Report(button, "onClick", e);
        }
        Engine.Frame();
    }

    // Active, and not on a side panel that the menu's animator has slid away.
    public static bool OnScreen(GameObject o)
    {
        if (!o.activeInHierarchy)
            return false;
        // With no Menu, or no Animator on it, left and right are both false: side panels count as
        // hidden and the start menu as shown.
        var menu = GameObject.Find("Menu")?.GetComponent<Animator>();
        bool left = menu != null && menu.GetBool("left"), right = menu != null && menu.GetBool("right");
        // Walks from the object itself up to the root, so any hidden panel among its ancestors
        // hides it. With left true, anything under StartMenu is off screen.
        for (var t = o.transform; t != null; t = t.parent)
        {
            if ((t.name == Scene.LeftPanel && !left) || (t.name == Scene.RightPanel && !right) || (t.name == Scene.CenterPanel && (left || right)))
                return false;
        }
        return true;
    }

    // The track's tiles, the start platform among them, in the order the player meets them.
    public static List<GameObject> Track(GameManager game)
    {
        // Destroyed or missing tiles compare equal to null and are dropped; CubeStart is dropped
        // too when Find returns null. Sorting by z ascending gives the running order.
        return game.GameCubes.Where(c => c != null).Append(GameObject.Find("CubeStart")).Where(c => c != null)
            .OrderBy(c => c.transform.position.z).ToList();
    }

    public static void Show(TextWriter output)
    {
        var screen = Engine.Objects.Where(OnScreen).ToList();
        foreach (var o in screen)
        {
            var text = o.GetComponent<Text>();
            // Disabled or empty texts are skipped, and newlines become " / " to keep each text on
            // one line.
            if (text != null && text.enabled && text.text.Length > 0)
                output.WriteLine("text " + o.name + ": " + text.text.Replace("\n", " / "));
        }
        // Disabled buttons are still listed, marked, since click refuses them.
        output.WriteLine("buttons: " + string.Join(", ", screen.Where(o => o.GetComponent<Button>() != null)
            .Select(o => o.name + (o.GetComponent<Button>().enabled ? "" : " (not enabled)"))));
        output.WriteLine("icons: " + string.Join(", ", screen.Where(o => o.GetComponent<Image>() != null && o.GetComponent<Image>().enabled).Select(o => o.name)));
        var canvas = UnityEngine.Object.FindObjectOfType<CanvasManager>();
        var game = UnityEngine.Object.FindObjectOfType<GameManager>();
        // The player line is printed only while the canvas reports running and a GameManager
        // exists.
        if (canvas != null && canvas.running && game != null)
        {
            var parent = GameObject.Find("PlayerParent").transform;
            float z = parent.position.z;
            var track = Track(game);
            var under = UnityEngine.Object.FindObjectOfType<Player>().TileBelow();
            // IndexOf gives -1 when the tile below is not in the track, and Skip(-1) skips
            // nothing, so the list then starts at the first tile. Otherwise it is that tile and
            // the next five.
            var tiles = track.Skip(track.IndexOf(under)).Take(6)
                .Select(c => string.Format(CultureInfo.InvariantCulture, "z {0:F2} angle {1:F0}", c.transform.position.z, c.transform.eulerAngles.z));
            // Speed is the MoveForward sensitivity on PlayerParent, rounded to a whole number;
            // angles are euler z in degrees.
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "player: z {0:F2} angle {1:F0} speed {2:F0}; tiles from the one under the player: {3}",
                z, parent.eulerAngles.z, parent.GetComponent<MoveForward>().sensitivity, string.Join("; ", tiles)));
        }
    }
}
