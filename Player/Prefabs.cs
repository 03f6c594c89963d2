// The start's prefabs and placeholder assets, registered under the Resources paths that the
// scripts load. Art and sound are blank placeholders.
using UnityEngine;
using static Build;

static class Prefabs
{
    /// <summary>
    /// Hands the builder itself to Engine.BuildAsset and registers what that returns under path, so
    /// each prefab's objects are made within that call.
    /// </summary>
    static void Prefab(string path, System.Func<GameObject> build) { Resources.Register(path, Engine.BuildAsset(build)); }

    public static void Register()
    {
        // Pic1 to Pic100, each its own 4x4 blank texture named "blank", as Blank is called without
        // a name.
        for (int i = 1; i <= 100; i++) Resources.Register("QuesTextures/Pic" + i, Blank());
        for (int i = 1; i <= 3; i++) Resources.Register("FirstQues/Q" + i, Blank());
        // Only these fourteen suffixes are registered under BigText/bigText_.
        foreach (var name in new[] { "L1", "L2", "L3", "L4", "L5", "L6", "L7", "R1", "R2", "R3", "R4", "R5", "R6", "R8" })
            Resources.Register("BigText/bigText_" + name, Blank());

        Prefab("iabWrapper", () => Add<iabWrapper>("iabWrapper").gameObject);
        Prefab("FlashEffe/GameStart", () => Obj("GameStart"));
        Prefab("FlashEffe/GameOver", () => Obj("GameOver"));
        Prefab("Menu/BG1", BG1);
        Prefab("Menu/BG2", () =>
        {
            var bg = Add<BG2>("BG2");
            // The one-element array is made before Fill, so element 0 is null. Fill then calls
            // Part with UITweener, which swaps in TweenAlpha and gives BG2 a child named effe0.
            bg.effe = new UITweener[1];
            Fill(bg, bg.transform);
            return bg.gameObject;
        });
        Prefab("Menu/ColleSystem", ColleSystem);
        Prefab("Menu/QuestionList", QuestionList);
        Prefab("Menu/Settings", Settings);
        Prefab("Menu/Sett_Reset", () => SettingsPage<Sett_Reset>("Sett_Reset", 3, (page, effe) =>
        {
            // Effe[0] is already the banner from SettingsPage; here 1 and 2 are the hidden Yes and
            // No buttons, with ids 0 and 1 sent to the page. Every slot is set, so Fill adds
            // nothing to effe.
            effe[1] = Button("Btn_ResetYes", page.transform, 0, page, hidden: true).gameObject.AddComponent<TweenAlpha>();
            effe[2] = Button("Btn_ResetNo", page.transform, 1, page, hidden: true).gameObject.AddComponent<TweenAlpha>();
            page.effe = effe;
        }));
        Prefab("Menu/Sett_Sound", () => SettingsPage<Sett_Sound>("Sett_Sound", 2, (page, effe) =>
        {
            effe[1] = Button("Btn_SoundOK", page.transform, 0, page, hidden: true).gameObject.AddComponent<TweenAlpha>();
            page.effe = effe;
        }));
        Prefab("Menu/Sett_AD", () => SettingsPage<Sett_AD>("Sett_AD", 5, (page, effe) =>
        {
            // Slots 1, 2 and 4 are plain tweeners, and only effe1 is active. Slot 3 is the hidden
            // OK button with id 0, and slot 0 is the banner, so all five are set before Fill.
            effe[1] = Add<TweenAlpha>("effe1", page.transform);
            effe[2] = Add<TweenAlpha>("effe2", page.transform, false);
            effe[4] = Add<TweenAlpha>("effe4", page.transform, false);
            effe[3] = Button("Btn_AdOK", page.transform, 0, page, hidden: true).gameObject.AddComponent<TweenAlpha>();
            page.effe = effe;
        }));
        Prefab("Menu/LifePurchasePage", LifePurchasePage);
        Prefab("Menu/GenrealPurchasePage", GenrealPurchasePage);
        Prefab("Menu/WinPurchaseLoading", () =>
        {
            var loading = Add<PurchaseLoading>("WinPurchaseLoading");
            // Only Fill supplies this page, so every unset public field becomes a plain child of
            // the loading object.
            Fill(loading, loading.transform);
            return loading.gameObject;
        });
        // Both windows share one builder and differ only in the name and the label text on their
        // root.
        Prefab("Menu/WinPurchaseSuccessed", () => WinPurchase("WinPurchaseSuccessed", "購入しました"));
        Prefab("Menu/WinPurchaseFailed", () => WinPurchase("WinPurchaseFailed", "購入できませんでした"));
        Prefab("Game/GameMenu", GameMenu);
        Prefab("Game/RunScore", RunScore);
        Prefab("Game/Replay", () =>
        {
            var replay = Add<Replay>("Replay");
            // The buttons are set before Fill, which then leaves them alone: Btn_ReplayAgain has
            // id 0 and Btn_ReplayBack has id 1.
            replay.button = Buttons(replay.transform, replay, "Btn_ReplayAgain", "Btn_ReplayBack");
            Fill(replay, replay.transform);
            return replay.gameObject;
        });
    }

