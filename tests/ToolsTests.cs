/*
 * Checks engine-side helpers through the driver. The back key toggles a quit dialog, stops the
 * menu audio and quits, and in the game scene it reloads the game. Start-up helpers are gone by
 * menu time and leave a fixed UI height, fixed colours and a viewport camera. A pool of three
 * click circles is reused across taps. The TextDebug data check, the question-list prefab, and the
 * editor resets of QList_Assigner and settest are also checked.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ToolsTests
{
    /// <summary>
    /// Reads the private onShow flag of the one QuitGame in the scene.
    /// </summary>
    static bool QuitShown() { return (bool)typeof(QuitGame).GetField("onShow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType(typeof(QuitGame))); }

    [Fact]
    public void BackKeyTogglesTheQuitDialogAndReloadsTheGame()
    {
        using var play = Play.InMenu();
        play.Run("key escape", "wait 2");
        Assert.True(QuitShown());
        play.Run("click Btn_QuitCancel", "wait 2");
        Assert.False(QuitShown());
        // Two presses open the dialog and close it again.
        play.Run("key escape", "wait 2", "key escape", "wait 2");
        Assert.False(QuitShown());
        var audio = ((MenuManager)Object.FindObjectOfType(typeof(MenuManager))).GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        // Quitting stops the menu audio within half a second and prints nothing yet; the quit line
        // follows a second later.
        Assert.Empty(play.Run("key escape", "wait 2", "click Btn_Quit", "wait 0.5"));
        Assert.False(audio.isPlaying);
        Assert.Equal(new[] { "quit: Application.Quit" }, play.Run("wait 1"));

        using var game = Play.InMenu();
        game.StartTest();
        // In the game scene, escape prints a reload of the Game scene.
        Assert.Contains("scene: Game", game.Run("key escape"));
    }

    [Fact]
    public void MenuHelpersRunOnThePlayersScreen()
    {
        using var play = Play.InMenu();
        // Both start-up helpers have removed themselves by the time the menu is reached.
        Assert.Null(Object.FindObjectOfType(typeof(FlashInit)));
        Assert.Null(Object.FindObjectOfType(typeof(NGUIResolutionFit)));
        Assert.Equal(720, ((UIRoot)Object.FindObjectOfType(typeof(UIRoot))).manualHeight);
        Assert.Equal(5f, Camera.main.orthographicSize);

        var colours = (GetColorRGB)Object.FindObjectOfType(typeof(GetColorRGB));
        Assert.Equal(new Color(1f, 128 / 255f, 0f), colours.unityColor[0]);
        Assert.Equal(new Color(0f, 0.2f, 1f), colours.unityColor[1]);

        var viewport = GameObject.Find("ViewportCamera").GetComponent<Camera>();
        // The viewport covers a fixed rectangle in normalised screen units.
        Assert.Equal(0.3875f, viewport.rect.x, 4);
        Assert.Equal(0.4f, viewport.rect.y, 4);
        Assert.Equal(0.225f, viewport.rect.width, 4);
        Assert.Equal(0.2f, viewport.rect.height, 4);
        Assert.Equal(0.2f, viewport.orthographicSize, 4);
        // Deactivating topLeft disables the viewport camera within 0.1 seconds.
        GameObject.Find("topLeft").SetActive(false);
        play.Run("wait 0.1");
        Assert.False(viewport.enabled);

        var clicks = (ClickCircle)Object.FindObjectOfType(typeof(ClickCircle));
        play.Run("click Arrow_Right");
        // One tap shows exactly one of the three circles, placed at the arrow's position, leaving
        // two in the pool.
        var shown = Enumerable.Range(0, 3).Select(i => GameObject.Find("ClickCircle" + i)).Single(c => c != null);
        Assert.Equal(Arrow(), shown.transform.localPosition);
        Assert.Equal(2, clicks.circle.Count);
        // Three more taps with no wait between them empty the pool.
        play.Run("click Arrow_Right", "click Arrow_Right", "click Arrow_Right");
        Assert.Empty(clicks.circle);
        // After 0.4 seconds all three circles are back in the pool and ClickCircle0 is hidden
        // again.
        play.Run("wait 0.4");
        Assert.Equal(3, clicks.circle.Count);
        Assert.Null(GameObject.Find("ClickCircle0"));
    }

    static Vector3 Arrow() { return GameObject.Find("Arrow_Right").transform.position; }

    [Fact]
    public void DataCheckAndEditorToolsRunThroughTheEngine()
    {
        using var play = new Play();
        // TextDebug logs a count of 100 for the images, questions and answers, with no mismatch
        // line.
        var check = play.Run("load TextDebug");
        Assert.Contains("log: 圖庫圖片數量: 100 - 符合", check);
        Assert.Contains("log: 題庫文本數量: 100 - 符合", check);
        Assert.Contains("log: 答案文本數量: 100 - 符合", check);
        Assert.DoesNotContain(check, l => l.Contains("不符合"));

        var prefab = ((GameObject)Resources.Load("Menu/QuestionList")).GetComponent<QList>();
        Assert.Equal(Enumerable.Range(1, 100).Select(i => "Ques_" + i.ToString("000")), prefab.child.Select(c => c.go.name));
        // Only rows 77 and 99 (indices 76 and 98) have colliders, which matches the two taps used
        // for the item-7 secret.
        Assert.Equal(new[] { 76, 98 }, Enumerable.Range(0, 100).Where(i => prefab.child[i].go.GetComponent<Collider>() != null));
        Assert.Equal(6, prefab.child.Count(c => c.go.GetComponent<TweenScale>() != null));
        // The drag area is 12000 tall and centred at -5940.
        Assert.Equal(12000f, prefab.dragger.size.y);
        Assert.Equal(-5940f, prefab.dragger.center.y);

        var grid = new GameObject("Grid");
        for (int i = 0; i < 100; i++)
        {
            // Each row gets star1, discription and number children, the layout the editor resets
            // work on.
            var row = new GameObject("Ques_");
            row.transform.parent = grid.transform;
            row.AddComponent<UISprite>();
            new GameObject("star1").AddComponent<UISprite>().transform.parent = row.transform;
            new GameObject("discription").AddComponent<UILabel>().transform.parent = row.transform;
            new GameObject("number").AddComponent<UILabel>().transform.parent = row.transform;
        }
        var list = grid.AddComponent<QList>();
        // QList_Assigner's reset names the rows from 0 (Ques_099 is child 99) but numbers them
        // from 1 ("100"), and leaves star unset.
        Engine.EditorReset(grid.AddComponent<QList_Assigner>());
        Assert.Equal("Ques_099", list.child[99].go.name);
        Assert.Equal("100", list.child[99].go.GetComponentsInChildren<UILabel>()[1].text);
        Assert.Null(list.child[99].star);
        // settest then assigns each row's star child, which ends up named "star" under that row.
        Engine.EditorReset(grid.AddComponent<settest>());
        Assert.Equal("star", list.child[99].star.name);
        Assert.Same(list.child[99].go, list.child[99].star.transform.parent.gameObject);
        Assert.False(play.Errors);
    }
}
