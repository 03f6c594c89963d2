/*
 * Walks a first launch through the logo, the explanation and the three-answer first questionnaire
 * into the movie and the Menu, checking the prefs it writes. A second launch on the same prefs
 * file must skip the questionnaire.
 */
using System.Linq;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchTakesTheQuestionnaireThenASecondGoesStraightToTheMenu()
    {
        using var play = new Play();
        var logo = play.Run("wait 3", "look");
        Assert.Contains("billing: init", logo);
        Assert.Contains("label LblVersion: v1.0.1", logo);
        // Space on the logo leaves the game in the Logo scene.
        Assert.Contains("scene Logo", play.Run("key space", "wait 1", "look"));
        Assert.Contains("sprite Logo: Explanation", play.Run("wait 2", "look"));

        Assert.Contains("scene: FirstQues", play.Run("key space", "wait 1"));
        // The first answer prints nothing, since no scene changes yet.
        Assert.Empty(play.Run("click Answer1", "wait 3"));
        Assert.Contains("label question: キミはこの中のどれだとおもう？", play.Look());
        Assert.Contains("label question: え、どれも意味不明だって？", play.Run("click Answer1", "wait 4", "look"));
        Assert.Contains("label question: 『正常』でない『異常』の中にこそ真理があるんだ。キミは自分のことを『正常』だと思うかい？", play.Run("click Answer2", "wait 4", "look"));
        var end = play.Run("click Answer3", "wait 4");
        Assert.Equal(new[] { "movie: MOVIE.mp4", "scene: Menu" }, end);
        var prefs = play.Run("prefs");
        Assert.Contains("Sick_FirstPlay = 1", prefs);
        Assert.Contains("Sick_itemShown = 1", prefs);
        Assert.Contains("Sick_Question99 = 0", prefs);
        // A click on an absent name is printed as output rather than as an error line, so Errors
        // stays false.
        Assert.Contains("click: nothing named Btn_Nope is on screen", play.Run("click Btn_Nope"));
        Assert.False(play.Errors);

        // Relaunches with the same PrefsFile, keeping Sick_FirstPlay = 1.
        play.Launch();
        var second = play.Run("wait 11");
        Assert.DoesNotContain("scene: FirstQues", second);
        // Only the last two printed lines are compared.
        Assert.Equal(new[] { "movie: MOVIE.mp4", "scene: Menu" }, second.Skip(second.Count - 2));
    }
}
