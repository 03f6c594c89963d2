/*
 * Popup opened by RunScore's Again button while nothing has been shared; its two buttons reload
 * the scene or close the popup by messaging RunScore.
 */
using UnityEngine;
using System.Collections;

public class Replay : MonoBehaviour {

	public TweenAlpha	panel;
	public TweenAlpha	blackPanel;
	public UISprite[] button = new UISprite[2];
	bool				lockOpration = true;

	IEnumerator Start () {
		yield return new WaitForSeconds(1.2f);
		lockOpration = false;
	}

	/// <summary>
	/// Clicks are ignored for 1.2 s after Start and after the first accepted click; the lock is
	/// never cleared here.
	/// </summary>
	IEnumerator ButtonClick(int id) {

		if(lockOpration)
			yield break;
		lockOpration = true;

		StartCoroutine(ButtonGray(button[id]));

		RunScore score = FindObjectOfType(typeof(RunScore)) as RunScore;

		switch(id) {
		case 0:
			blackPanel.PlayForward();
			score.SendMessage("Replay_PlayAgain");
			break;

		case 1:
			panel.PlayForward();
			score.SendMessage("Replay_Back", gameObject);
			break;
		}
	}

	IEnumerator ButtonGray(UISprite spr) {
		spr.color = Color.gray;
		yield return new WaitForSeconds(0.3f);
		spr.color = Color.white;
	}
}
