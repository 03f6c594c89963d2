/*
 * Drives whole games through Play and checks what they leave behind: question and total scores in
 * PlayerPrefs, the result labels and big textures, the in-game menu, the sick meter's colour
 * tiers, question drawing and each test type's opening line. Scenes are steered by command strings
 * passed to Run and by Answer, which takes one digit per question. The lines these return are
 * searched for labels and scene changes. Expected result texts come from the same AnalysisText
 * methods and text lists that the band tests use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>The best score kept for each question answered; a fresh start holds 0 for each.</summary>
    static List<int> Answered(Play play) { return Enumerable.Range(0, 100).Select(i => play.Pref("Sick_Question" + i)).Where(s => s > 0).ToList(); }

    /// <summary>
    /// Mirrors the score label's rule: a hundreds digit of 1 becomes 2, then a tens digit of 1
    /// becomes 2. For example, 117 becomes 217 and then 227, and 310 becomes 320.
    /// </summary>
    static int Shown(int score)
    {
        if (score / 100 == 1) score += 100;
        if ((score / 10) % 10 == 1) score += 10;
        return score;
    }

    /// <summary>
    /// The sickScore label must show scaled times the type's multiplier, passed through Shown and
    /// padded to three digits after a dot. For example, scaled 39 with multiplier 3 gives 117,
    /// which shows as ".227".
    /// </summary>
    static void AssertResult(Play play, List<string> look, string[] texts, int scaled, int multiplier, string[] info)
    {
        Assert.Contains("label sickScore: ." + Shown(scaled * multiplier).ToString().PadLeft(3, '0'), look);
        // Single fails if a label is missing or appears twice. Substring drops the "label name: "
        // prefix, whose length is 18, 21 or 20 here.
        var heading = look.Single(l => l.StartsWith("label lb_comment: ")).Substring(18);
        var title = look.Single(l => l.StartsWith("label analysisTitle: ")).Substring(21);
        var text = look.Single(l => l.StartsWith("label analysisText: ")).Substring(20);
        Assert.Contains(heading + ":" + title + ":" + text, texts);
        if (info == null) return;
        // The big textures are compared by reference with the loaded resources, and only when info
        // is given.
        Assert.Same(Resources.Load(info[3]), GameObject.Find("bigtext0").GetComponent<UITexture>().mainTexture);
        Assert.Same(Resources.Load(info[4]), GameObject.Find("bigtext1").GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void DailyTestPlaysTenQuestionsToItsResult()
    {
        using var play = Play.InMenu();
        var opening = play.StartTest();
        Assert.Contains("scene: Game", opening);
        var first = play.Look();
        Assert.Contains(first, l => l.StartsWith("label question: "));
        Assert.Equal(3, first.Count(l => l.StartsWith("label answer: ")));
        // The lines reported while answering are merged with a final look, so the result labels
        // are searched in one list.
        var look = play.Answer("3123123123").Concat(play.Look()).ToList();

        var scores = Answered(play);
        Assert.Equal(10, scores.Count);
        Assert.Contains("label lb_sickTime: " + scores.Count(s => s == 3), look);
        // The daily score is the floored sum of the ten kept question scores times 3.33. For
        // example, a sum of 20 gives 66.6, which floors to 66.
        int scaled = Mathf.FloorToInt(scores.Sum() * 3.33f);
        Assert.Equal(scaled, play.Pref("Sick_LastDailyScore"));
        Assert.Equal(1, play.Pref("Sick_DailyTestTimes"));
        // The stored date is today at midnight in this format. The next test shows that a date
        // from an earlier day resets the count.
        Assert.Equal(DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss"), PlayerPrefs.GetString("Sick_DailyTestDate"));
        AssertResult(play, look, new DailyAnalysisText().analysis, scaled, 3, new AnalysisText().GetDailyAnalysis(scaled));
        Assert.False(play.Errors);
    }

    [Fact]
    public void DailyTestsOfEarlierDaysRestartTheCount()
    {
        // The prefs hold a count of 5 under an earlier date. The first test today must store 1 and
        // the second must store 2.
        using var play = Play.InMenu("Sick_DailyTestDate\tstring\t2020-01-01 00:00:00", "Sick_DailyTestTimes=5");
        play.StartTest();
        play.Answer("1111111111");
        Assert.Equal(1, play.Pref("Sick_DailyTestTimes"));
        // Reloading Game and tapping TouchToStart starts another test without going back through
        // the menu.
        play.Run("load Game", "wait 9", "click TouchToStart", "wait 3");
        play.Answer("1111111111");
        Assert.Equal(2, play.Pref("Sick_DailyTestTimes"));
    }

    /// <summary>
    /// Personality has 20 questions, scaled by 1.66 and shown times 5. For example, a sum of 40
    /// gives 66. Genealogy has 50 questions, scaled by 0.66 and shown times 9.
    /// </summary>
    [Fact]
    public void PersonalityAndAncestryTestsScaleTheirScores()
    {
        using var play = Play.InMenu();
        // gametype is static, so it is set before the load that uses it.
        SickGame.gametype = GameType.PersonalityTest;
        play.Run("load Game", "wait 9", "click TouchToStart", "wait 3");
        var look = play.Answer(new string('2', 20)).Concat(play.Look()).ToList();
        int scaled = Mathf.FloorToInt(Answered(play).Sum() * 1.66f);
        Assert.Equal(20, Answered(play).Count);
        Assert.Equal(scaled, play.Pref("Sick_PersonalityScore"));
        AssertResult(play, look, new LifeAnalysisText().analysis, scaled, 5, new AnalysisText().GetLifeAnalysis(scaled));

        // A second Play is opened while the first is still in scope. Both using declarations
        // dispose their objects when the method ends.
        using var ancestry = Play.InMenu();
        SickGame.gametype = GameType.GenealogyTest;
        ancestry.Run("load Game", "wait 9", "click TouchToStart", "wait 3");
        look = ancestry.Answer(new string('1', 50)).Concat(ancestry.Look()).ToList();
        scaled = Mathf.FloorToInt(Answered(ancestry).Sum() * 0.66f);
        Assert.Equal(50, Answered(ancestry).Count);
        Assert.Equal(scaled, ancestry.Pref("Sick_LastGenealogyScore"));
        // From 90 up no textures are checked, because a separate GetGenealogyAnalysis call may
        // pick another line and so other images.
        var info = scaled >= 90 ? null : new AnalysisText().GetGenealogyAnalysis(scaled);
        AssertResult(ancestry, look, new GenealogyAnalysisText().analysis, scaled, 9, info);
        Assert.False(play.Errors || ancestry.Errors);
    }

    [Fact]
    public void GameMenuShowsProgressCancelsAndGoesBack()
    {
        using var play = Play.InMenu();
        play.StartTest();
        // After one answer the menu shows 1/10. Cancel must remove the cloned GameMenu and let
        // play go on, so a second answer gives two stored scores, and Back returns to Menu.
        play.Run("click Answer1", "wait 4");
        Assert.Contains("label progress: 1/10", play.Run("click Btn_Menu", "wait 1", "look"));
        play.Run("click Btn_Cancel", "wait 1");
        Assert.Null(GameObject.Find("GameMenu(Clone)"));
        play.Run("click Answer1", "wait 4");
        Assert.Equal(2, Answered(play).Count);
        Assert.Contains("scene: Menu", play.Run("click Btn_Menu", "wait 1", "click Btn_Back", "wait 1"));
    }

    /// <summary>
    /// Builds a SickSystem outside any scene with eight colours whose red rises in steps of 1/7,
    /// seven TweenColor blocks and a camera TweenRotation lasting 0.7 seconds.
    /// </summary>
    static SickSystem Meter()
    {
        var sick = new SickSystem { col = new Color[8], camEffe = new GameObject("cam").AddComponent<TweenRotation>() };
        for (int i = 0; i < 8; i++) sick.col[i] = new Color(i / 7f, 0, 0);
        for (int i = 0; i < 7; i++) sick.block[i] = new GameObject("block" + i).AddComponent<TweenColor>();
        sick.camEffe.duration = 0.7f;
        return sick;
    }

    [Fact]
    public void SickMeterStepsThroughItsTiersRepaintsAtFiftyAndStops()
    {
        using var play = new Play();
        var sick = Meter();
        sick.SetSickBlock();
        Assert.Equal((sick.col[0], sick.col[1]), (sick.block[0].from, sick.block[0].to));
        // Each call raises sick by one. After one call block 0 runs from col[0] to col[1], and
        // after ten calls block 2 runs from col[1] to col[2].
        for (int i = 1; i < 10; i++) sick.SetSickBlock();
        Assert.Equal((sick.col[1], sick.col[2]), (sick.block[2].from, sick.block[2].to));
        for (int i = 10; i < 50; i++) sick.SetSickBlock();
        Assert.Equal(50, sick.sick);
        // At fifty every block i is repainted from white to col[i + 1], delayed by the camera
        // effect's duration.
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal((Color.white, sick.col[i + 1], 0.7f), (sick.block[i].from, sick.block[i].to, sick.block[i].delay));
        }
        // Changing block 3's target and calling once more shows that a call past fifty leaves both
        // sick and the blocks untouched.
        sick.block[3].to = Color.black;
        sick.SetSickBlock();
        Assert.Equal(50, sick.sick);
        Assert.Equal(Color.black, sick.block[3].to);
    }

    [Fact]
    public void QuestionsAreDrawnAsDistinctPairs()
    {
        // GetQuestions(n) gives two parallel arrays, questions and their answers, and each pair
        // must match the source arrays at the same index. Zero gives two empty arrays, and 101
        // throws, so 100 is the most that can be drawn.
        var text = new QuestionAnswerText();
        var drawn = text.GetQuestions(100);
        Assert.Equal(100, drawn[0].Distinct().Count());
        for (int i = 0; i < 100; i++)
            Assert.Equal(text.answards[Array.IndexOf(text.questions, drawn[0][i])], drawn[1][i]);
        var none = text.GetQuestions(0);
        Assert.Empty(none[0]);
        Assert.Empty(none[1]);
        Assert.Throws<ArgumentOutOfRangeException>(() => text.GetQuestions(101));
    }

    /// <summary>
    /// Sets the static game type first because the opening line of a fresh CommentText depends on
    /// it.
    /// </summary>
    static string Opening(GameType type)
    {
        SickGame.gametype = type;
        return new CommentText().GetStartDialogue();
    }

    [Fact]
    public void OpeningLineFollowsTheLastScoreOfThisTestType()
    {
        using var play = new Play();
        Assert.Equal("へへへ、一番合っていると思った答えを選んでね", Opening(GameType.DailyTest));
        PlayerPrefs.SetInt("Sick_LastDailyScore", 59);
        PlayerPrefs.SetInt("Sick_PersonalityScore", 60);
        PlayerPrefs.SetInt("Sick_LastGenealogyScore", 80);
        Assert.Contains(Opening(GameType.DailyTest).Substring(0, 2), new[] { "ちぇ", "普通", "今回" });
        Assert.Contains(Opening(GameType.PersonalityTest).Substring(0, 2), new[] { "前回", "成長" });
        Assert.Contains(Opening(GameType.GenealogyTest).Substring(0, 2), new[] { "そう", "今日", "わあ" });
        PlayerPrefs.SetInt("Sick_PersonalityScore", 79);
        Assert.Contains(Opening(GameType.PersonalityTest).Substring(0, 2), new[] { "前回", "成長" });
    }
}