    static GameObject BG1()
    {
        var bg = Add<BG1>("BG1");
        bg.itemEffe = Add<UISprite>("itemEffe", bg.transform, false).gameObject.AddComponent<TweenAlpha>();
        bg.items = new GameObject[10];
        // Item1 to Item9 get ids 11 to 19 (i = 8 gives 19), and Item10 gets 20. All are hidden and
        // have no target, so their ButtonClick target is null.
        for (int i = 0; i < 10; i++) bg.items[i] = Button("Item" + (i + 1), bg.transform, i < 9 ? 11 + i : 20, null, hidden: true).gameObject;
        Fill(bg, bg.transform);
        return bg.gameObject;
    }

    static GameObject ColleSystem()
    {
        var system = Add<CollectionSystem>("ColleSystem");
        var t = system.transform;
        system.effe_in = new UITweener[6];
        for (int i = 0; i < 6; i++)
        {
            // Slot 4 is the hidden Btn_CloseItem button (id 0 to the system); the others are
            // inactive objects. Slots 1 and 2 also get a UISprite before their TweenAlpha.
            var go = i == 4 ? Button("Btn_CloseItem", t, 0, system, hidden: true).gameObject : Obj("effe_in" + i, t, false);
            if (i == 1 || i == 2) go.AddComponent<UISprite>();
            system.effe_in[i] = go.AddComponent<TweenAlpha>();
        }
        system.effe_out = new UITweener[7];
        // Effe_out0 and effe_out1 are active tweeners, each under its own sprite parent, and slot
        // 4 sits on a sprite. Slots 2, 3, 5 and 6 stay null, and Fill makes them TweenAlpha
        // children named effe_out2 and so on.
        for (int i = 0; i < 2; i++) system.effe_out[i] = Add<TweenAlpha>("effe_out" + i, Add<UISprite>("effe_outParent" + i, t).transform);
        system.effe_out[4] = Add<UISprite>("effe_out4", t).gameObject.AddComponent<TweenAlpha>();
        system.text = new UILabel[] { Add<UILabel>("ItemDescription", t), Add<UILabel>("ItemClue", t) };
        // Five null entries, which Fill turns into AudioClips named sound0 to sound4.
        system.sound = new AudioClip[5];
        Fill(system, t);
        return system.gameObject;
    }

    static GameObject QuestionList()
    {
        var list = Add<QList>("QuestionList");
        var t = list.transform;
        list.gameObject.AddComponent<AudioSource>();
        // Writes into the title array the QList already holds; only the first three slots are set
        // here, as inactive TweenPositions.
        for (int i = 0; i < 3; i++) list.title[i] = Add<TweenPosition>("title" + i, t, false);
        list.buttons = new UISprite[3];
        // Only slot 0 is a real button; slots 1 and 2 are left for Fill.
        list.buttons[0] = Button("Btn_ListBack", t, 0, list);
        list.sound = new AudioClip[4];
        list.col = new[] { new Color(1f, .4f, .4f), new Color(.4f, .6f, 1f), Color.white };
        list.anchors = new UIAnchor[1];
        var grid = Obj("QuesGrid", t);
        list.dragger = grid.AddComponent<BoxCollider>();
        // The drag collider is disabled, so Look does not list QuesGrid as a button and Click does
        // not tap it.
        list.dragger.enabled = false;
        grid.AddComponent<UIGrid>().cellHeight = 120;
        grid.AddComponent<UIWidget>();
        // One row template, Ques_, with star, discription and number children, kept in list.child
        // as its go.
        var row = Obj("Ques_", grid.transform);
        row.AddComponent<UISprite>();
        row.AddComponent<TweenScale>();
        row.AddComponent<UIDragScrollView>();
        Add<UISprite>("star", row.transform);
        Add<UILabel>("discription", row.transform);
        Add<UILabel>("number", row.transform);
        list.child = new[] { new QListChild { go = row } };
        // Runs before Fill, while the fields set above are the only ones given.
        Engine.EditorContextMenu(list, "SetQuestionList");
        Fill(list, t);
        return list.gameObject;
    }

