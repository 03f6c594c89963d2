/*
 * Runs the first-play questionnaire: three fixed questions, each with three answers packed into
 * one string separated by '@'. Start fills the inherited questionSystem, reveals the screen and
 * starts ActiveQuestion. ActiveQuestion swaps in the question image, animates the buttons and then
 * unlocks input. ButtonClick locks input, advances currentQuesID and either loops back to
 * ActiveQuestion or, after the third answer, records first play and moves to the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class FirstGameManager : GameManager
{
	public TweenAlpha translator; // 画面全体に「これ」を被せる

	/************************************

		初期設定

	************************************/
	// Setter
	private IEnumerator Start()
	{
		// 質問内容を決める
		questionSystem.q = new string[] 
		{
			"キミはこの中のどれだとおもう？",
			"え、どれも意味不明だって？",
			"『正常』でない『異常』の中にこそ真理があるんだ。キミは自分のことを『正常』だと思うかい？"
		};
		// Each entry must split on '@' into at least three parts, because ActiveQuestion reads
		// s[0] to s[2].
		questionSystem.a = new string[]
		{
			"平和を愛する＜超人ハルク＞@人見知りで言葉が話せない＜鳥人間＞@洗顔好きで肌荒れがヒドイ＜仮面男＞",
			"ウソでしょ！？どれもちゃんとした質問だよ！@これが分からないだなんて・・・信じられない・・・。@さあ、どうだろう。ワタシ自身、自分の事よく分かってないから・・・",
			"ワタシは自分のことを、すごくすごく・・・、ん？どうしてそんなこと聞くの？@そう・・・、ワタシはまともな人間じゃない。キミはワタシの事どう思う？@『正常』で『異常』なワタシっていったい・・・？"
		};
		questionSystem.quesNumMax = 3;

		// Buttonのコライダーを先に入れとく
		foreach(AnswerButton btn in questionSystem.buttons)
		{
			// Colliders are enabled up front so the buttons can receive clicks once input unlocks.
			btn.buttonScale.GetComponent<Collider>().enabled = true;
		}

		// 1秒後に画面を表示開始
		yield return new WaitForSeconds(1.0f);
		translator.PlayForward();
		GetComponent<AudioSource>().PlayOneShot(soundEffects[5]);

		// 質問1のIDをいれておく
		yield return questionSystem.currentQuesID = 0;

		// ボタンに出現Effectを入れる
		StartCoroutine(ActiveQuestion());
	}

	/************************************

		質問開始

	************************************/
	IEnumerator ActiveQuestion()
	{
		// 質問文とボタン上に書かれた文章を転写
		questionSystem.question.text = questionSystem.q[questionSystem.currentQuesID];
		string[] s = questionSystem.a[questionSystem.currentQuesID].Split('@'); // ボタンに出す回答を取得
		for(int i=0; i<3; i++)
		{
			questionSystem.buttons[i].answer.text = s[i];
		}


		// 質問と回答部分を半透明にする
		questionSystem.quesPicAlpha.PlayReverse();

		// この辺で質問前の画像は破棄する
		yield return new WaitForSeconds(questionSystem.quesPicAlpha.duration);

		// 読み込まれているテクスチャの開放
		Resources.UnloadAsset(questionSystem.quesPic.mainTexture);

		// メモリ解放
		yield return Resources.UnloadUnusedAssets();

		// 次の質問画像へ差し替える
		Texture t = Resources.Load("FirstQues/Q" + (questionSystem.currentQuesID+1)) as Texture2D;
		questionSystem.quesPic.mainTexture = t;
		yield return t;

		// 質問出現の準備をする
		questionSystem.questionPos.enabled = false;
		questionSystem.questionPos.transform.localPosition = Vector3.zero;
		questionSystem.questionPos.duration = 0.6f;
		questionSystem.questionMask.duration = 0.3f;
		questionSystem.questionMask.PlayForward();

		// 質問文の半透明を解除する
		questionSystem.quesPicAlpha.PlayForward();

		// ボタンにEffectを持たせて開始
		foreach(AnswerButton btn in questionSystem.buttons)
		{
			// Each button scales from 1.1 down to 1 and its mask fades in, with 0.15 s between
			// buttons.
			btn.mask.color = btn.maskColor;
			btn.buttonScale.from = Vector3.one * 1.1f;
			btn.buttonScale.to = Vector3.one;
			btn.buttonScale.PlayForward();
			yield return new WaitForSeconds(0.05f);
			btn.maskAlpha.PlayForward();
			yield return new WaitForSeconds(0.1f);
		}

		// 少し待ってから操作を解禁
		yield return new WaitForSeconds(0.2f);
		lockOpration = false;
	}

	/************************************

		ボタンが押されたら

	************************************/
	IEnumerator ButtonClick(int id)
	{
		if(lockOpration)
			yield break;

		// スキャン操作拒否状態へ
		lockOpration = true;

		// 重要な質問のときは会社の画面を出しておく
		if(questionSystem.currentQuesID >= 2)
			translator.PlayReverse();

		// ボタンを押した際のなにか
		GetComponent<AudioSource>().PlayOneShot(soundEffects[5]);
		// The chosen id only selects which button is grayed; nothing else here depends on which
		// answer was picked.
		UISprite spr = questionSystem.buttons[id].buttonScale.GetComponent<UISprite>();
		spr.color = Color.gray;
		yield return new WaitForSeconds(0.2f);
		spr.color = Color.white;

		// 共通処理
		sickSystem.lerp = 1.0f;
		// 406 / quesNumMax is integer division, 135 for three questions; answering question 0 sets
		// clipOffset[0] to (-280, -406) and, after the increment, clipOffset[1] to (-280, -271).
		sickSystem.clipOffset[0] = new Vector2(-280, -406+(406/questionSystem.quesNumMax) * questionSystem.currentQuesID);
		// Yielding the incremented value waits one frame; after the third answer currentQuesID
		// reaches 3, which ends the questionnaire.
		yield return questionSystem.currentQuesID++;
		sickSystem.clipOffset[1] = new Vector2(-280, -406+(406/questionSystem.quesNumMax) * questionSystem.currentQuesID);
		sickSystem.lerp = 0.0f;

		// 効果を抜く処理をする
		StartCoroutine(DeactiveQuestion());

		// すこし待つ
		yield return new WaitForSeconds(1f);

		// 次の質問がまだあるか、それとも最後か
		if(questionSystem.currentQuesID >= questionSystem.quesNumMax)
		{
			// 会社の自転が終わるまで待つ
			yield return new WaitForSeconds(translator.duration);

			// 初回起動フラグを立てる
			PlayerPrefs.SetInt("Sick_FirstPlay",1);

			// ムービーを再生する
			Handheld.PlayFullScreenMovie("MOVIE.mp4", Color.black, FullScreenMovieControlMode.Hidden);

			// 最後なのでメニュー画面に飛ばす
			SceneManager.LoadScene("Menu");
		}
		else
		{
			// 質問を開始する
			StartCoroutine(ActiveQuestion());
		}
	}
}
