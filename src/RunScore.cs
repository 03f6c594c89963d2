/*
 * Plays a result screen that reveals a score, a comment and an analysis, then offers back, again
 * and share buttons. Init fills the labels and share text and starts RunScoreEffects, which
 * enables each element in turn and waits on its tween before starting the next. Its last step
 * makes the touch screen tappable; ButtonClick(0) then runs GameoverButtons, which reveals the
 * buttons and clears lockOpration. Other ButtonClick ids take the lock, flash their button, and
 * then leave, reload, open a share page or add FacebookSocial. The Replay popup reports back
 * through Replay_PlayAgain and Replay_Back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Inspector-filled group for the title, sick-time and score sections that RunScoreEffects reveals
/// in order.
/// </summary>
[System.Serializable]
public class SickScore {
	public	GameObject		sickTitle;
	public	TweenAlpha		sickTitle_w;
	public	TweenPosition	titleSub_bk;
	public	TweenPosition	titleSub;
	public	GameObject		sickTime;
	public	TweenAlpha		sickTime_W;
	public	UILabel			lb_sickTime;
	public	UILabel			lb_sicktime_w;
	public	TweenAlpha		lb_sicktime_tween;

	public	GameObject		sickDegree;
	public	TweenAlpha		sickDegree_w;
	public	UILabel			sickScore;
	public	UILabel			sickScore_w;
	public	TweenAlpha		sickScore_al;
}


/// <summary>
/// Inspector-filled group for the character picture, comment, popup and analysis parts; the
/// analysis labels receive the texts passed to Init.
/// </summary>
[System.Serializable]
public class SickComment {
	public	GameObject		redPart;
	public	TweenAlpha		redPart_w;
	public	UILabel			lb_comment;
	public	TweenScale		yellowPart;
	internal	GameObject[]	bigWord		= new GameObject[2];
	public	GameObject		yellowPart_text;
	public	TweenAlpha		yellowPart_text_w;
	public	UITweener[]		sickGirl	= new UITweener[2];

	public	UITweener[]		popup		= new UITweener[2];
	public	TweenAlpha[]	analysis	= new TweenAlpha[2];
}

/// <summary>
/// Inspector-filled buttons and their fade tweens shown by GameoverButtons; touchScreen[0] holds
/// the collider enabled at the end of RunScoreEffects.
/// </summary>
[System.Serializable]
public class SickGameOver {
	public	GameObject		btnBack;
	public	TweenAlpha		btnBack_W;
	public	GameObject		btnAgain;
	public	TweenAlpha		btnAgain_W;
	public	GameObject		btnLine;
	public	TweenAlpha		btnLine_W;
	public	GameObject		btnTwitter;
	public	TweenAlpha		btnTwitter_W;
	public	GameObject		btnFB;
	public	TweenAlpha		btnFB_W;
	public	TweenPosition	btnFB_W_Pos;
	public	UITweener[]		touchScreen	= new UITweener[2];
}

public class RunScore : MonoBehaviour {

	public	TweenAlpha		bkGround;
	public	UITexture		guyPic;
	public	Texture2D[]		guys		= new Texture2D[5];
	public	UITexture[]		bigtext		= new UITexture[2];

	public	TweenScale		background;

	public	SickScore		sickScore;
	public	SickComment		sickComment;
	public	SickGameOver	sickGameover;

	public	AudioClip[]		soundEffe	= new AudioClip[3];


	/// <summary>
	/// Final score after the digit adjustment in Init; Update counts up to it.
	/// </summary>
	int		Show_sickScore = 0;
	/// <summary>
	/// Count-up progress from 0 to 1; it is never reset, so the count-up runs once per instance.
	/// </summary>
	float	_lerp = 0;
	bool	runscore = false;

	Transform	uiRoot;

	/// <summary>
	/// Starts locked and is cleared only by GameoverButtons, Replay_Back and the share cases, so
	/// buttons 1–5 do nothing until all of them have appeared.
	/// </summary>
	bool	lockOpration = true;

	/// <summary>
	/// Filled by Init: 0 the analysis title, 1 the analysis text, 2 an image link built from fbPic,
	/// 3 a random line from SocialText.thinking.
	/// </summary>
	string[] shareInfo = new string[4];
	string offical = "https://goo.gl/sUUX6D";
	
	internal void Init(int sick, int score, string comment, string analysTitle, string analysText, string fbPic, Transform root) {

		uiRoot = root;

		//missCheck
		Show_sickScore = score;
		// Any score from 100 to 199 gains 100, and a tens digit of 1 gains 10: 115 becomes 215 and
		// then 225, and 12 becomes 22. The second test sees the first change, which never alters
		// the tens digit.
		if(Show_sickScore / 100 == 1)  Show_sickScore += 100;
		if((Show_sickScore / 10) % 10 == 1)  Show_sickScore += 10;


		UILabel sickTime = sickScore.lb_sickTime;
		string	sicktime;
		sicktime = sick.ToString();
		sickScore.lb_sicktime_w.text = sicktime;
		sickTime.text = sicktime;
		sickComment.lb_comment.text = comment;
		sickComment.analysis[0].GetComponent<UILabel>().text = analysTitle;
		sickComment.analysis[1].GetComponent<UILabel>().text = analysText;
		SocialText socialText = new SocialText();
		var	thinking = socialText.thinking;

		shareInfo[0] = analysTitle;
		shareInfo[1] = analysText;
		shareInfo[2] = string.Format("http://www.share-images.example/BigWord/b{0}.jpg", fbPic);
		// Random.Range with int arguments excludes the upper bound, so any index of thinking can
		// be chosen.
		shareInfo[3] = thinking[Random.Range(0, thinking.Length)];

		// The share link differs on Android.
		if(Application.platform == RuntimePlatform.Android)
			offical = "http://goo.gl/FCdKAP";

		StartCoroutine("RunScoreEffects");
	}



	void Update () {
	
		if(!runscore)
			return;

		// _lerp grows by frame time, so the count-up reaches the score in about one second. For
		// example, at 0.5 with a score of 225 the label shows ".112": the floor of 112.5, padded
		// to three digits.
		if(_lerp < 1){
			_lerp += Time.deltaTime;

			_lerp = Mathf.Clamp01(_lerp);

			int score = Mathf.FloorToInt(Mathf.Lerp(0, Show_sickScore, _lerp));
			sickScore.sickScore.text = "."+score.ToString().PadLeft(3, '0');

			// Reaching 1 stops the updates; RunScoreEffects also stops them after 1.1 s and then
			// writes the exact final value.
			if(_lerp == 1)
				runscore = false;
		}
	}


	/// <summary>
	/// Started only when item 6 is ready; it awards that item if this screen stays up for 120 s.
	/// </summary>
	IEnumerator GetItemTimer() {

		yield return new WaitForSeconds(120.0f);
		GetComponent<AudioSource>().PlayOneShot(soundEffe[5]);
		SickGame.GetItem(6);
	}



	IEnumerator RunScoreEffects() {

		if(SickGame.ReadyGetItem(6))
			StartCoroutine("GetItemTimer");

		GetComponent<AudioSource>().Play();

		sickScore.sickTitle.SetActive(true);
		sickScore.sickTitle_w.PlayForward();
		background.gameObject.SetActive(true);
		background.PlayForward();
		// Each wait uses the tween's delay plus duration, or just its duration, so the next
		// element appears only once the previous one has finished.
		yield return new WaitForSeconds(sickScore.sickTitle_w.delay + sickScore.sickTitle_w.duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickScore.titleSub_bk.gameObject.SetActive(true);
		sickScore.titleSub_bk.PlayForward();
		yield return new WaitForSeconds(0.25f);
		sickScore.titleSub.gameObject.SetActive(true);
		sickScore.titleSub.PlayForward();
		yield return new WaitForSeconds(sickScore.titleSub.duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		// Item 9 is awarded only for game type 0, and only when the sick-time label set by Init
		// reads "5".
		if(SickGame.gametype == 0 && SickGame.ReadyGetItem(9) && sickScore.lb_sickTime.text == "5") {
			GetComponent<AudioSource>().PlayOneShot(soundEffe[5]);
			SickGame.GetItem(9);
		}

		sickScore.sickTime.SetActive(true);
		sickScore.lb_sickTime.gameObject.SetActive(true);
		sickScore.sickTime_W.PlayForward();
		sickScore.lb_sicktime_tween.PlayForward();
		yield return new WaitForSeconds(sickScore.sickTime_W.duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickScore.sickDegree.SetActive(true);
		sickScore.sickDegree_w.PlayForward();
		yield return new WaitForSeconds(sickScore.sickDegree_w.duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickScore.sickScore.gameObject.SetActive(true);
		sickScore.sickScore_w.gameObject.SetActive(true);
		sickScore.sickScore_al.PlayForward();
		yield return new WaitForSeconds(sickScore.sickScore_al.duration);

		// The count-up in Update runs during this 1.1 s window. Afterwards runscore is cleared,
		// the exact padded score is written to both labels and its fade is replayed, so the final
		// number shows even if frames ran slowly.
		runscore = true;
		GetComponent<AudioSource>().PlayOneShot(soundEffe[2]);
		yield return new WaitForSeconds(1.1f);
		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		runscore = false;

		string missCheck = "."+Show_sickScore.ToString().PadLeft(3, '0');
		sickScore.sickScore.text = missCheck;
		sickScore.sickScore_w.text = missCheck;
		sickScore.sickScore_al.ResetToBeginning();
		sickScore.sickScore_al.PlayForward();

		yield return new WaitForSeconds(sickScore.sickScore_al.duration);

		// Any texture in guys can be picked, since the int overload excludes guys.Length;
		// MakePixelPerfect resizes the widget to the new texture.
		guyPic.mainTexture = guys[Random.Range(0, guys.Length)];

		guyPic.MakePixelPerfect();
		sickComment.sickGirl[0].PlayForward();
		yield return new WaitForSeconds(sickComment.sickGirl[0].duration + sickComment.sickGirl[1].duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickComment.redPart.SetActive(true);
		sickComment.redPart_w.PlayForward();
		yield return new WaitForSeconds(sickComment.redPart_w.duration);

		sickComment.lb_comment.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);

		sickComment.yellowPart.gameObject.SetActive(true);
		sickComment.yellowPart.PlayForward();
		yield return new WaitForSeconds(0.2f);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickComment.yellowPart_text.SetActive(true);
		sickComment.yellowPart_text_w.PlayForward();
		yield return new WaitForSeconds(sickComment.yellowPart_text_w.duration);

		sickComment.popup[0].gameObject.SetActive(true);
		sickComment.popup[0].PlayForward();
		sickComment.popup[1].PlayForward();
		yield return new WaitForSeconds(sickComment.popup[0].duration + 0.2f);


		// Both big-text reveals are timed from the tweens on bigtext[0].
		UITweener[] tweener = bigtext[0].GetComponents<UITweener>();

		bigtext[0].gameObject.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(soundEffe[4]);
		yield return new WaitForSeconds(tweener[0].duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[4]);
		bigtext[1].gameObject.SetActive(true);
		yield return new WaitForSeconds(tweener[0].duration + tweener[1].duration);

		sickGameover.touchScreen[0].PlayForward();
		yield return new WaitForSeconds(sickGameover.touchScreen[0].duration);

		sickGameover.touchScreen[1].PlayForward();
		// The collider is enabled only now, so the touch screen cannot be tapped before the whole
		// reveal has played.
		sickGameover.touchScreen[0].GetComponent<Collider>().enabled = true;
	}


	/// <summary>
	/// id 0 starts the button reveal and bypasses the lock. Ids 1–5 use btnBack, btnAgain, btnLine,
	/// btnTwitter and btnFB; each takes lockOpration, flashes its button grey for 0.2 s, waits 0.5
	/// s more, then acts.
	/// </summary>
	IEnumerator ButtonClick(int id){

		if(id == 0) {	// trigger buttons below
			StartCoroutine("GameoverButtons");
			yield break;
		}


		if(lockOpration)
			yield break;
		lockOpration = true;

		UISprite spr = null;
		switch(id) {
		case 1:
			spr = sickGameover.btnBack.GetComponent<UISprite>();
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(soundEffe[0]);
			break;

		case 2:
			spr = sickGameover.btnAgain.GetComponent<UISprite>();
			// Until something has been shared, Again opens the Replay popup instead of reloading;
			// the lock stays taken until Replay_Back clears it or the scene reloads.
			if(PlayerPrefs.GetInt("Sick_Shared", 0) == 0) {

				GetComponent<AudioSource>().PlayOneShot(soundEffe[0]);
				spr.color = Color.gray;
				yield return new WaitForSeconds(0.2f);
				spr.color = Color.white;

				GameObject clone = null;
				clone = Instantiate(Resources.Load("Game/Replay")) as GameObject;
				// Yielding a plain object waits one frame; then the clone is placed under uiRoot
				// at unit scale at the origin.
				yield return clone;
				clone.transform.parent = uiRoot;
				clone.transform.localScale = Vector3.one;
				clone.transform.localPosition = Vector3.zero;
				clone.SetActive(true);
				yield break;
			}
			else {
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().PlayOneShot(soundEffe[0]);
			}
			break;

		case 3:
			if(GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("[分享] Line");

			spr = sickGameover.btnLine.GetComponent<UISprite>();
			GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
			break;
			
		case 4:
			if(GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("[分享] Twitter");

			spr = sickGameover.btnTwitter.GetComponent<UISprite>();
			GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
			break;
			
		case 5:
			if(GoogleAnalytics.instance)
				GoogleAnalytics.instance.LogScreen("[分享] Facebook");

			spr = sickGameover.btnFB.GetComponent<UISprite>();
			GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
			break;
		}
		spr.color = Color.gray;
		yield return new WaitForSeconds(0.2f);
		spr.color = Color.white;

		yield return new WaitForSeconds(0.5f);
		SocialTitleText social = new SocialTitleText();


		switch(id) {
		case 1:
			bkGround.PlayForward();
			yield return new WaitForSeconds(bkGround.duration);

			// Without the full version, and when SickGame.ShowItemEvent returns false, the ad
			// check is shown under uiRoot instead of loading Menu.
			if(PlayerPrefs.GetInt("Sick_FullVersion") == 0 && !SickGame.ShowItemEvent())
				SickGame.ShowADCheck(uiRoot);
			else
				UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
			break;

		case 2:
			// Reloads the current scene by build index to play again.
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
			break;

		case 3:
			// %0A is an encoded line break. The message is the title plus the analysis title, then
			// the random line, then the link; every part except the link is escaped as UTF-8.
			string lineMsg = string.Format("{0}%0A{1}%0A{2}", WWW.EscapeURL(social.title + shareInfo[0],  System.Text.Encoding.UTF8),
															WWW.EscapeURL(shareInfo[3], System.Text.Encoding.UTF8), offical);

			string urlLine = string.Format("http://line.naver.jp/R/msg/text/?{0}", lineMsg);

			Application.OpenURL(urlLine);
			// Line and Twitter mark sharing as soon as the page opens and release the lock so the
			// screen stays usable; Facebook marks it only after its upload succeeds.
			PlayerPrefs.SetInt("Sick_Shared", 1);
			lockOpration = false;
			break;
			
		case 4:
			string twitterMsg = string.Format("{0}%0A{1}%0A{2}%0A{3}", WWW.EscapeURL(social.title + shareInfo[0], System.Text.Encoding.UTF8),
																		WWW.EscapeURL(shareInfo[3], System.Text.Encoding.UTF8), offical,
																		WWW.EscapeURL("#青春満喫な俺の変態診断", System.Text.Encoding.UTF8));

			string urlTwitter = string.Format("http://twitter.com/home/?status={0}", twitterMsg);

			Application.OpenURL(urlTwitter);
			PlayerPrefs.SetInt("Sick_Shared", 1);
			lockOpration = false;

			break;
			
		case 5:
			// FacebookSocial runs on this object on its own, and the lock is released at once
			// rather than after the post.
			var	fb = gameObject.AddComponent<FacebookSocial>();
			fb.Init(shareInfo);
			lockOpration = false;

			break;
		}
	}

	/// <summary>
	/// Hides the touch screen so it cannot start this again, replays the big-text fades, shows the
	/// analysis, then reveals the buttons one by one. Their colliders and lockOpration are enabled
	/// only after the last tween.
	/// </summary>
	IEnumerator GameoverButtons() {
		sickGameover.touchScreen[0].gameObject.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);

		TweenAlpha[] ta = new TweenAlpha[2]{bigtext[0].GetComponent<TweenAlpha>(), bigtext[1].GetComponent<TweenAlpha>()};
		ta[0].ResetToBeginning();
		ta[0].PlayForward();
		ta[1].ResetToBeginning();
		ta[1].PlayForward();
		yield return new WaitForSeconds(ta[0].duration);

		sickComment.analysis[0].PlayForward();
		sickComment.analysis[1].PlayForward();
		yield return new WaitForSeconds(sickComment.analysis[0].duration);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickGameover.btnBack.SetActive(true);
		sickGameover.btnBack_W.PlayForward();
		yield return new WaitForSeconds(0.1f);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickGameover.btnAgain.SetActive(true);
		sickGameover.btnAgain_W.PlayForward();
		yield return new WaitForSeconds(0.5f);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickGameover.btnLine.SetActive(true);
		sickGameover.btnLine_W.PlayForward();
		yield return new WaitForSeconds(0.1f);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickGameover.btnTwitter.SetActive(true);
		sickGameover.btnTwitter_W.PlayForward();
		yield return new WaitForSeconds(0.1f);

		GetComponent<AudioSource>().PlayOneShot(soundEffe[3]);
		sickGameover.btnFB.SetActive(true);
		sickGameover.btnFB_W.PlayForward();
		sickGameover.btnFB_W_Pos.PlayForward();
		yield return new WaitForSeconds(sickGameover.btnFB_W_Pos.duration);

		sickGameover.btnBack.GetComponent<Collider>().enabled = true;
		sickGameover.btnAgain.GetComponent<Collider>().enabled = true;
		sickGameover.btnLine.GetComponent<Collider>().enabled = true;
		sickGameover.btnTwitter.GetComponent<Collider>().enabled = true;
		sickGameover.btnFB.GetComponent<Collider>().enabled = true;
		lockOpration = false;
	}


	/// <summary>
	/// Sent by the Replay popup's back button along with the popup object; destroys it after 0.3 s
	/// and releases the lock.
	/// </summary>
	IEnumerator Replay_Back(GameObject replay) {

		GetComponent<AudioSource>().PlayOneShot(soundEffe[1]);

		yield return new WaitForSeconds(0.3f);
		Destroy(replay);
		lockOpration = false;
	}

	/// <summary>
	/// Sent by the Replay popup's again button; stops the music, plays a sound and reloads the
	/// current scene after one second.
	/// </summary>
	IEnumerator Replay_PlayAgain() {

		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(soundEffe[0]);

		yield return new WaitForSeconds(1.0f);
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
	}
}