    static GameObject Settings()
    {
        var settings = Add<Settings>("Settings");
        var t = settings.transform;
        // Settings, LifePurchasePage and GenrealPurchasePage all carry this tag.
        settings.tag = "RestorePage";
        settings.gameObject.AddComponent<AudioSource>();
        settings.dragger = Obj("dragger", t).AddComponent<BoxCollider>();
        settings.dragger.enabled = false;
        // Eight buttons with ids 0 to 7 in this order, all targeting settings.
        settings.buttons = Buttons(t, settings, "Btn_SettingsBack", "Btn_Buy", "Btn_Reset", "Btn_Sound", "Btn_AD", "Btn_Restore", "Btn_Unused", "Btn_Hidden");
        // Btn_Unused and Btn_Hidden keep their colliders off, so Click answers that they take no
        // tap and Look leaves them out.
        settings.buttons[6].GetComponent<Collider>().enabled = false;
        settings.buttons[7].GetComponent<Collider>().enabled = false;
        settings.btnBack = (UISprite)settings.buttons[0];
        for (int i = 0; i < 2; i++) settings.title[i] = Add<TweenPosition>("title" + i, t, false);
        settings.sound = new AudioClip[4];
        settings.anchors = new UIAnchor[1];
        Fill(settings, t);
        return settings.gameObject;
    }

    /// <summary>A hidden Settings sub page: its al, and effe with the banner and buttons hidden.</summary>
    static GameObject SettingsPage<T>(string name, int count, System.Action<T, UITweener[]> buttons) where T : MonoBehaviour
    {
        // The page root is inactive and has no parent. Effe[0] is always an inactive banner, and
        // the callback fills the page's own slots before Fill covers the rest.
        var page = Add<T>(name, null, false);
        var effe = new UITweener[count];
        effe[0] = Add<TweenAlpha>("banner", page.transform, false);
        buttons(page, effe);
        Fill(page, page.transform);
        return page.gameObject;
    }

    static GameObject LifePurchasePage()
    {
        var page = Add<Buy_Life>("LifePurchasePage");
        // Button ids follow the names: 0 buy, 1 back, 2 restore.
        page.tag = "RestorePage";
        page.gameObject.AddComponent<TweenAlpha>();
        page.buttons = Buttons(page.transform, page, "Btn_LifeBuy", "Btn_LifeBack", "Btn_LifeRestore");
        Fill(page, page.transform);
        return page.gameObject;
    }

    static GameObject GenrealPurchasePage()
    {
        var page = Add<Buy_Genreal>("GenrealPurchasePage");
        var t = page.transform;
        page.tag = "RestorePage";
        page.gameObject.AddComponent<TweenAlpha>();
        page.buttons = Buttons(t, page, "Btn_AncestryBuy", "Btn_AncestryBack", "Btn_AncestryPageTwo", "Btn_AncestryRestore");
        // PageOne's two null slots are left to Fill, which makes active TweenAlpha children
        // pageOne0 and pageOne1, whereas pageTwo's three are made inactive here.
        page.pageOne = new UITweener[2];
        page.pageTwo = new UITweener[3];
        for (int i = 0; i < 3; i++) page.pageTwo[i] = Add<TweenAlpha>("pageTwo" + i, t, false);
        page.startEffe = new UITweener[8];
        // StartEffe0 is itself active, but it sits under an inactive parent, so it stays out of
        // the hierarchy until that parent shows.
        page.startEffe[0] = Add<TweenAlpha>("startEffe0", Obj("startEffeParent", t, false).transform);
        for (int i = 1; i < 8; i++) page.startEffe[i] = Add<TweenAlpha>("startEffe" + i, t, false);
        Fill(page, t);
        return page.gameObject;
    }

