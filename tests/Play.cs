using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the start as a player would, with its own PlayerPrefs file.</summary>
public sealed class Play : IDisposable
{
    public readonly List<string> Output = new List<string>();
    public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "sickgame-test-" + Guid.NewGuid().ToString("N") + ".txt");
    GamePlayer player;

    public Play(params string[] prefs)
    {
        File.WriteAllLines(PrefsFile, prefs.Select(p => p.Contains('\t') ? p : p.Replace("=", "\tint\t")));
        Launch();
    }

    /// <summary>A new start with the same PlayerPrefs file.</summary>
    public void Launch() { player = GamePlayer.Launch(PrefsFile, Output.Add); }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public List<string> Run(params string[] commands)
    {
        int from = Output.Count;
        foreach (var c in commands) player.Execute(c);
        return Output.Skip(from).ToList();
    }

    public static readonly string[] PastFirstLaunch = { "Sick_FirstPlay=1" };

    /// <summary>From the start to the menu taking clicks.</summary>
    public static Play InMenu(params string[] prefs)
    {
        var play = new Play(PastFirstLaunch.Concat(prefs).ToArray());
        play.Run("wait 11", "wait 7");
        return play;
    }

    public static string Today { get { return "Sick_DailyTestDate\tstring\t" + DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss"); } }

    /// <summary>From the menu: starts the selected test and opens it with its touch screen.</summary>
    public List<string> StartTest() { return Run("click Btn_Start", "wait 9", "click TouchToStart", "wait 3"); }

    /// <summary>Answers each question with the given button (1..3), then waits for the result screen.</summary>
    public List<string> Answer(string buttons)
    {
        foreach (var b in buttons) Run("click Answer" + b, "wait 4");
        return Run("wait 20");
    }

    public List<string> Look() { return Run("look"); }
    public int Pref(string key) { return UnityEngine.PlayerPrefs.GetInt(key); }
    public bool Errors { get { return Output.Any(l => l.StartsWith("error:")); } }
    public void Dispose() { File.Delete(PrefsFile); }
}
