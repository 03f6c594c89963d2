/*
 * Checks the menu selector. The arrows cycle three tests, shown by start-button sprites 1 to 3,
 * and Start opens either the chosen test or its purchase page. The file also checks the private
 * LifeModeCheck gate, which opens with six daily tests dated today or with the full version.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ArrowsTurnTheSelectorAndStartOpensTheChosenTestOrItsGate()
    {
        using var play = Play.InMenu();
        // Right then left returns to the starting selection, sprite 2.
        var personality = play.Run("click Arrow_Right", "click Arrow_Left", "wait 3", "look");
        Assert.Contains("sprite smalltitle0: main_title_2", personality);
        Assert.Contains("sprite Btn_Start: main_startBtn_2", personality);
        // The three positions wrap: 2, then 3, then 1, and left goes back to 3.
        Assert.Contains("sprite Btn_Start: main_startBtn_3", play.Run("click Arrow_Right", "wait 3", "look"));
        Assert.Contains("sprite Btn_Start: main_startBtn_1", play.Run("click Arrow_Right", "wait 3", "look"));
        Assert.Contains("sprite Btn_Start: main_startBtn_3", play.Run("click Arrow_Left", "wait 3", "look"));

        // Start at position 3 opens the ancestry purchase page.
        var ancestry = play.Run("click Btn_Start", "wait 1", "look");
        Assert.Contains("button Btn_AncestryPageTwo", ancestry);
        play.Run("wait 5", "click Btn_AncestryPageTwo", "wait 3");
        Assert.True(GameObject.Find("pageTwo2").activeSelf);
        // Once page two is shown, page one is gone.
        Assert.Null(GameObject.Find("pageOne0"));
        play.Run("click Btn_AncestryBack", "wait 2");
        Assert.Null(GameObject.Find("GenrealPurchasePage(Clone)"));

        // Left to position 2: with the gate closed, Start opens the life purchase page.
        play.Run("click Arrow_Left", "wait 3", "click Btn_Start", "wait 1");
        Assert.NotNull(GameObject.Find("LifePurchasePage(Clone)"));
        play.Run("wait 2", "click Btn_LifeBack", "wait 2");
        Assert.Null(GameObject.Find("LifePurchasePage(Clone)"));

        // Left to position 1 starts a 10-question test.
        play.Run("click Arrow_Left", "wait 3");
        play.StartTest();
        Assert.Contains("label progress: 0/10", play.Run("click Btn_Menu", "wait 1", "look"));
        Assert.False(play.Errors);
    }

    [Fact]
    public void SixDailyTestsTodayOpenThePersonalityTest()
    {
        // Today's date plus six tests opens position 2, which runs 20 questions.
        using var play = Play.InMenu(Play.Today, "Sick_DailyTestTimes=6");
        play.Run("click Arrow_Right", "wait 3");
        Assert.Contains("scene: Game", play.StartTest());
        Assert.Contains("label progress: 0/20", play.Run("click Btn_Menu", "wait 1", "look"));
    }

    /// <summary>
    /// LifeModeCheck is private, so it is invoked through reflection on a bare MenuManager built
    /// with new.
    /// </summary>
    static bool LifeModeCheck() { return (bool)typeof(MenuManager).GetMethod("LifeModeCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new MenuManager(), null); }

    [Fact]
    public void PersonalityGateNeedsSixDailyTestsTodayOrTheFullVersion()
    {
        using var play = new Play();
        // Stored in the same format that Play.Today writes.
        string today = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
        PlayerPrefs.SetString("Sick_DailyTestDate", today);
        PlayerPrefs.SetInt("Sick_DailyTestTimes", 5);
        Assert.False(LifeModeCheck());
        PlayerPrefs.SetInt("Sick_DailyTestTimes", 6);
        Assert.True(LifeModeCheck());
        // Six tests dated yesterday no longer open the gate.
        PlayerPrefs.SetString("Sick_DailyTestDate", DateTime.Now.Date.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.False(LifeModeCheck());
        PlayerPrefs.SetInt("Sick_FullVersion", 1);
        Assert.True(LifeModeCheck());
    }
}
