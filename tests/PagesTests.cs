/*
 * Checks the menu pages reached through the Play driver. The question list shows the stars and
 * text of answered questions and leaves other rows blank. Settings opens its sound, ad and reset
 * pages, and a reset rewrites the prefs and sends the next start back to the first questionnaire.
 * A hidden settings button gives item 4 only while three items are held.
 */
using UnityEngine;
using Xunit;

public class PagesTests
{
    [Fact]
    public void QuestionListShowsAnsweredQuestionsAndGoesBack()
    {
        // Question index 5 is stored as 3 stars and index 7 as 2 stars.
        using var play = Play.InMenu("Sick_Question5=3", "Sick_Question7=2");
        var look = play.Run("click Btn_QuestionList", "wait 7", "look");
        // Pref Sick_Question5 maps to list child 5, the row named Ques_006, so row names and
        // numbers count from 1 (child 0 shows "001").
        string[] text = new QuestionAnswerText().questions[5].Split(':');
        Assert.Contains("label discription: " + text[3], look);
        Assert.Contains("sprite star: star3", look);
        Assert.Contains("sprite star: star2", look);
        var list = (QList)Object.FindObjectOfType(typeof(QList));
        Assert.Equal(100, list.child.Length);
        // Rows with 3 and 2 stars take col[0] and col[1] respectively.
        Assert.Equal(list.col[0], GameObject.Find("Ques_006").GetComponent<UISprite>().color);
        Assert.Equal(list.col[1], GameObject.Find("Ques_008").GetComponent<UISprite>().color);
        // Child 6 has no stored answer, so its star and text are empty.
        Assert.Equal("", list.child[6].star.spriteName);
        Assert.Equal("", list.child[6].discription.text);
        Assert.Equal("001", list.child[0].go.GetComponentsInChildren<UILabel>()[1].text);

        play.Run("click Btn_ListBack", "wait 4");
        Assert.Null(Object.FindObjectOfType(typeof(QList)));
        // Back in the menu, the selector still turns normally.
        Assert.Contains("sprite Btn_Start: main_startBtn_2", play.Run("click Arrow_Right", "wait 3", "look"));
    }

    [Fact]
    public void SettingsOpensItsSoundAdAndResetPages()
    {
        using var play = Play.InMenu();
        play.Run("click Btn_Settings", "wait 7");
        play.Run("click Btn_Sound", "wait 3");
        Assert.NotNull(GameObject.Find("Sett_Sound(Clone)"));
        play.Run("click Btn_SoundOK", "wait 2");
        Assert.Null(GameObject.Find("Sett_Sound(Clone)"));

        // The ad page logs its analytics event on opening, and its OK plays the rewarded video
        // zone.
        var ad = play.Run("click Btn_AD", "wait 1");
        Assert.Contains("analytics: [收入] 我要支持", ad);
        ad = play.Run("wait 5", "click Btn_AdOK", "wait 2");
        Assert.Contains("ad: rewardedVideoZone", ad);
        Assert.Null(GameObject.Find("Sett_AD(Clone)"));

        // Answering "no" to reset keeps the prefs, so Sick_FirstPlay is still 1.
        play.Run("click Btn_Reset", "wait 3", "click Btn_ResetNo", "wait 2");
        Assert.Null(GameObject.Find("Sett_Reset(Clone)"));
        Assert.Equal(1, play.Pref("Sick_FirstPlay"));
        // The full version is set first so the test can check that it survives the reset.
        PlayerPrefs.SetInt("Sick_FullVersion", 1);
        var reset = play.Run("click Btn_Reset", "wait 3", "click Btn_ResetYes", "wait 3");
        Assert.Contains("scene: Logo", reset);
        // After the reset exactly 111 keys exist: FullVersion is kept, FirstPlay and
        // DailyTestTimes are 0, itemShown is 1, and the daily date is today.
        Assert.Equal(111, System.Linq.Enumerable.Count(PlayerPrefs.All));
        Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { play.Pref("Sick_FullVersion"), play.Pref("Sick_FirstPlay"), play.Pref("Sick_itemShown"), play.Pref("Sick_DailyTestTimes") });
        Assert.Equal(System.DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss"), PlayerPrefs.GetString("Sick_DailyTestDate"));
        // With FirstPlay now 0, the next start goes to the questionnaire.
        Assert.Contains("scene: FirstQues", play.Run("wait 11"));
        PlayerPrefs.SetInt("Sick_FullVersion", 0);
        // Answers the questionnaire and reaches the menu, where position 2 shows the buy page
        // again because the full version was cleared.
        play.Run("click Answer1", "wait 3", "click Answer1", "wait 4", "click Answer2", "wait 4", "click Answer3", "wait 11");
        Assert.Contains("button Btn_LifeBuy", play.Run("click Arrow_Right", "wait 3", "click Btn_Start", "wait 3", "look"));
        Assert.Contains("sprite Btn_Start: main_startBtn_1", play.Run("click Btn_LifeBack", "wait 4", "click Arrow_Left", "wait 3", "look"));

        using var back = Play.InMenu();
        // Btn_Unused is on screen but can't be tapped, and the driver prints that instead of
        // failing.
        Assert.Contains("click: Btn_Unused does not take a tap now", back.Run("click Btn_Settings", "wait 7", "click Btn_Unused", "click Btn_SettingsBack", "wait 4"));
        Assert.Null(Object.FindObjectOfType(typeof(Settings)));
        Assert.False(play.Errors || back.Errors);
    }

    [Fact]
    public void HiddenSettingsButtonGivesItemFourOnlyWhileItCanBeHad()
    {
        using var early = Play.InMenu("Sick_itemNum=2");
        // With two items held, the hidden button can't be tapped.
        Assert.Contains("click: Btn_Hidden does not take a tap now", early.Run("click Btn_Settings", "wait 7", "click Btn_Hidden"));

        using var play = Play.InMenu("Sick_itemNum=3");
        play.Run("click Btn_Settings", "wait 7", "click Btn_Hidden", "wait 1");
        // With three items held, it gives item 4 and leaves it waiting to be shown.
        Assert.Equal(4, play.Pref("Sick_itemNum"));
        Assert.Equal(0, play.Pref("Sick_itemShown"));
    }
}