    static GameObject WinPurchase(string name, string message)
    {
        var win = Add<WinPurchase>(name);
        win.gameObject.AddComponent<AudioSource>();
        // The message label is on the window's root object, with the OK button (id 0) as a child.
        win.gameObject.AddComponent<UILabel>().text = message;
        win.button = Button("Btn_PurchaseOK", win.transform, 0, win);
        Fill(win, win.transform);
        return win.gameObject;
    }

    static GameObject GameMenu()
    {
        var menu = Add<GameManu>("GameMenu");
        // Button ids are 0 Btn_Cancel, 1 Btn_Back and 2 Btn_Nothing. The three one-slot arrays
        // below are left null, so Fill gives a UISprite for titlePic and TweenAlphas for title and
        // fadeout.
        menu.button = Buttons(menu.transform, menu, "Btn_Cancel", "Btn_Back", "Btn_Nothing");
        menu.titlePic = new UISprite[1];
        menu.title = new UITweener[1];
        menu.fadeout = new UITweener[1];
        Fill(menu, menu.transform);
        return menu.gameObject;
    }

    static GameObject RunScore()
    {
        // The RunScore root is built inactive.
        var run = Add<RunScore>("RunScore", null, false);
        var t = run.transform;
        run.gameObject.AddComponent<AudioSource>();
        run.soundEffe = new AudioClip[6];
        for (int i = 0; i < 2; i++)
        {
            // Only the first two bigtext slots are set, each a hidden UITexture with both an alpha
            // and a scale tween.
            run.bigtext[i] = Add<UITexture>("bigtext" + i, t, false);
            run.bigtext[i].gameObject.AddComponent<TweenAlpha>();
            run.bigtext[i].gameObject.AddComponent<TweenScale>();
        }
        run.background = Add<TweenScale>("background", t, false);

        var score = run.sickScore = new SickScore();
        score.sickTitle = Obj("sickTitle", t, false);
        score.titleSub_bk = Add<TweenPosition>("titleSub_bk", t, false);
        score.titleSub = Add<TweenPosition>("titleSub", t, false);
        score.sickTime = Obj("sickTime", t, false);
        score.lb_sickTime = Add<UILabel>("lb_sickTime", t, false);
        score.sickDegree = Obj("sickDegree", t, false);
        score.sickScore = Add<UILabel>("sickScore", t, false);
        score.sickScore_w = Add<UILabel>("sickScore_w", t, false);
        // Each nested object is filled on its own, and under t. Fill(run) at the end recurses into
        // these only when their types are [Serializable] plain classes.
        Fill(score, t);

        var comment = run.sickComment = new SickComment();
        comment.redPart = Obj("redPart", t, false);
        comment.lb_comment = Add<UILabel>("lb_comment", t, false);
        comment.yellowPart = Add<TweenScale>("yellowPart", t, false);
        comment.yellowPart_text = Obj("yellowPart_text", t, false);
        comment.popup[0] = Add<TweenAlpha>("popup0", t, false);
        for (int i = 0; i < 2; i++) comment.analysis[i] = Add<UILabel>(i == 0 ? "analysisTitle" : "analysisText", t).gameObject.AddComponent<TweenAlpha>();
        Fill(comment, t);

        var over = run.sickGameover = new SickGameOver();
        // Positional true, true means collider off and hidden: the five end buttons, ids 1 to 5,
        // start inactive and untappable.
        over.btnBack = Button("Btn_ScoreBack", t, 1, run, true, true).gameObject;
        over.btnAgain = Button("Btn_Again", t, 2, run, true, true).gameObject;
        over.btnLine = Button("Btn_Line", t, 3, run, true, true).gameObject;
        over.btnTwitter = Button("Btn_Twitter", t, 4, run, true, true).gameObject;
        over.btnFB = Button("Btn_Facebook", t, 5, run, true, true).gameObject;
        // Id 0, active but with its collider off, so it shows on screen but takes no tap.
        over.touchScreen[0] = Button("TouchToContinue", t, 0, run, colliderOff: true).gameObject.AddComponent<TweenAlpha>();
        Fill(over, t);
        Fill(run, t);
        return run.gameObject;
    }
}
