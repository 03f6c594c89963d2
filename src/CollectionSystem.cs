/*
 * Plays an item reveal sequence, then a close sequence started by a button, after which the
 * MenuManager is told to close this page. lockOpration starts true, is cleared only at the end of
 * Collec_ShowItem, and is set again by ButtonClick without being cleared, so each reveal accepts
 * one close. Passing num > 0 shows that item instead of the latest one and switches the close
 * message to the non-auto variant.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
public class CollectionSystem : MonoBehaviour
{
	public UISprite effeCap;
	public UITweener[] effe_in = new UITweener[6];
	public UITweener[] effe_out = new UITweener[6];
	public UILabel[] text;
	public AudioClip[] sound;

	// 自動更新の有無
	bool autoUpdate = true;

	bool lockOpration = true;	// スタート演出中は操作を受け付けない

	/************************************

		アイテム演出

	************************************/
	IEnumerator Collec_ShowItem(int num)
	{
		yield return new WaitForSeconds(0.5f);

		// 文字列をここに定義しておく
		CollectionText collection = new CollectionText();
		string[] clue = collection.clue;
		string[] discription = collection.discription;

		// テキストを読み込む
		int itemNum = PlayerPrefs.GetInt("Sick_itemNum");
		// The clue always follows the stored count, so that count must be at least 1; e.g. a
		// stored 3 reads clue[2] even when num picks another item.
		text[1].text = clue[itemNum-1];

		if(num > 0)
		{
			autoUpdate = false;
			itemNum = num;
		}
		text[0].text = discription[itemNum-1];
		// Sprite names are built from the one-based item number, e.g. 4 gives item4 and item4_w.
		effe_in[1].GetComponent<UISprite>().spriteName = string.Format("item{0}", itemNum);
		effe_in[2].GetComponent<UISprite>().spriteName = string.Format("item{0}_w", itemNum);
		effeCap.spriteName = string.Format("item{0}_w", itemNum);

		// 開始演出スタート
		GetComponent<AudioSource>().PlayOneShot(sound[4]);
		effe_in[0].gameObject.SetActive(true);

		// 文字と画像を出現させる
		yield return new WaitForSeconds(0.4f);
		effe_in[1].gameObject.SetActive(true);
		effe_in[2].gameObject.SetActive(true);
		yield return new WaitForSeconds(effe_in[1].duration);

		// 背景を光らせる
		for(int i=3;i<6;i++)
		{
			// Step 3 lights silently; steps 4 and 5 each play sound[2] as they activate.
			if(i != 3) // 光が始まると同時にSE鳴らしたい
				GetComponent<AudioSource>().PlayOneShot(sound[2]);
			effe_in[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(effe_in[i].duration);
		}

		// 操作を受け付ける
		lockOpration = false;
	}
	
	/************************************

		ポーズ画面中の操作系

	************************************/
	IEnumerator ButtonClick(int id)
	{
		if(lockOpration)
			yield break;

		// 操作を一時停止する
		lockOpration = true;

		// ボタンを押した際のなにか
		GetComponent<AudioSource>().PlayOneShot(sound[3]);
		effe_in[4].GetComponent<UISprite>().color = Color.gray;
		yield return new WaitForSeconds(0.2f);
		effe_in[4].GetComponent<UISprite>().color = Color.white;

		// 集録画面を閉じるモーションに移行
		effe_out[0].duration = effe_out[1].duration = 0.2f;
		effe_out[2].duration = 0.2f;
		GetComponent<AudioSource>().PlayOneShot(sound[2]);
		effe_out[0].PlayReverse();
		effe_out[1].PlayReverse();
		effe_out[2].PlayReverse();
		yield return new WaitForSeconds(effe_out[0].duration);
		// The parent sprites of the first two tweens are hidden outright once their reverse play
		// ends.
		effe_out[0].transform.parent.GetComponent<UISprite>().alpha = 0;
		effe_out[1].transform.parent.GetComponent<UISprite>().alpha = 0;
		effe_out[3].PlayForward();
		yield return new WaitForSeconds(effe_out[3].duration);
		GetComponent<AudioSource>().PlayOneShot(sound[2]);
		effe_out[4].GetComponent<UISprite>().color = Color.white;
		effe_out[4].duration = 0.3f;
		effe_out[4].PlayReverse();
		effe_out[5].PlayForward();
		yield return new WaitForSeconds(effe_out[4].duration);
		effe_out[6].PlayForward();
		yield return new WaitForSeconds(effe_out[6].duration);
		// Only the autoUpdate flag set in Collec_ShowItem decides which close message the
		// MenuManager receives.
		MenuManager menu = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		if(autoUpdate)
		{
			menu.SendMessage("CloseItemShowPage",this.gameObject);
		}
		else
		{
			menu.SendMessage("CloseItemShowPage_Unauto",this.gameObject);
		}

	}
}
