// The start's scenes, in build order, built in C# as the saved scenes would hold them: only the
// objects and components that the scripts reference or look up.
using System.Collections.Generic;
using UnityEngine;
using static Build;

static class Scenes
{
    public static void Register()
    {
        // Scenes get their index in this order: Logo 0, FirstQues 1, Menu 2, Game 3, TextDebug 4.
        Engine.RegisterScene("Logo", Logo);
        Engine.RegisterScene("FirstQues", FirstQues);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Game", Game);
        Engine.RegisterScene("TextDebug", () => Add<GameTextDebug>("GameTextDebug"));
    }

    static void Logo()
    {
        // The GoogleAnalytics stub keeps the first instance through scene loads and destroys any
        // later copy.
        Add<GoogleAnalytics>("GoogleAnalytics");
        var logo = Add<LogoManager>("LogoManager");
        logo.sprite = Add<UISprite>("Logo", logo.transform);
        logo.sprite.gameObject.AddComponent<TweenAlpha>();
        Fill(logo, logo.transform);
    }

    /// <summary>Three answer buttons, Answer1..3, each its own TweenScale, answer label and mask.</summary>
    static void AnswerButtons(QuestionSystem qs, Transform parent, Component target)
    {
        for (int i = 0; i < 3; i++)
        {
            // Answer1 to Answer3 get ids 0 to 2 with colliders off, sent to target.
            var button = Button("Answer" + (i + 1), parent, i, target, colliderOff: true);
            qs.buttons[i] = new AnswerButton { buttonScale = button.gameObject.AddComponent<TweenScale>(), maskColor = Color.white };
            // The button's transform is the parent, so the fields Fill adds to each AnswerButton
            // become children of that button.
            Fill(qs.buttons[i], button.transform);
        }
        // The buttons are already set, so this pass only adds what QuestionSystem itself still
        // lacks, under parent.
        Fill(qs, parent);
    }

    static void FirstQues()
    {
        var manager = Obj("FirstGameManager");
        manager.AddComponent<AudioSource>();
        var first = manager.AddComponent<FirstGameManager>();
        first.questionSystem = new QuestionSystem();
        first.sickSystem = new SickSystem();
        // The manager is never passed to Fill: only the fields set here are given, and the eight
        // sound effects are made by hand below.
        AnswerButtons(first.questionSystem, manager.transform, first);
        first.sickSystem.mask = Add<UIPanel>("SickMeter", manager.transform);
        first.soundEffects = new AudioClip[8];
        first.translator = Add<TweenAlpha>("translator", manager.transform);
        // Clips are named se0 to se7.
        for (int i = 0; i < 8; i++) first.soundEffects[i] = new AudioClip { name = "se" + i };
    }

    static void Menu()
    {
        var root = Add<UIRoot>("UIRoot");
        var cam = Add<Camera>("MainCamera", root.transform);
        // Tagged so that lookups of the main camera by tag find it.
        cam.tag = "MainCamera";

        var managerObject = Obj("MenuManager", root.transform);
        managerObject.AddComponent<AudioSource>();
        var menu = managerObject.AddComponent<MenuManager>();
        menu.soundEffe = new AudioClip[4];
        menu.uiRoot = root.transform;
        menu.cam = cam;
        menu.mainmenu = Obj("MainMenu", root.transform);
        menu.BgParent = Obj("BgParent", root.transform).transform;
        var mb = menu.menuButton = new MenuBotton();
        var buttons = menu.mainmenu.transform;
        // Menu button ids: Btn_Start 0, Arrow_Left -1, Arrow_Right 1, Btn_QuestionList 2,
        // Btn_Settings 3.
        mb.mainButton = Button("Btn_Start", buttons, 0, menu);
        mb.mainButton.gameObject.AddComponent<TweenAlpha>();
        mb.arrow[0] = Button("Arrow_Left", buttons, -1, menu);
        mb.arrow[1] = Button("Arrow_Right", buttons, 1, menu);
        mb.smalltitle[1] = Add<UISprite>("smalltitle1", buttons);
        mb.smalltitle[1].gameObject.AddComponent<TweenAlpha>();
        mb.mainMuttonMove = new TweenPosition[3];
        mb.toolButton[0] = Button("Btn_QuestionList", buttons, 2, menu).gameObject.AddComponent<TweenAlpha>();
        // ToolButton[1] and the unset smalltitle slots are left for Fill.
        mb.toolButton[2] = Button("Btn_Settings", buttons, 3, menu).gameObject.AddComponent<TweenAlpha>();
        var circles = Obj("circles", buttons);
        for (int i = 0; i < 3; i++) mb.circle[i] = Add<TweenAlpha>("circle" + i, circles.transform);
        // The menu buttons are filled first, under MainMenu. When menu is filled next, its
        // menuButton is already set and is not replaced.
        Fill(mb, buttons);
        Fill(menu, managerObject.transform);

        var quitObject = Obj("QuitGame", root.transform);
        quitObject.AddComponent<AudioSource>();
        var quit = quitObject.AddComponent<QuitGame>();
        quit.effe = new UITweener[6];
        // Of the six effe slots, 3 is Btn_Quit (id 0) and 4 is Btn_QuitCancel (id 1); Fill makes
        // the other four.
        quit.effe[3] = Button("Btn_Quit", quitObject.transform, 0, quit).gameObject.AddComponent<TweenAlpha>();
        quit.effe[4] = Button("Btn_QuitCancel", quitObject.transform, 1, quit).gameObject.AddComponent<TweenAlpha>();
        quit.sound = new AudioClip[3];
        Fill(quit, quitObject.transform);

        var clicks = Add<ClickCircle>("ClickCircle", root.transform);
        clicks.root = root;
        clicks.cam = cam;
        // Fill skips IList fields, so this list is built by hand: three inactive circles, each
        // with a sprite and a scale tween.
        clicks.circle = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            var circle = Obj("ClickCircle" + i, clicks.transform, false);
            circle.AddComponent<UISprite>();
            circle.AddComponent<TweenScale>();
            clicks.circle.Add(circle);
        }

