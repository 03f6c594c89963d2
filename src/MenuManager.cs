/*
 * Runs the menu screen. Start loads one of two backgrounds and MenuFadeIn plays the MenuBotton
 * intro, waiting after each step for the duration that step returns. Taps reach ButtonClick, which
 * is guarded by lockOpration: the flag starts true, is set on each accepted tap and is cleared by
 * the coroutine that ends the flow, such as MainBtnFadeOut, BackMainMenu or CancelPurchaseAndBack.
 * When SickGame.ShowItemEvent returns true, the collection page opens instead, and the lock stays
 * until a CloseItemShowPage coroutine runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// Holds the menu's tween and sprite references and keeps buttonID, the selected mode, within 0 to
/// 2. Each animation method starts its tweens and returns a duration in seconds, which MenuManager
/// waits out before calling the next one.
/// </summary>
[System.Serializable]
public class MenuBotton
{
    public TweenPosition fadeinEffe, fadeinBack;
    public TweenPosition smalltitleMove;
    public UISprite mainButton;
    public int buttonID;
    public UISprite[] displayButton = new UISprite[3];
    public UISprite[] smalltitle = new UISprite[2];
    public UISprite[] arrow = new UISprite[2];
    public UITweener[] arrowTweener = new UITweener[4];
    public TweenPosition[] arrowMove = new TweenPosition[2];
    public TweenPosition[] mainMuttonMove = new TweenPosition[2];
    public UITweener[] toolButton = new UITweener[4];
    public TweenAlpha[] circle = new TweenAlpha[3];

    internal float DisplayButtonInit()
    {
        buttonID = 0;
        fadeinEffe.gameObject.SetActive(true);
        fadeinEffe.ResetToBeginning();
        fadeinBack.ResetToBeginning();
        displayButton[0].spriteName = "main_startBtn_1blur";
        displayButton[1].gameObject.SetActive(true);
        displayButton[2].gameObject.SetActive(true);
        fadeinEffe.PlayForward();
        return fadeinEffe.duration;
    }

    internal float DisplayButtonBack()
    {
        displayButton[1].gameObject.SetActive(false);
        displayButton[2].gameObject.SetActive(false);
        displayButton[0].spriteName = "main_startBtn_1";
        fadeinBack.PlayForward();
        return fadeinBack.duration;
    }

    internal float SmallTitleFadin()
    {
        mainButton.gameObject.SetActive(true);
        fadeinEffe.gameObject.SetActive(false);
        var al = smalltitle[1].GetComponent<TweenAlpha>();
        al.ResetToBeginning();
        al.PlayForward();
        smalltitleMove.ResetToBeginning();
        smalltitleMove.PlayForward();
        return smalltitleMove.duration;
    }

    /// <summary>
    /// The arrows start gray with their tweens reset; the second arrow is scaled by -1 so that one
    /// sprite serves both directions.
    /// </summary>
    internal float ArrorFadeIn()
    {
        arrow[0].color = arrow[1].color = Color.gray;
        foreach (var item in arrowTweener)
        {
            item.ResetToBeginning();
        }
        arrow[0].transform.localScale = Vector3.one;
        arrow[1].transform.localScale = -Vector3.one;
        foreach (var item in arrowMove)
        {
            item.ResetToBeginning();
            item.PlayForward();
        }
        circle[0].transform.parent.gameObject.SetActive(true);
        return arrowMove[0].duration;
    }

    /// <summary>
    /// Returns half of the first tool button's duration, so the next step begins while those tweens
    /// are still playing.
    /// </summary>
    internal float ArrorFadeInFinished()
    {
        arrow[0].color = arrow[1].color = Color.white;
        foreach (var item in arrowTweener)
        {
            item.PlayForward();
        }

        foreach (var item in toolButton)
        {
            item.ResetToBeginning();
        }
        toolButton[0].PlayForward();
        toolButton[1].PlayForward();
        return toolButton[0].duration * .5f;
    }

    //ButtonMoveOut
    internal float ButtonMoveOut(int id)
    {
        // id is -1 or 1 and sets the direction: the button slides out to x = -350·id, and the next
        // one enters from 100·id and settles at -20·id. buttonID wraps, so 2 plus 1 gives 0 and 0
        // minus 1 gives 2. Only the circle at the new buttonID plays forward; the others reverse.
        mainButton.spriteName += "blur";
        mainMuttonMove[0].ResetToBeginning();
        mainMuttonMove[0].to = new Vector3(-350 * id, 480, 0);
        mainMuttonMove[1].from = new Vector3(100 * id, 480, 0);
        mainMuttonMove[2].to = new Vector3(-20 * id, 480, 0);
        buttonID += id;
        if (buttonID < 0)
            buttonID = 2;
        if (buttonID > 2)
            buttonID = 0;
        var fa = smalltitle[1].GetComponent<TweenAlpha>();
        var fb = mainButton.GetComponent<TweenAlpha>();
        fa.PlayReverse();
        smalltitleMove.PlayReverse();
        mainMuttonMove[0].PlayForward();
        fb.PlayForward();
        for (int i = 0; i < 3; i++)
        {
            if (i == buttonID)
                circle[i].PlayForward();
            else
                circle[i].PlayReverse();
        }
        return mainMuttonMove[0].duration;

    }

    //ButtonMoveIn
    internal float ButtonMoveIn()
    {
        // Sprite names come from buttonID + 1, so buttonID 1 shows main_startBtn_2blur and
        // main_title_2. The blurred button then slides in from the side set in ButtonMoveOut.
        mainButton.gameObject.SetActive(false);
        mainMuttonMove[0].enabled = false;
        mainButton.spriteName = string.Format("main_startBtn_{0}blur",(buttonID+1));
        smalltitle[0].spriteName = string.Format("main_title_{0}",(buttonID+1));
        smalltitle[1].spriteName = string.Format("main_title_{0}w",(buttonID+1));
        var fa = smalltitle[1].GetComponent<TweenAlpha>();
        fa.PlayForward();
        smalltitleMove.PlayForward();
        var fb = mainButton.GetComponent<TweenAlpha>();
        fb.PlayReverse();
        mainButton.gameObject.SetActive(true);
        mainMuttonMove[1].ResetToBeginning();
        mainMuttonMove[1].PlayForward();
        return mainMuttonMove[1].duration;

    }

    //ButtonMoveInBack
    internal float ButtonMoveInBack()
    {
        mainMuttonMove[1].enabled = false;
        mainButton.spriteName = mainButton.spriteName.Replace("blur",string.Empty);
        mainMuttonMove[1].enabled = false;
        mainMuttonMove[2].ResetToBeginning();
        mainMuttonMove[2].PlayForward();
        return mainMuttonMove[2].duration;
    }
}

public class MenuManager : MonoBehaviour
{
    public MenuBotton menuButton;
    public AudioClip[] soundEffe;
    public TweenAlpha translator;
    public Transform uiRoot;
    public Camera cam;
    public GameObject mainmenu;
    public Transform BgParent;

    private GameObject bg;
    private GameObject subPage;
    private TweenAlpha qurchaseTip;

    /// <summary>
    /// Counts consecutive taps with id 1 toward item 5; any other id resets it.
    /// </summary>
    private int rightNum = 0;
    /// <summary>
    /// Sprites of the ten BG1 item buttons; they are filled only when BG1 is loaded, so they stay
    /// null with BG2.
    /// </summary>
    private UISprite[] itemSpr = new UISprite[10];
    private bool lockOpration = true;

    // Use this for initialization
    IEnumerator Start()
    {
        // Below 10, Sick_itemNum selects BG1, and every item button's ButtonClick target points at
        // this object; at 10 or more, BG2 is used.
        int itemNum = PlayerPrefs.GetInt("Sick_itemNum");
        if (itemNum < 10)
        {
            yield return bg = Instantiate(Resources.Load("Menu/BG1")) as GameObject;
            BG1 bg1 = bg.GetComponent<BG1>();
            for (int i = 0; i < 10; i++)
            {
                bg1.items[i].GetComponent<ButtonClick>().target = transform;
                itemSpr[i] = bg1.items[i].GetComponent<UISprite>();
            }
        }
        else
        {
            yield return bg = Instantiate(Resources.Load("Menu/BG2")) as GameObject;
        }
        bg.transform.parent = BgParent;
        bg.transform.localScale = Vector3.one;
        bg.transform.localPosition = Vector3.zero;
        bg.SetActive(true);
        // With Sick_itemShown 0, the background is told one less than Sick_itemNum; with 9 and
        // Sick_itemShown 1, it is told 10. For example, 4 unshown sends 3, 5 shown sends 5, and 9
        // shown sends 10.
        if (itemNum > 0 && itemNum < 10)
        {
            int itemShown = PlayerPrefs.GetInt("Sick_itemShown");
            if(itemNum==9&&itemShown == 1)itemNum = 10;
            else if(itemShown == 0)itemNum -= 1;
            bg.SendMessage("SetItem", itemNum);
        }
        if(Application.isMobilePlatform)
        {
            SickGame.aSource = GetComponent<AudioSource>();
        }
        GetComponent<AudioSource>().Play();
        translator.PlayForward();
        StartCoroutine("MenuFadeIn");
    }

    /// <summary>
    /// Differs from ShowItemWithNum only in the number sent with Collec_ShowItem: -1 here, a
    /// specific number there.
    /// </summary>
    IEnumerator ShowItem()
    {
        GameObject clone = null;
        yield return clone = Instantiate(Resources.Load("Menu/ColleSystem")) as GameObject;
        clone.transform.parent = uiRoot;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        clone.SetActive(true);
        clone.SendMessage("Collec_ShowItem", -1);
    }

    IEnumerator ShowItemWithNum(int id)
    {
        GameObject clone = null;
        yield return clone = Instantiate(Resources.Load("Menu/ColleSystem")) as GameObject;
        clone.transform.parent = uiRoot;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        clone.SetActive(true);
        clone.SendMessage("Collec_ShowItem", id);
    }

    /// <summary>
    /// The background reveals item Sick_itemNum, and Sick_itemShown is set to 1, which changes what
    /// Start sends next time. After 1 s and an asset unload, itemNum 9 also activates itemSpr[9];
    /// then taps are accepted again.
    /// </summary>
    IEnumerator CloseItemShowPage(GameObject obj)
    {
        Destroy(obj);
        int itemNum = PlayerPrefs.GetInt("Sick_itemNum");
        GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
        // DontRequireReceiver stops SendMessage from logging an error when the background has no
        // ShowItem handler.
        bg.SendMessage("ShowItem", itemNum,SendMessageOptions.DontRequireReceiver);
        PlayerPrefs.SetInt("Sick_itemShown", 1);
        yield return new WaitForSeconds(1f);
        yield return Resources.UnloadUnusedAssets();
        if(itemNum == 9)
            itemSpr[9].gameObject.SetActive(true);
        lockOpration = false;
    }

    /// <summary>
    /// Destroys the page without the reveal, sound or PlayerPrefs change of CloseItemShowPage, then
    /// unloads assets and releases the lock.
    /// </summary>
    IEnumerator CloseItemShowPage_Unauto(GameObject obj)
    {
        Destroy(obj);
        yield return Resources.UnloadUnusedAssets();
        lockOpration = false;
    }

    /// <summary>
    /// Each MenuBotton step returns how long its tweens take, and waiting for that value keeps the
    /// steps from overlapping.
    /// </summary>
    IEnumerator MenuFadeIn()
    {
        yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(menuButton.DisplayButtonInit());
        yield return new WaitForSeconds(menuButton.DisplayButtonBack());
        yield return new WaitForSeconds(menuButton.SmallTitleFadin());
        yield return new WaitForSeconds(menuButton.ArrorFadeIn());
        yield return new WaitForSeconds(menuButton.ArrorFadeInFinished());
        menuButton.toolButton[2].PlayForward();
        menuButton.toolButton[3].PlayForward();
        yield return new WaitForSeconds(menuButton.toolButton[2].duration);
        // Opens the collection page instead of unlocking; showAD is cleared on this path only.
        if (SickGame.ShowItemEvent())
        {
			SickGame.showAD = false;
            StartCoroutine("ShowItem");
            yield break;
        }
        lockOpration = false;
    }



    /// <summary>
    /// Ids: 0 main button, -1 and 1 arrows, 2 and 3 tool buttons, 11 to 19 items, 20 stage clear.
    /// Any other id starts nothing and leaves lockOpration true.
    /// </summary>
    void ButtonClick(int id)
    {
        if(lockOpration)return;
        lockOpration = true;
        // While item 5 is obtainable, 20 id-1 taps in a row grant it; the tap is still handled
        // normally by the switch below.
        if (SickGame.ReadyGetItem(5))
        {
            if (id == 1)
            {
                if (id < 20)
                    ++rightNum;
                if (rightNum == 20)
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEffe[2]);
                    SickGame.GetItem(5);
                }
            }
            else
            {
                rightNum = 0;
            }
        }
        switch (id)
        {
            case 0:
                StartCoroutine("MainButtonClick");
                break;
            case -1:
            case 1:
                StartCoroutine("MainBtnFadeOut", id);
                break;
            case 2:
                StartCoroutine("SpriteGray", menuButton.toolButton[0].GetComponent<UISprite>());
                StartCoroutine("ShowSubpage", id);
                break;
            case 3:
                StartCoroutine("SpriteGray", menuButton.toolButton[2].GetComponent<UISprite>());
                StartCoroutine("ShowSubpage", id);
                break;
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                StartCoroutine("ItemClick", id);
                break;
            case 20:
                StartCoroutine("StageClear");
                break;
        }
    }

    /// <summary>
    /// Sets Sick_itemNum to 10 so the next Start loads BG2, fades out, plays GameClear.mp4 full
    /// screen with hidden controls, then reloads the current scene.
    /// </summary>
    IEnumerator StageClear()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);
        PlayerPrefs.SetInt("Sick_itemNum",10);
        itemSpr[9].gameObject.SetActive(false);
        translator.PlayReverse();
        yield return new WaitForSeconds(translator.duration);
        yield return new WaitForSeconds(1);
        Handheld.PlayFullScreenMovie("GameClear.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Ids 11 to 19 map to itemSpr 0 to 8 and to item numbers 1 to 9; id 13, for example, flashes
    /// itemSpr[2] and shows item 3.
    /// </summary>
    IEnumerator ItemClick(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);
        StartCoroutine("SpriteGray", itemSpr[id - 11]);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("ShowItemWithNum", id - 10);
    }

    /// <summary>
    /// Fades out, replaces the main menu with QuestionList (2) or Settings (3), fades back in, and
    /// only then sends Init; BackMainMenu reverses this.
    /// </summary>
    IEnumerator ShowSubpage(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);
        translator.PlayReverse();
        yield return new WaitForSeconds(translator.duration);
        mainmenu.SetActive(false);
        switch (id)
        {
            case 2:
                yield return subPage = Instantiate(Resources.Load("Menu/QuestionList")) as GameObject;
                break;
            case 3:
                yield return subPage = Instantiate(Resources.Load("Menu/Settings")) as GameObject;
                break;
        }
        subPage.SendMessage("SetCamera", cam);
        subPage.transform.parent = uiRoot;
        subPage.transform.localScale = Vector3.one;
        subPage.transform.localPosition = Vector3.zero;
        translator.PlayForward();
        yield return new WaitForSeconds(translator.duration);
        subPage.SendMessage("Init");
    }

    /// <summary>
    /// Mode 0 always starts. Mode 1 needs LifeModeCheck and mode 2 needs GenrealModeCheck; a failed
    /// check opens the matching purchase page and returns with the lock still set.
    /// </summary>
    IEnumerator MainButtonClick()
    {
        switch (menuButton.buttonID)
        {
            case 0:
                SickGame.gametype = GameType.DailyTest;
                break;
            case 1:
                if (!LifeModeCheck())
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);
                    yield return subPage = Instantiate(Resources.Load("Menu/LifePurchasePage")) as GameObject;
                    subPage.transform.parent = uiRoot;
                    subPage.transform.localScale = Vector3.one;
                    subPage.transform.localPosition = Vector3.zero;
                    subPage.SetActive(true);
                    yield break;
                }
                SickGame.gametype = GameType.PersonalityTest;
                break;
            case 2:
                // Item 2 is granted whenever it is obtainable, whether or not this mode is
                // unlocked.
                if(SickGame.ReadyGetItem(2))
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEffe[2]);
                    SickGame.GetItem(2);
                }
                if (!GenrealModeCheck())
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);
                    yield return subPage = Instantiate(Resources.Load("Menu/GenrealPurchasePage")) as GameObject;
                    subPage.transform.parent = uiRoot;
                    subPage.transform.localScale = Vector3.one;
                    subPage.transform.localPosition = Vector3.zero;
                    subPage.SetActive(true);
                    yield break;
                }
                SickGame.gametype = GameType.GenealogyTest;
                break;
        }
        // The arrows hide, the music stops for the start sound, and the Game scene loads after 1
        // s, with SickGame.gametype holding the choice.
        menuButton.arrow[0].gameObject.SetActive(false);
        menuButton.arrow[1].gameObject.SetActive(false);
        translator.PlayReverse();
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().PlayOneShot(soundEffe[0]);
        StartCoroutine("SpriteGray", menuButton.mainButton);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Game");
    }

    //收入log
    //id 0:購買成功
    //id 1:GooglePlay進入購買頁
    public void GoogleIncomeLog( int id)
    {
        // Does nothing without a GoogleAnalytics instance; ids 0 and 1 log fixed screen names, and
        // any other id logs a name with the id appended.
        if (!GoogleAnalytics.instance)
        {
            return;
        }
        string log = string.Empty;
        switch (id)
        {
            case 0:
                log = "[收入] 內購買成功";
                break;
            case 1:
                log = "[收入] 我要支持";
                break;
            default:
                log = "[收入] 異常-" + id;
                break;
        }
        GoogleAnalytics.instance.LogScreen(log);
    }



    /// <summary>
    /// Free players may use the personality mode only when Sick_DailyTestDate is today and
    /// Sick_DailyTestTimes is at least 6; otherwise the check returns false. SickGame.Init sets
    /// the date at launch and again on Settings' reset.
    /// </summary>
    bool LifeModeCheck()
    {
        if (PlayerPrefs.GetInt("Sick_FullVersion") == 0)
        {
            // Only calendar dates are compared, so any time today passes and a stored date from
            // yesterday fails.
            if (System.DateTime.Now.Date != System.Convert.ToDateTime(PlayerPrefs.GetString("Sick_DailyTestDate")).Date)
            {
                return false;
            }
            if (PlayerPrefs.GetInt("Sick_DailyTestTimes") < 6)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Only a Sick_FullVersion of exactly 1 unlocks this mode, while LifeModeCheck accepts any
    /// nonzero value; with 2, for example, the life mode opens and this one does not.
    /// </summary>
    bool GenrealModeCheck()
    {
        if (PlayerPrefs.GetInt("Sick_FullVersion") != 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A negative id flashes the left arrow and any other id the right one; the three MenuBotton
    /// steps then run back to back.
    /// </summary>
    IEnumerator MainBtnFadeOut(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);
        UISprite spr = id < 0 ? menuButton.arrow[0] : menuButton.arrow[1];
        StartCoroutine("SpriteGray", spr);
        yield return new WaitForSeconds(menuButton.ButtonMoveOut(id));
        yield return new WaitForSeconds(menuButton.ButtonMoveIn());
        yield return new WaitForSeconds(menuButton.ButtonMoveInBack());
        if (SickGame.ShowItemEvent())
        {
            StartCoroutine("ShowItem");
            yield break;
        }
        lockOpration = false;
    }

    /// <summary>
    /// Always ends the sprite white, whatever its earlier color.
    /// </summary>
    IEnumerator SpriteGray(UISprite spr)
    {
        spr.color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        spr.color = Color.white;
    }

    /// <summary>
    /// Fades out, destroys the subpage, restores the main menu, frees assets, fades in, and sends
    /// ReadyEffect to the background before checking ShowItemEvent.
    /// </summary>
    IEnumerator BackMainMenu()
    {
        translator.PlayReverse();
        yield return new WaitForSeconds(translator.duration);
        Destroy(subPage);
        mainmenu.SetActive(true);
        yield return Resources.UnloadUnusedAssets();
        translator.PlayForward();
        yield return new WaitForSeconds(translator.duration);
        bg.SendMessage("ReadyEffect");
        if (SickGame.ShowItemEvent())
        {
            StartCoroutine("ShowItem");
            yield break;
        }
        lockOpration = false;
    }

    /// <summary>
    /// Called by the purchase pages' MenuBack; it plays subPage's TweenAlpha, waits for its
    /// duration and destroys subPage, so subPage must still hold the purchase page.
    /// </summary>
    internal IEnumerator CancelPurchaseAndBack()
    {
        var al = subPage.GetComponent<TweenAlpha>();
        al.PlayForward();
        yield return new WaitForSeconds(al.duration);
        Destroy(subPage);
        if (SickGame.ShowItemEvent())
        {
            StartCoroutine("ShowItem");
            yield break;
        }
        lockOpration = false;
    }
}
