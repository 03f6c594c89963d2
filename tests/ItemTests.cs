/*
 * Checks the collectible-item flow through the Play driver. A pending item pops up with its
 * description, clue and sprites, then moves to a background button once closed, and with nine
 * items held the tenth button plays the ending. The file also checks the SickGame rules for when
 * an item may be earned or shown, and which in-game action earns each of the first nine items.
 * Progress is read from the PlayerPrefs ints Sick_itemNum (items held) and Sick_itemShown.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    [Fact]
    public void ItemPopupPutsTheItemIntoTheBackgroundAndAllNineOpenTheEnding()
    {
        // One item is held but not yet shown, so the menu should open its popup by itself.
        using var play = Play.InMenu("Sick_itemNum=1", "Sick_itemShown=0");
        var popup = play.Run("wait 4", "look");
        var text = new CollectionText();
        // Index 0 of the text arrays belongs to item 1, matching Sick_itemNum=1; "discription" is
        // the field's own spelling.
        Assert.Contains("label ItemDescription: " + text.discription[0], popup);
        Assert.Contains("label ItemClue: " + text.clue[0], popup);
        Assert.Contains("sprite effe_in1: item1", popup);
        Assert.Contains("sprite effe_in2: item1_w", popup);
        // While the popup is still open, the item has no background button yet.
        Assert.DoesNotContain("button Item1", popup);

        // Closing the popup logs the item's analytics event, adds its background button and
        // records Sick_itemShown=1.
        var closed = play.Run("click Btn_CloseItem", "wait 5", "look");
        Assert.Contains("analytics: [景品1] 垃圾桶", closed);
        Assert.Contains("button Item1", closed);
        Assert.Equal(1, play.Pref("Sick_itemShown"));
        // The background button reopens the same description.
        Assert.Contains("label ItemDescription: " + text.discription[0], play.Run("click Item1", "wait 6", "look"));
        play.Run("click Btn_CloseItem", "wait 4");
        // After this second close no CollectionSystem is left, and the count stays at 1, so
        // reopening awards nothing.
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(CollectionSystem)));
        Assert.Equal(1, play.Pref("Sick_itemNum"));

        // Nine items are held and shown, so the tenth button is the ending.
        using var all = Play.InMenu("Sick_itemNum=9", "Sick_itemShown=1");
        var end = all.Run("click Item10", "wait 5");
        // The run prints exactly the ending movie and the move to Menu, in that order.
        Assert.Equal(new[] { "movie: GameClear.mp4", "scene: Menu" }, end);
        Assert.Equal(10, all.Pref("Sick_itemNum"));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(BG2)));
        // Both drivers are checked here because Errors scans each one's whole Output.
        Assert.False(play.Errors || all.Errors);
    }

    [Fact]
    public void ItemsComeOneAtATimeAfterTheLastWasShown()
    {
        // The prefs file is empty, so both item keys read as PlayerPrefs defaults.
        using var play = new Play();
        Assert.True(SickGame.ReadyGetItem(1));
        Assert.False(SickGame.ReadyGetItem(2));
        // Nothing is due to be shown before any item is held.
        Assert.False(SickGame.ShowItemEvent());
        SickGame.GetItem(1);
        Assert.True(SickGame.ShowItemEvent());
        Assert.False(SickGame.ReadyGetItem(2));
        // Set directly, as closing the popup would.
        PlayerPrefs.SetInt("Sick_itemShown", 1);
        Assert.False(SickGame.ShowItemEvent());
        Assert.True(SickGame.ReadyGetItem(2));
        // An item already held can't be earned a second time.
        Assert.False(SickGame.ReadyGetItem(1));
    }

    /// <summary>Answers each question with the button that the chooser picks from its three scores.</summary>
    static void AnswerByScore(Play play, int questions, Func<int, int[], int> choose)
    {
        var text = new QuestionAnswerText();
        for (int i = 0; i < questions; i++)
        {
            var look = play.Look();
            // Builds the key "question@answer" from the screen; 16 and 14 are the lengths of the
            // "label question: " and "label answer: " prefixes being cut off.
            string shown = look.Single(l => l.StartsWith("label question: ")).Substring(16) + "@" + look.First(l => l.StartsWith("label answer: ")).Substring(14);
            // Matches field 3 of each colon-separated question against the first '@' part of its
            // answers; Single throws unless exactly one of the 100 entries matches.
            int index = Enumerable.Range(0, 100).Single(q => text.questions[q].Split(':')[3] + "@" + text.answards[q].Split('@')[0] == shown);
            // Field 1 holds the three scores joined by '-', so a field "1-3-2" becomes {1, 3, 2}.
            var scores = text.questions[index].Split(':')[1].Split('-').Select(int.Parse).ToArray();
            // The chooser returns a 0-based index, while the buttons are numbered from 1.
            play.Run("click Answer" + (choose(i, scores) + 1), "wait 4");
        }
        play.Run("wait 20");
    }

    [Fact]
    public void SecretsGiveTheirItems()
    {
        // Each block starts holding one item fewer than the one it earns. Item 1 comes from
        // answering button 1 ten times.
        using var first = Play.InMenu();
        first.StartTest();
        first.Answer("1111111111");
        Assert.Equal(1, first.Pref("Sick_itemNum"));

        using var second = Play.InMenu("Sick_itemNum=1");
        second.Run("click Arrow_Left", "wait 3", "click Btn_Start", "wait 1");
        Assert.Equal(2, second.Pref("Sick_itemNum"));

        using var third = Play.InMenu("Sick_itemNum=2");
        third.StartTest();
        third.Answer("3331112223");
        Assert.Equal(3, third.Pref("Sick_itemNum"));

        using var fifth = Play.InMenu("Sick_itemNum=4");
        // Nineteen right turns don't earn item 5; the twentieth does.
        for (int i = 0; i < 19; i++) fifth.Run("click Arrow_Right", "wait 3");
        Assert.Equal(4, fifth.Pref("Sick_itemNum"));
        fifth.Run("click Arrow_Right", "wait 3");
        Assert.Equal(5, fifth.Pref("Sick_itemNum"));

        using var sixth = Play.InMenu("Sick_itemNum=5");
        sixth.StartTest();
        sixth.Answer("2222222222");
        // With the 20 seconds inside Answer, the item is still missing 110 seconds after the last
        // answer but present by 140.
        sixth.Run("wait 90");
        Assert.Equal(5, sixth.Pref("Sick_itemNum"));
        sixth.Run("wait 30");
        Assert.Equal(6, sixth.Pref("Sick_itemNum"));

        using var seventh = Play.InMenu("Sick_itemNum=6");
        // Ques_077 alone gives nothing; Ques_099 after it gives item 7.
        seventh.Run("click Btn_QuestionList", "wait 7", "click Ques_077", "wait 1");
        Assert.Equal(6, seventh.Pref("Sick_itemNum"));
        seventh.Run("click Ques_099", "wait 1");
        Assert.Equal(7, seventh.Pref("Sick_itemNum"));

        using var eighth = Play.InMenu("Sick_itemNum=7");
        eighth.StartTest();
        // Leaving a test through its in-game menu straight after it starts earns item 8.
        eighth.Run("click Btn_Menu", "wait 1", "click Btn_Back", "wait 1");
        Assert.Equal(8, eighth.Pref("Sick_itemNum"));

        using var ninth = Play.InMenu("Sick_itemNum=8");
        ninth.StartTest();
        int sick = 0;
        AnswerByScore(ninth, 10, (i, scores) =>
        {
            // Picks a score-3 answer exactly when the questions left (10 - i) are no more than the
            // 3s still needed (5 - sick). Traced: i = 0..4 pick non-3 answers; from i = 5 (5 <= 5)
            // each of the last five picks a 3, ending at sick = 5.
            int pick = Array.FindIndex(scores, s => (s == 3) == (10 - i <= 5 - sick));
            // If no answer fits, button 1 is used, and it still counts when its score is 3.
            if (pick < 0) pick = 0;
            if (scores[pick] == 3) sick++;
            return pick;
        });
        Assert.Contains("label lb_sickTime: 5", ninth.Look());
        Assert.Equal(9, ninth.Pref("Sick_itemNum"));
    }
}
