/*
 * Checks the result screen reached by answering button 2 ten times. Share buttons print the pages
 * they open, with an escaped title and reaction text, and set Sick_Shared. The social upload posts
 * a screenshot and then logs out. Back shows the rewarded ad before the Menu unless the full
 * version is held. Again asks for confirmation when the result hasn't been shared. A theory checks
 * how RunScore turns a score into the number it shows.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// Starts the selected test, answers button 2 ten times, and is left waiting on the result
    /// screen.
    /// </summary>
    static Play AtResult(params string[] prefs)
    {
        var play = Play.InMenu(prefs);
        play.StartTest();
        play.Answer("2222222222");
        return play;
    }

    /// <summary>
    /// Escapes text as UTF-8 URL text, to match the escaping the share links use.
    /// </summary>
    static string Escape(string s) { return WWW.EscapeURL(s, System.Text.Encoding.UTF8); }

    [Fact]
    public void SharesOpenTheirPagesAndBackShowsTheAdBeforeTheMenu()
    {
        using var play = AtResult("Sick_itemNum=1");
        var look = play.Look();
        // 21 is the length of the "label analysisTitle: " prefix.
        string title = look.Single(l => l.StartsWith("label analysisTitle: ")).Substring(21);
        var buttons = play.Run("click TouchToContinue", "wait 4", "look");
        foreach (var b in new[] { "Btn_ScoreBack", "Btn_Again", "Btn_Line", "Btn_Twitter", "Btn_Facebook" }) Assert.Contains("button " + b, buttons);

        string line = play.Run("click Btn_Line", "wait 1").Single(l => l.StartsWith("open: "));
        // The share text is the social title plus the analysis title, followed by an escaped
        // newline (%0A).
        string prefix = "open: http://line.naver.jp/R/msg/text/?" + Escape(new SocialTitleText().title + title) + "%0A";
        Assert.StartsWith(prefix, line);
        Assert.EndsWith("%0Ahttp://goo.gl/FCdKAP", line);
        // Whatever lies between the prefix and the fixed link suffix must be one escaped entry of
        // SocialText.thinking.
        string reaction = line.Substring(prefix.Length, line.Length - prefix.Length - "%0Ahttp://goo.gl/FCdKAP".Length);
        Assert.Contains(reaction, new SocialText().thinking.Select(Escape));
        Assert.Equal(1, play.Pref("Sick_Shared"));

        string twitter = play.Run("click Btn_Twitter", "wait 1").Single(l => l.StartsWith("open: "));
        Assert.StartsWith("open: http://twitter.com/home/?status=" + Escape(new SocialTitleText().title + title), twitter);
        Assert.EndsWith("%0A" + Escape("#青春満喫な俺の変態診断"), twitter);

        // Reset to 0 so that the upload share is shown to set the pref by itself.
        PlayerPrefs.SetInt("Sick_Shared", 0);
        var facebook = play.Run("click Btn_Facebook", "wait 1");
        Assert.Contains("facebook: login publish_actions", facebook);
        // The upload must post a Screenshot.png of at least one byte.
        Assert.Contains(facebook, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^facebook: POST me/photos image Screenshot\.png [1-9]\d* bytes$"));
        // The answer comes before the logout.
        Assert.Equal(new[] { "facebook: answer me/photos", "facebook: logout" }, facebook.Where(l => l.StartsWith("facebook: answer") || l == "facebook: logout"));
        Assert.Equal(1, play.Pref("Sick_Shared"));

        var back = play.Run("click Btn_ScoreBack", "wait 3");
        Assert.Equal(new[] { "ad: rewardedVideoZone", "scene: Menu" }, back.Where(l => l.StartsWith("ad:") || l.StartsWith("scene:")));
        Assert.False(play.Errors);
    }

    [Fact]
    public void AgainAsksBeforeASharedResultAndBackSkipsTheAdForTheFullVersion()
    {
        using var play = AtResult("Sick_itemNum=1", "Sick_FullVersion=1");
        // The result is unshared, so Again opens the Replay confirmation first.
        play.Run("click TouchToContinue", "wait 4", "click Btn_Again", "wait 2");
        Assert.NotNull(GameObject.Find("Replay(Clone)"));
        play.Run("click Btn_ReplayBack", "wait 1");
        Assert.Null(GameObject.Find("Replay(Clone)"));
        Assert.Contains("scene: Game", play.Run("click Btn_Again", "wait 2", "click Btn_ReplayAgain", "wait 2"));

        using var shared = AtResult("Sick_itemNum=1", "Sick_FullVersion=1", "Sick_Shared=1");
        // A shared result lets Again go straight to the Game scene.
        Assert.Contains("scene: Game", shared.Run("click TouchToContinue", "wait 4", "click Btn_Again", "wait 1"));

        using var back = AtResult("Sick_itemNum=1", "Sick_FullVersion=1");
        var menu = back.Run("click TouchToContinue", "wait 4", "click Btn_ScoreBack", "wait 3");
        Assert.Contains("scene: Menu", menu);
        // The full version returns to the Menu with no ad.
        Assert.DoesNotContain("ad: rewardedVideoZone", menu);
    }

    [Theory]
    [InlineData(99, 99)]
    [InlineData(19, 29)]
    [InlineData(100, 200)]
    [InlineData(110, 220)]
    [InlineData(215, 225)]
    public void ShownScoreSkipsHundredsAndTensDigitsOfOne(int score, int shown)
    {
        using var play = new Play();
        var run = ((GameObject)Object.Instantiate(Resources.Load("Game/RunScore"))).GetComponent<RunScore>();
        // The score goes in as the second argument, and the shown value is read through
        // reflection. The data show a 1 in the tens or hundreds place raised to 2: 19 becomes 29,
        // 110 becomes 220, 215 becomes 225, and 99 is unchanged.
        run.Init(0, score, "", "", "", "1", run.transform);
        Assert.Equal(shown, typeof(RunScore).GetField("Show_sickScore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(run));
    }
}
