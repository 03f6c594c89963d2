/*
 * Holds game constants and static helpers for saved progress, reward items and ads. Init runs on
 * load and writes a default for each PlayerPrefs key that is not yet present, so existing progress
 * is kept. The item helpers work as a pair of keys: a stored item number and a flag that tells
 * whether that item has been shown. The ad helpers show a rewarded video and, in one path, return
 * to the Menu scene whether or not an ad played.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public static class GameConst {
	public const string GameName = "青春満喫な俺の変態診断";
	public const string GameVersion = "1.0.1";
	public const string GA_PropertyID = "UA-XXXXXXXX-X";
	public const string GA_BundleID = "com.renvevel.sickgamejpn";
	public const string Link_iTunes = "http://links.example/itunes";
	public const string Link_GooglePlay = "https://links.example/googleplay";
	public const int MaxQuestion = 100;
}

public enum GameType{
	DailyTest, PersonalityTest, GenealogyTest

}
public class SickGame : MonoBehaviour {
	internal static GameType gametype = GameType.DailyTest;
	internal static bool showAD = false;
	internal static AudioSource aSource;


	[RuntimeInitializeOnLoadMethod]
	public static void Init(){

		if (!PlayerPrefs.HasKey ("Sick_FirstPlay")) {
			PlayerPrefs.SetInt("Sick_FirstPlay",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_LastDailyScore")) {
			PlayerPrefs.SetInt("Sick_LastDailyScore",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_PersonalityScore")) {
			PlayerPrefs.SetInt("Sick_PersonalityScore",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_LastGenealogyScore")) {
			PlayerPrefs.SetInt("Sick_LastGenealogyScore",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_FullVersion")) {
			PlayerPrefs.SetInt("Sick_FullVersion",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_InAppTranding")) {
			PlayerPrefs.SetString("Sick_InAppTranding",string.Empty);
		}
		if (!PlayerPrefs.HasKey ("Sick_itemNum")) {
			PlayerPrefs.SetInt("Sick_itemNum",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_itemShown")) {
			PlayerPrefs.SetInt("Sick_itemShown",1);
		}

		// Daily Test Limitation
		if (!PlayerPrefs.HasKey ("Sick_DailyTestDate")) {
			DateTime now2 = DateTime.Now;
			// Only the date part is kept, so the stored time is always 00:00:00 of the first
			// launch day.
			string nowDateString2 = now2.Date.ToString("yyyy-MM-dd HH:mm:ss");
			PlayerPrefs.SetString("Sick_DailyTestDate",nowDateString2);
			PlayerPrefs.SetInt ("Sick_DailyTestTimes",0);
		}
		if (!PlayerPrefs.HasKey ("Sick_Shared")) {
			PlayerPrefs.SetInt("Sick_Shared",0);
		}
		// Creates one key per question, Sick_Question0 through Sick_Question99, matching
		// MaxQuestion.
		for (int i=0;i<100;i++) {
			if (!PlayerPrefs.HasKey ("Sick_Question" + i.ToString())) {
				PlayerPrefs.SetInt("Sick_Question" + i.ToString(),0);
			}
		}

	}

	/// <summary>
	/// This is true only for the next item in sequence and only after the last one has been shown;
	/// with the defaults itemNum 0 and itemShown 1, id 1 is ready but id 2 is not.
	/// </summary>
	internal static bool ReadyGetItem(int id) {
		if ((id-PlayerPrefs.GetInt ("Sick_itemNum") == 1) && (PlayerPrefs.GetInt ("Sick_itemShown") != 0)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Clearing the shown flag makes ShowItemEvent return true and blocks ReadyGetItem until
	/// Sick_itemShown becomes nonzero again.
	/// </summary>
	internal static void GetItem(int id) {
		PlayerPrefs.SetInt ("Sick_itemNum", id);
		PlayerPrefs.SetInt ("Sick_itemShown", 0);
	}

	internal static bool ShowItemEvent() {
		if (PlayerPrefs.GetInt ("Sick_itemNum") > 0 && PlayerPrefs.GetInt ("Sick_itemShown") == 0) {
			return true;
		} else {
			return false;
		}
	}
	internal static void ShowADCheck (Transform t) {
		if (showAD == false) {
			return;
		}
		ShowADs ();
	}

	/// <summary>
	/// The Menu scene loads at once if no ad is ready; otherwise it loads in the completion
	/// callback, whatever the result.
	/// </summary>
	internal static void ShowADs () {
		if (Advertisement.IsReady ("rewardedVideoZone")) {

			ShowOptions options = new ShowOptions { resultCallback = ShowADsCompleted };
			Advertisement.Show ("rewardedVideoZone", options);
		} else {
			SceneManager.LoadScene ("Menu");
		}
	}

	static void ShowADsCompleted (ShowResult result)
	{
		SceneManager.LoadScene ("Menu");
	}

	/// <summary>
	/// Unlike ShowADs, this sets no callback and does not change the scene.
	/// </summary>
	internal static void ShowRewardedADs (){
		if (Advertisement.IsReady ("rewardedVideoZone")) {
			Advertisement.Show ("rewardedVideoZone");
		}
	}

}
