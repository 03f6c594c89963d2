// The start: stands in for Unity's player. It registers the scenes and prefabs, calls the
// [RuntimeInitializeOnLoadMethod] methods, loads scene 0 and runs the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayer
{
    /// <summary>Where PlayerPrefs are kept when SICKGAME_PREFS does not say.</summary>
    public const string DefaultPrefsFile = "PlayerPrefs.txt";
    /// <summary>
    /// Receives every line the player prints: Console.WriteLine from Main, or the caller's own sink
    /// when Launch is called directly.
    /// </summary>
    readonly Action<string> output;

    GamePlayer(Action<string> output) { this.output = output; }

    /// <summary>A new launch of the game, with fresh engine and stand-in state, as a new process would have.</summary>
    public static GamePlayer Launch(string prefsFile, Action<string> output)
    {
        var player = new GamePlayer(output);
        Engine.NewLaunch();
        Engine.Output = output;
        Prime31.GoogleIABManager.Clear();
        Prime31.GoogleIAB.Clear();
        Facebook.Unity.FB.Clear();
        GoogleAnalytics.instance = null;
        iabWrapper.g_inst = null;
        QuitGame.instance = null;
        SickGame.gametype = GameType.DailyTest;
        SickGame.showAD = false;
        SickGame.aSource = null;
        PlayerPrefs.Open(prefsFile);
        // Scenes and prefabs are registered before the initializers and the first scene load, so
        // whatever those look up already exists. Scenes.Register adds Logo first in its build
        // order, so LoadScene(0) starts at Logo.
        Scenes.Register();
        Prefabs.Register();
        Engine.RunInitializers(typeof(SickGame).Assembly);
        Engine.LoadScene(0);
        return player;
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>Runs one typed command; false when the player has ended.</summary>
    public bool Execute(string line)
    {
        // Splits on the first space into at most two parts: "click Btn_Start" gives "click" and
        // "Btn_Start", and a blank line gives no parts and returns without running a frame.
        var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return !Quit;
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) { output("usage: wait SECONDS"); break; }
                // Turns seconds into a frame count by dividing by Engine.FrameTime and rounding. A
                // zero or negative wait runs no frame, and the loop stops early once a quit is
                // requested.
                for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0 && !Quit; i--) Engine.Frame();
                break;
            case "click": Click(arg); break;
            case "key":
                Input.PressKey(arg);
                // One frame after the press lets scripts read the key in their Update.
                Engine.Frame();
                break;
            case "look": Look(); break;
            case "prefs":
                foreach (var p in PlayerPrefs.All) output(p.Key + " = " + p.Value);
                break;
            case "load":
                // An unknown name is reported and nothing is loaded; a known one loads and then
                // runs one frame so the new scene's scripts start.
                if (Engine.SceneIndex(arg) < 0) { output("load: no scene named " + arg); break; }
                Engine.LoadScene(Engine.SceneIndex(arg));
                Engine.Frame();
                break;
            // Returns false straight away, without a frame and without setting Engine's quit
            // request.
            case "quit": return false;
            default: output("commands: wait S, click NAME, key NAME, look, prefs, load NAME, quit"); break;
        }
        return !Quit;
    }

    static IEnumerable<GameObject> Live()
    {
        // Copies the engine's list first, so the filter walks a snapshot. Destroyed objects and
        // objects inactive in the hierarchy are left out.
        return Engine.objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy);
    }

    static bool Clickable(GameObject go)
    {
        var collider = go.GetComponent<Collider>();
        // An object with no collider counts as clickable; one whose collider is disabled does not.
        return collider == null || collider.enabled;
    }

    void Click(string name)
    {
        var matches = Live().Where(g => g.name == name).ToList();
        // Takes the first clickable live object with that name. The two messages tell "none on
        // screen" apart from "only ones with a disabled collider".
        var target = matches.FirstOrDefault(Clickable);
        if (target == null)
        {
            output(matches.Count == 0 ? "click: nothing named " + name + " is on screen" : "click: " + name + " does not take a tap now");
            return;
        }
        var at = target.transform.position;
        // Treats the object's position as an offset from the screen centre: position (0, 0) taps
        // at (width / 2, height / 2).
        Input.Tap(new Vector2(at.x + Screen.width / 2f, at.y + Screen.height / 2f));
        // DontRequireReceiver lets objects without an OnClick method take the tap without an
        // error. The frame after it runs whatever the click started.
        target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }

    void Look()
    {
        output("scene " + SceneManager.GetActiveScene().name);
        foreach (var go in Live())
        {
            foreach (var label in go.GetComponents<UILabel>())
                if (label.enabled && !string.IsNullOrEmpty(label.text)) output("label " + go.name + ": " + label.text.Replace("\n", "\\n"));
            foreach (var sprite in go.GetComponents<UISprite>())
                if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) output("sprite " + go.name + ": " + sprite.spriteName);
            var collider = go.GetComponent<Collider>();
            // Only an enabled collider makes an object a "button" here, the same test Clickable
            // uses, so buttons that Click refuses are not listed.
            if (collider != null && collider.enabled) output("button " + go.name);
        }
    }

    public static void Main(string[] args)
    {
        string prefs = Environment.GetEnvironmentVariable("SICKGAME_PREFS");
        // An unset or empty SICKGAME_PREFS falls back to DefaultPrefsFile.
        var player = Launch(string.IsNullOrEmpty(prefs) ? DefaultPrefsFile : prefs, Console.WriteLine);
        string line;
        // Reads until end of input or until Execute returns false after quit or a quit request.
        while ((line = Console.ReadLine()) != null)
            if (!player.Execute(line)) break;
    }
}
