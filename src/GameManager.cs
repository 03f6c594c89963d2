/*
 * Runs one quiz round in the game scene and then its result screen. Start plays the intro clip,
 * sets the question count from the game type, loads the question and answer lists and shows the
 * opening dialogue; dismissing it starts the first question. Each answer goes through
 * AnswardButtonClick, which adds to the score, moves the progress mask that FixedUpdate animates,
 * may show a comment, and then shows either the next question or, after the last one, the results.
 * The lockOpration flag gates all input: a click sets it, and only the end of Start, the end of
 * ActiveQuestion or a menu cancel clears it.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameManager : MonoBehaviour
{
    public SickSystem sickSystem;
    public QuestionSystem questionSystem;
    public DialogueSystem dialogue;
    public FlashEffect flashEffec;
    public Transform uiroot;
    public AudioClip[] soundEffects;

    public UISprite btnMenu;
    /// <summary>
    /// Objects hidden when the result screen appears.
    /// </summary>
    public GameObject[] reset = new GameObject[3];
    GameObject gamemenu;

    /// <summary>
    /// Digits 1 to 3 of each Daily Test answer, appended in order and never cleared, so a sequence
    /// is matched anywhere in the whole answer history.
    /// </summary>
    string inputCode = string.Empty;
    /// <summary>
    /// Starts locked so no input is taken before the intro finishes.
    /// </summary>
    protected bool lockOpration = true;
    /// <summary>
    /// Inspector-set fade duration of the question picture, cached because answering can shorten it
    /// to 0.1 seconds and ActiveQuestion restores it.
    /// </summary>
    float quesPicAlphaDuration;
    
    #region  internal methods  
    /// <summary>
    /// Moves the progress mask toward its target: lerp grows by three times the frame time, so a
    /// full move from clipOffset[0] to clipOffset[1] takes about a third of a second.
    /// AnswardButtonClick restarts it by setting lerp to 0; at 1 this does nothing.
    /// </summary>
    void FixedUpdate()
    {
        if (sickSystem.lerp >= 1) return;
        sickSystem.lerp += Time.deltaTime * 3;
        sickSystem.lerp = Mathf.Clamp01(sickSystem.lerp);
        sickSystem.mask.clipOffset = Vector2.Lerp(sickSystem.clipOffset[0], sickSystem.clipOffset[1], sickSystem.lerp);
    }
    
    IEnumerator Start()
    {
        quesPicAlphaDuration = questionSystem.quesPicAlpha.duration;
        // Yielding the new clip object only waits one frame before it is parented and placed.
        yield return flashEffec.flashClip = Instantiate(Resources.Load("FlashEffe/GameStart") as GameObject) as GameObject;
        flashEffec.flashClip.transform.parent = flashEffec.target;
        flashEffec.flashClip.transform.localPosition = new Vector3(-300f, 450f, 0f);
        GetComponent<AudioSource>().PlayOneShot(soundEffects[0]);
        
        GoogleLevelLog();

        // The intro clip stays for 4.3 seconds before it is destroyed and its assets released.
        yield return new WaitForSeconds(4.3f);
        Destroy(flashEffec.flashClip);
        Resources.UnloadUnusedAssets();

        // The question count must be set before the lists are fetched, since GetQuestions is given
        // it.
        switch (SickGame.gametype)
        {
            case GameType.DailyTest:
                questionSystem.quesNumMax = 10;
                break;
            case GameType.PersonalityTest:
                questionSystem.quesNumMax = 20;
                break;
            case GameType.GenealogyTest:
                questionSystem.quesNumMax = 50;
                break;
        }

        QuestionAnswerText qList = new QuestionAnswerText();
        var answer = qList.GetQuestions(questionSystem.quesNumMax);
        // Index 0 holds the question strings and index 1 the matching answer strings, both read
        // later by NextQues.
        questionSystem.q = answer[0];
        questionSystem.a = answer[1];

        CommentText comment = new CommentText();
        StartCoroutine("ShowSickGirl", comment.GetStartDialogue());
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().PlayOneShot(soundEffects[5]);
        // Input is unlocked only after the girl has moved in and the first dialogue tween has run;
        // the touch overlay is dismissed through ButtonClick id 3.
        yield return new WaitForSeconds(dialogue.sickgirlMove.duration + dialogue.dialoTween[0].duration);
        dialogue.touchScreen.SetActive(true);
        lockOpration = false;
    }

    /// <summary>
    /// Reports the current test kind to Google Analytics as a screen name; skipped when no
    /// analytics instance exists.
    /// </summary>
    public void GoogleLevelLog() 
    {
        if (GoogleAnalytics.instance == null) return;

        string str = string.Empty;
        switch (SickGame.gametype)
        {
            case GameType.DailyTest:
                str = "[關卡] 每日測驗";
                break;
            case GameType.PersonalityTest:
                str = "[關卡] 人生測驗";
                break;
            case GameType.GenealogyTest:
                str = "[關卡] 祖宗測驗";
                break;
        }

        GoogleAnalytics.instance.LogScreen(str);
    }

    /// <summary>
    /// Entry point for game buttons: ids 0 to 2 are answers, 3 dismisses the intro, 4 opens the
    /// pause menu. The lock taken here is not released on these paths; ActiveQuestion or a menu
    /// cancel releases it later.
    /// </summary>
    IEnumerator ButtonClick(int id)
    {
        if (lockOpration) yield break;
        lockOpration = true;

        switch (id)
        {
            case 0:
            case 1:
            case 2:
                StartCoroutine("AnswardButtonClick", id);
                break;
            case 3:
                DestroyImmediate(dialogue.touchScreen);
                GetComponent<AudioSource>().PlayOneShot(soundEffects[3]);

                foreach (var btn in questionSystem.buttons)
                {
                    btn.buttonScale.GetComponent<Collider>().enabled = true;
                }
                
                // currentQuesID starts at -1, so this increment makes it 0 before ActiveQuestion
                // calls NextQues for the first question.
                HideSickGirl();
                yield return questionSystem.currentQuesID++;
                StartCoroutine("ActiveQuestion");
                break;
            case 4:
                GetComponent<AudioSource>().PlayOneShot(soundEffects[3]);
                // Music is lowered while the menu is open; the cancel path in GameMenuClick
                // restores full volume.
                GetComponent<AudioSource>().volume = 0.2f;
                btnMenu.color = Color.gray;
                yield return new WaitForSeconds(0.2f);
                btnMenu.color = Color.white;
                yield return gamemenu = Instantiate(Resources.Load("Game/GameMenu") as GameObject) as GameObject;
                gamemenu.transform.parent = uiroot;
                gamemenu.transform.localScale = Vector3.one;
                gamemenu.transform.localPosition = Vector3.zero;
                gamemenu.SetActive(true);
                // The menu is given progress as answered/total, for example 3/10.
                gamemenu.SendMessage("SetProgress", string.Format("{0}/{1}",questionSystem.currentQuesID,questionSystem.quesNumMax));
                break;
        }
    }

    /// <summary>
    /// Handles a pause menu choice identified by the sprite's name. Back leaves for the Menu scene
    /// after 0.5 seconds, granting item 8 first if it is ready; Nothing and Cancel destroy the menu
    /// and unlock input.
    /// </summary>
    IEnumerator GameMenuClick(UISprite spr)
    {
        StartCoroutine(SpriteGray(spr));
        switch (spr.name)
        {
            case "Btn_Back":
                GetComponent<AudioSource>().Stop();

                if (SickGame.ReadyGetItem(8))
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEffects[7]);
                    SickGame.GetItem(8);
                }
                else
                {
                    GetComponent<AudioSource>().PlayOneShot(soundEffects[6]);
                }

                yield return new WaitForSeconds(0.5f);
                UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
                break;
            case "Btn_Nothing":
            case "Btn_Cancel":
                GetComponent<AudioSource>().volume = 1f;
                GetComponent<AudioSource>().PlayOneShot(soundEffects[6]);
                yield return new WaitForSeconds(0.3f);
                DestroyImmediate(gamemenu);
                yield return Resources.UnloadUnusedAssets();
                lockOpration = false;
                break;
        }
    }
    #endregion

    #region  Game Managing 
    IEnumerator SpriteGray(UISprite spr)
    {
        spr.color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        spr.color = Color.white;
    }

    /// <summary>
    /// Processes one answer id from 0 to 2: flashes the button, moves the progress mask, adds the
    /// answer's score, records the best score given for this question, may show a comment, and
    /// finally shows the next question or the results.
    /// </summary>
    IEnumerator AnswardButtonClick(int id)
    {
        if (SickGame.gametype == GameType.DailyTest)
        {
            inputCode += (id + 1).ToString();
            // Item 3 is granted when the answer history contains this sequence of choices.
            if (SickGame.ReadyGetItem(3) && inputCode.Contains("3331112223"))
            {
                GetComponent<AudioSource>().PlayOneShot(soundEffects[7]);
                SickGame.GetItem(3);
            }
        }

        GetComponent<AudioSource>().PlayOneShot(soundEffects[5]);
        UISprite spr = questionSystem.buttons[id].buttonScale.GetComponent<UISprite>();
        spr.color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        spr.color = Color.white;

        // Setting lerp to 1 halts FixedUpdate while both endpoints change. Each answered question
        // moves the mask up by 406 / quesNumMax in integer division: with 10 questions, going from
        // question 2 to 3 moves y from -406 + 40 * 2 = -326 to -286. Setting lerp to 0 then starts
        // the animation.
        sickSystem.lerp = 1;
        sickSystem.clipOffset[0] = new Vector2(-280,
            -406 + (406 / questionSystem.quesNumMax) * questionSystem.currentQuesID);
        yield return questionSystem.currentQuesID++;
        sickSystem.clipOffset[1] = new Vector2(-280,
            -406 + (406 / questionSystem.quesNumMax) * questionSystem.currentQuesID);
        sickSystem.lerp = 0;
        sickSystem.score += questionSystem._currentScore[id];

        // PlayerPrefs keeps the highest score ever given on each question index, defaulting to 0.
        if (PlayerPrefs.GetInt("Sick_Question" + questionSystem.quesIndex, 0) < questionSystem._currentScore[id])
        {
            PlayerPrefs.SetInt("Sick_Question" + questionSystem.quesIndex, questionSystem._currentScore[id]);
        }

        // An answer worth 3 points triggers the sick mode: a meter step, the glass and camera
        // effects, and a tinted comment.
        bool onSickMode = questionSystem._currentScore[id] == 3; 

        CommentText comment = new CommentText();
        string answeredMsg = comment.GetAnsweredComment(onSickMode);
 
        if (onSickMode)
        {
            sickSystem.SetSickBlock();
            // All three question tweens are shortened to 0.1 seconds so the question clears before
            // the girl appears; ActiveQuestion restores them.
            float CommonDuration = .1f;           
            questionSystem.questionMask.duration = 
            questionSystem.quesPicAlpha.duration = 
            questionSystem.questionPos.duration = CommonDuration;
            StartCoroutine(DeactiveQuestion());
            yield return new WaitForSeconds(CommonDuration);

            GetComponent<AudioSource>().PlayOneShot(soundEffects[4]);
            sickSystem.ShowEffe();
            sickSystem.camEffe.ResetToBeginning();
            sickSystem.camEffe.PlayForward();
            dialogue.dialoTween[1].GetComponent<UITexture>().color = new Color(1, 0, .56f, 0);

            StartCoroutine("ShowSickGirl", answeredMsg);
            yield return new WaitForSeconds(sickSystem.glassTween[0].duration);
            HideSickGirl();
        }
        else
        {   // 40%隨機回覆蓋黑幕
            // Range(0, 100) yields 0 to 99, so 60 and above covers 40 of the 100 values.
            int randomNum = UnityEngine.Random.Range(0, 100); 

            if (randomNum >= 60)
            {
                float CommonDuration = .1f;                
                questionSystem.questionMask.duration = 
                questionSystem.quesPicAlpha.duration = 
                questionSystem.questionPos.duration = CommonDuration;
                StartCoroutine(DeactiveQuestion());
                yield return new WaitForSeconds(CommonDuration);

                dialogue.dialoTween[1].GetComponent<UITexture>().color = new Color(0, 0, 0, 0);
                StartCoroutine("ShowSickGirl", answeredMsg);
                yield return new WaitForSeconds(sickSystem.glassTween[0].duration);
                HideSickGirl();
            }
            else
            {
                StartCoroutine(DeactiveQuestion());
                yield return new WaitForSeconds(1f);
            }
        }

        // currentQuesID was incremented above, so after the last answer it equals quesNumMax and
        // the result screen is built instead of another question.
        if (questionSystem.currentQuesID >= questionSystem.quesNumMax)
        {   // 顯示分數
            GetComponent<AudioSource>().Stop();

            if (SickGame.ReadyGetItem(1))
            {
                GetComponent<AudioSource>().PlayOneShot(soundEffects[7]);
                SickGame.GetItem(1);
            }
            yield return flashEffec.flashClip = Instantiate(Resources.Load("FlashEffe/GameOver") as GameObject) as GameObject;
            flashEffec.flashClip.transform.parent = flashEffec.target;
            flashEffec.flashClip.transform.localPosition = new Vector3(-300f, 450f, 0f);

            GetComponent<AudioSource>().PlayOneShot(soundEffects[2]);
            yield return new WaitForSeconds(2f);

            Destroy(flashEffec.flashClip);
            Resources.UnloadUnusedAssets();

            GameObject clone = null;
            foreach (GameObject go in reset)
            {
                go.SetActive(false);
            }
            yield return clone = Instantiate(Resources.Load("Game/RunScore") as GameObject) as GameObject;
            clone.transform.parent = uiroot;
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            clone.SetActive(true);

            if (SickGame.gametype == GameType.DailyTest)
            {   // 記錄檢測次數
                // Daily runs are counted per calendar day: a date differing from the stored one,
                // including an absent or unreadable one that leaves the default value, resets the
                // count to 1; the same day adds 1.
                DateTime now = DateTime.Now.Date;
                DateTime lastDate;
                DateTime.TryParse(PlayerPrefs.GetString("Sick_DailyTestDate"), out lastDate);
                if (now != lastDate)
                {
                    string date = now.Date.ToString("yyyy-MM-dd HH:mm:ss");
                    PlayerPrefs.SetString("Sick_DailyTestDate", date);
                    PlayerPrefs.SetInt("Sick_DailyTestTimes", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("Sick_DailyTestTimes", (PlayerPrefs.GetInt("Sick_DailyTestTimes") + 1));
                }
            }

            RunScore run = clone.GetComponent<RunScore>();
            string[] info = null;
            int _score = 0;

            AnalysisText analysis = new AnalysisText();
            switch (SickGame.gametype)
            {   // 結果分析
                case GameType.DailyTest:
                    // The raw score is scaled toward a 0 to 99 range by the question count: 10
                    // Daily answers worth 3 each give 30, and 30 * 3.33 = 99.9 floors to 99, the
                    // top band; 20 such answers * 1.66 and 50 * 0.66 also give 99. The displayed
                    // score multiplies the scaled value again, here 99 * 3 = 297.
                    PlayerPrefs.SetInt("Sick_LastDailyScore", Mathf.FloorToInt(sickSystem.score * 3.33f));
                    info = analysis.GetDailyAnalysis(Mathf.FloorToInt(sickSystem.score * 3.33f));
                    _score = Mathf.FloorToInt(sickSystem.score * 3.33f) * 3;
                    break;
                case GameType.PersonalityTest:
                    PlayerPrefs.SetInt("Sick_PersonalityScore", Mathf.FloorToInt(sickSystem.score * 1.66f));
                    info = analysis.GetLifeAnalysis(Mathf.FloorToInt(sickSystem.score * 1.66f));
                    _score = Mathf.FloorToInt(sickSystem.score * 1.66f) * 5;             
                    break;
                case GameType.GenealogyTest:
                    PlayerPrefs.SetInt("Sick_LastGenealogyScore", Mathf.FloorToInt(sickSystem.score * 0.66f));
                    info = analysis.GetGenealogyAnalysis(Mathf.FloorToInt(sickSystem.score * 0.66f));
                    _score = Mathf.FloorToInt(sickSystem.score * 0.66f) * 9;                
                    break;
            }

            // 結果圖
            Texture res = null;
            // info[3] and info[4] are the left and right image paths from AnalysisText; both are
            // loaded, sized to their texture, then doubled in scale.
            run.bigtext[0].mainTexture = res = Resources.Load(info[3]) as Texture;
            yield return res;

            run.bigtext[1].mainTexture = res = Resources.Load(info[4]) as Texture;
            yield return res;

            run.bigtext[0].MakePixelPerfect();
            run.bigtext[1].MakePixelPerfect();

            Vector3 newSafeSacle = Vector3.one * 2;
            run.bigtext[1].transform.localScale = 
            run.bigtext[0].transform.localScale = newSafeSacle;
            
            // RunScore receives the sick count, the display score, the three text parts and the
            // level string.
            run.Init(sickSystem.sick, _score, info[0], info[1], info[2], info[5], uiroot);
            SickGame.showAD = true;

            yield break;
        }
        else
        {
            StartCoroutine(ActiveQuestion());
        }
    }

    #region  Show/Hide Sick Girl
    /// <summary>
    /// Shows a random guy, slides the girl in, then sets the dialogue text and plays the dialogue
    /// tweens; only the first sickgirlTweener is restarted.
    /// </summary>
    IEnumerator ShowSickGirl(string text)
    {
        dialogue.SetGuys();
        dialogue.sickgirlMove.PlayForward();
        yield return new WaitForSeconds(dialogue.sickgirlMove.duration);

        dialogue.dialo.text = text;
        dialogue.sickgirlMove.enabled = false;
        for (int i = 0; i < 1; i++)
        {
            dialogue.sickgirlTweener[i].ResetToBeginning();
            dialogue.sickgirlTweener[i].PlayForward();
        }

        foreach (var tweener in dialogue.dialoTween)
        {
            tweener.PlayForward();
        }
    }
    /// <summary>
    /// Reverses the slide-in and dialogue tweens of ShowSickGirl without changing which guy is
    /// shown.
    /// </summary>
    void HideSickGirl()
    {
        dialogue.sickgirlMove.PlayReverse();
        foreach (var tweener in dialogue.dialoTween)
        {
            tweener.PlayReverse();
        }
    }
    #endregion
    #region  Show/Hide Question

    /// <summary>
    /// Shows the question at currentQuesID, so that index must be advanced beforehand. It fades the
    /// old picture out, unloads it, loads QuesTextures/Pic plus the picture id, restores the tween
    /// durations and reveals the buttons one by one; input is unlocked only at the end.
    /// </summary>
    IEnumerator ActiveQuestion()
    {
        // 切換題目
        questionSystem.NextQues();
        
        // 回復按鈕
        questionSystem.quesPicAlpha.PlayReverse();

        yield return new WaitForSeconds(questionSystem.quesPicAlpha.duration);
        questionSystem.quesPicAlpha.enabled = false;

        // 切換題目圖
        Resources.UnloadAsset(questionSystem.quesPic.mainTexture);
        yield return Resources.UnloadUnusedAssets();
        Texture pic = null;
        questionSystem.quesPic.mainTexture = pic = Resources.Load("QuesTextures/Pic" + questionSystem.currentPicID) as Texture;
        yield return pic;

        questionSystem.questionPos.enabled = false;
        questionSystem.questionPos.transform.localPosition = Vector3.zero;
        questionSystem.questionPos.duration = 0.6f;
        questionSystem.questionMask.duration = 0.3f;
        questionSystem.quesPicAlpha.duration = quesPicAlphaDuration;
        questionSystem.questionMask.PlayForward();
        questionSystem.quesPicAlpha.PlayForward();

        foreach (var btn in questionSystem.buttons)
        {
            btn.mask.color = btn.maskColor;
            btn.buttonScale.from = Vector3.one * 1.1f;
            btn.buttonScale.to = Vector3.one;
            btn.buttonScale.PlayForward();
            yield return new WaitForSeconds(0.05f);
            btn.maskAlpha.PlayForward();
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.2f);
        lockOpration = false;
    }
    /// <summary>
    /// Slides the question away and shrinks each button back behind a black mask, 0.1 seconds
    /// apart; callers wait a fixed time rather than for this coroutine.
    /// </summary>
    internal IEnumerator DeactiveQuestion()
    {
        questionSystem.questionPos.enabled = true;
        questionSystem.questionPos.ResetToBeginning();
        questionSystem.questionPos.PlayForward();
        questionSystem.questionMask.PlayReverse();

        foreach (var item in questionSystem.buttons)
        {
            item.mask.color = Color.black;
            item.buttonScale.from = Vector3.one * 0.88f;
            item.buttonScale.to = Vector3.one;
            item.buttonScale.PlayReverse();
            item.maskAlpha.PlayReverse();
            yield return new WaitForSeconds(0.1f);
        }
    }
    #endregion
    #endregion
}

/// <summary>
/// Inspector-set question UI plus the parsed state of the current question.
/// </summary>
[Serializable]
public class QuestionSystem
{
    public UILabel question;
    public UITexture quesPic;
    public bool resourceControll;
    public AnswerButton[] buttons = new AnswerButton[3];
    public TweenAlpha quesPicAlpha;
    public TweenPosition questionPos;
    public TweenAlpha questionMask;

    internal string[] q, a;
    internal int quesNumMax;
    /// <summary>
    /// Both start at -1; currentQuesID must be raised to 0 before the first NextQues.
    /// </summary>
    internal int currentQuesID = -1, quesIndex = -1;
    internal int[] _currentScore = new int[3];
    internal int currentPicID;

    /// <summary>
    /// Parses the entries at currentQuesID. A question entry is split on ':' into an index, three
    /// '-'-separated scores, a picture id and the question text; its answer entry is split on '@'
    /// into the three button labels. Each part must exist and each number must parse, or this
    /// throws.
    /// </summary>
    internal void NextQues()
    {
        string[] question = q[currentQuesID].Split(':');
        string[] scores = question[1].Split('-');
        string[] answer = a[currentQuesID].Split('@');

        quesIndex = int.Parse(question[0]);
        for (int i = 0; i < 3; i++)
        {
            buttons[i].answer.text = answer[i];
            _currentScore[i] = int.Parse(scores[i]);
        }

        currentPicID = int.Parse(question[2]);
        this.question.text = question[3];
    }
}
[Serializable]
public class AnswerButton
{
    public TweenScale buttonScale;
    public UILabel answer;
    public UISprite mask;
    public TweenAlpha maskAlpha;
    public Color maskColor;
}

/// <summary>
/// State of the sick meter: seven color blocks, the glass and camera effects, and the progress mask
/// offsets animated by GameManager.
/// </summary>
[Serializable]
public class SickSystem
{
    public UIPanel mask;
    public GameObject glass;
    public UITweener[] glassTween;
    public TweenRotation camEffe;
    public Color[] col = new Color[7];
    public TweenColor[] block = new TweenColor[7];
    internal float lerp = 1f;
    internal int sick = 0, score = 0;
    internal Vector2[] clipOffset = new Vector2[2];

    internal void ShowEffe()
    {
        foreach (UITweener tweener in glassTween)
        {
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }
    }

    /// <summary>
    /// Advances the meter one step per sick answer, capped at 50. Below 49 it changes one block:
    /// for sick 9, chunk is 2 and block 2 moves from col[1] to col[2]. At 49 all seven blocks fade
    /// from white to col[i + 1] after the camera effect; later calls do nothing.
    /// </summary>
    internal void SetSickBlock()
    {
        if (sick > 49) return;
        if (sick == 49)
        {
            sick++;
            for (int i = 0; i < 7; i++)
            {
                block[i].from = Color.white;
                block[i].to = col[i + 1];
                block[i].delay = camEffe.duration;
                block[i].duration = 1f;
                block[i].ResetToBeginning();
                block[i].PlayForward();
            }
        }
        else
        {
            int chunk = sick / 7 + 1;
            int now = sick % 7;
            sick++;
            block[now].from = col[chunk - 1];
            block[now].to = col[chunk];
            block[now].ResetToBeginning();
            block[now].PlayForward();
        }
    }
}

[Serializable]
public class FlashEffect
{
    public Transform target;
    public GameObject flashClip;
}

[Serializable]
public class DialogueSystem
{
    public GameObject[] guys = new GameObject[4];
    public TweenPosition sickgirlMove;
    public UITweener[] sickgirlTweener = new UITweener[3];
    public UITweener[] dialoTween = new UITweener[3];
    public UILabel dialo;
    public GameObject touchScreen;

    /// <summary>
    /// Shows only the guy whose index matches a random pick and hides the others.
    /// </summary>
    internal void SetGuys() {
        int randomGuy = UnityEngine.Random.Range(0, 5);
        for (int i = 0; i < 5; i++)
        {
            guys[i].SetActive(randomGuy == i);
        }
    }
}
