/*
 * Shows the logo once Unity's splash screen has finished, then an explanation image, then moves to
 * the next scene. Input is ignored until ShowExplanation starts; from then any key stops it and
 * jumps straight to NextScene. NextScene sends players who have never finished the first
 * questionnaire to FirstQues and everyone else through the movie to Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LogoManager : MonoBehaviour
{
	public UISprite sprite;
	public TweenAlpha white;
	public TweenAlpha version;
	public UILabel LblVersion;
	public bool lockOpration = true;
	private bool splashScreenFlag = true;

	private void Update()
	{
		// unityのスプラッシュが表示し終わったあとにカメラ部分にロゴ表示＆ムービー の処理をする（処理重めだけど、変なとこで見切れるより見栄え的にいいでしょ）
		if(splashScreenFlag)
		{
			if(!Application.isShowingSplashScreen)
			{
				// Clearing the flag first keeps LogoShow from starting more than once.
				splashScreenFlag = false;
				StartCoroutine(LogoShow());
			}
		}

		// ロゴ演出中に割り込むボタン操作
		if(!lockOpration)
		{
			if(Input.anyKeyDown)
			{
				lockOpration = true;
				// Stopping by name works only because ShowExplanation was started by its string
				// name.
				StopCoroutine("ShowExplanation");
				NextScene();
			}
		}
	}

	IEnumerator LogoShow()
	{
		// NeverSleep stops the screen from dimming while the logo and movie play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		TweenAlpha alpha = sprite.GetComponent<TweenAlpha>();
		LblVersion.text = string.Format("v{0}", "1.0.1");

		// Google Analytics Setting
		SettingGoogleAnalytics();

		// Instantiate IAB
		if(IABCheck())
		{
			// The iabWrapper prefab is loaded and instantiated only on Android.
			yield return Instantiate(Resources.Load("iabWrapper"));
		}

		// 出現Effectを入れる
		alpha.PlayForward();
		white.PlayForward();
		version.PlayForward();
		// The logo stays fully shown until 5 s after the fade-in starts, e.g. a 4 s hold with a 1
		// s fade.
		yield return new WaitForSeconds(5.0f - alpha.duration);

		// 消滅Effectを入れる
		alpha.PlayReverse();
		white.PlayReverse();
		version.PlayReverse();
		yield return new WaitForSeconds(alpha.duration);

		// ゲーム紹介
		StartCoroutine("ShowExplanation");
	}

	void SettingGoogleAnalytics()
	{
		GoogleAnalytics.instance.propertyID = "YOUR_PROPERTY_ID";
		GoogleAnalytics.instance.bundleID = "YOUR_BUNDLE_ID";
		GoogleAnalytics.instance.appName = "青春満喫な俺の変態診断";
		GoogleAnalytics.instance.appVersion = "1.0.1";
	}

	bool IABCheck()
	{
		// Android Check
		if(Application.platform != RuntimePlatform.Android)
		{
			return false;
		}
		
		return true;
	}

	IEnumerator ShowExplanation()
	{
		lockOpration = false;

		// 出現用の準備
		sprite.alpha = 0;
		sprite.spriteName = "Explanation";
		TweenAlpha alpha = sprite.GetComponent<TweenAlpha>();

		// 出現Effectを入れる
		alpha.PlayForward();
		yield return new WaitForSeconds(5.0f - alpha.duration);

		// 消滅Effectを入れる
		alpha.PlayReverse();
		yield return new WaitForSeconds(alpha.duration);

		// Sceneを変更する
		NextScene();
	}


	// ムービー再生など
	void NextScene()
	{
		// GetInt returns 0 when the key is unset, so a fresh install counts as first play.
		if(PlayerPrefs.GetInt("Sick_FirstPlay") == 0)
		{
			SceneManager.LoadSceneAsync("FirstQues");
		}
		else
		{
			Handheld.PlayFullScreenMovie("MOVIE.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			SceneManager.LoadScene("Menu");
		}
	}
}