        var fit = Add<NGUIResolutionFit>("NGUIResolutionFit");
        fit.uiRoot = new[] { root };
        Add<FlashInit>("FlashInit").cam = cam;

        var viewport = Obj("ViewportCamera", root.transform);
        viewport.AddComponent<Camera>();
        var port = viewport.AddComponent<UIViewport>();
        port.sourceCamera = cam;
        port.topLeft = Obj("topLeft", root.transform).transform;
        // TopLeft at (-2, 1) and bottomRight at (2, -1) are both under the root.
        port.topLeft.localPosition = new Vector3(-2, 1, 0);
        port.bottomRight = Obj("bottomRight", root.transform).transform;
        port.bottomRight.localPosition = new Vector3(2, -1, 0);

        var colours = Add<GetColorRGB>("GetColorRGB");
        colours.RGBColor = new[] { new _MyColor { r = 255, g = 128, b = 0 }, new _MyColor { r = 0, g = 51, b = 255 } };
        Add<AnchorTool>("AnchorTool");
        Add<iapManager>("iapManager");
    }

    static void Game()
    {
        var root = Add<UIRoot>("UIRoot");
        var managerObject = Obj("GameManager", root.transform);
        managerObject.AddComponent<AudioSource>();
        var game = managerObject.AddComponent<GameManager>();
        game.questionSystem = new QuestionSystem();
        game.sickSystem = new SickSystem();
        game.dialogue = new DialogueSystem();
        var parent = managerObject.transform;
        game.soundEffects = new AudioClip[8];
        game.uiroot = root.transform;
        // Btn_Menu sends id 4 to the game manager.
        game.btnMenu = Button("Btn_Menu", parent, 4, game);
        AnswerButtons(game.questionSystem, parent, game);

        var sick = game.sickSystem;
        sick.glassTween = new UITweener[1];
        sick.col = new Color[8];
        // Green and blue fall from 1 to 0 over eight steps: i = 0 gives white, i = 3 gives about
        // (1, 0.571, 0.571), and i = 7 gives pure red.
        for (int i = 0; i < 8; i++) sick.col[i] = new Color(1f, 1f - i / 7f, 1f - i / 7f);

        var dialogue = game.dialogue;
        dialogue.guys = new GameObject[5];
        dialogue.sickgirlTweener = new UITweener[1];
        // Writes slot 1 of the dialoTween array the DialogueSystem already holds; Fill supplies
        // the rest.
        dialogue.dialoTween[1] = Add<UITexture>("dialoBack", parent).gameObject.AddComponent<TweenAlpha>();
        // TouchToStart is hidden, keeps its collider, and sends id 3 to the game manager.
        dialogue.touchScreen = Button("TouchToStart", parent, 3, game, hidden: true).gameObject;
        Fill(game, parent);

        // ReLoadLevel sits at the scene root, outside UIRoot.
        Obj("ReLoadLevel").AddComponent<ReLoadLevel>();
    }
}
