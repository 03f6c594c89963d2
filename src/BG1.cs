/*
 * Drives a looping flicker on a dark overlay tween and reveals prize items, logging each revealed
 * prize to Google Analytics when an instance exists. Start launches ShowEffect once, and SetItem
 * and ShowItem both index items by a one-based prize id.
 */
using UnityEngine;
using System.Collections;

public class BG1 : MonoBehaviour
{
	public TweenAlpha darkEffe;
	public TweenAlpha itemEffe;
	public GameObject[] items = new GameObject[9];

	void Start()
	{
		ReadyEffect();
	}

	void ReadyEffect()
	{
		// デバッグ用[二重起動回避]
		StopCoroutine("ShowEffect");

		// 実式
		StartCoroutine("ShowEffect");
	}

	IEnumerator ShowEffect()
	{
		// Each pass waits 1 s, fades in, then flickers three times 0.15 s apart with durations
		// 0.2, 0.2 and 0.8; the 0.8 is never set back, so every later pass opens with a 0.8 s
		// fade.
		while(true)
		{
			// フェードインから開始
			yield return new WaitForSeconds(1.0f);
			darkEffe.ResetToBeginning();
			darkEffe.PlayForward();
			yield return new WaitForSeconds(0.7f);

			// 明暗コトコト
			for(int i=0; i<3; i++)
			{
				darkEffe.ResetToBeginning();
				if(i < 2)
				{
					darkEffe.duration = 0.2f;
				}
				else
				{
					darkEffe.duration = 0.8f;
				}

				darkEffe.PlayForward();
				yield return new WaitForSeconds(0.15f);
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	// アイテムをセット
	void SetItem(int id)
	{
		if(id == 0)
			return;
		// Turns on the first id items, e.g. id 3 activates items[0] to items[2]; id must not
		// exceed items.Length.
		for(int i=0; i<id; i++)
		{
			items[i].SetActive(true);
		}
	}

	// アイテムが解放された
	IEnumerator ShowItem(int id)
	{
		// Log収集する
		GoogleCollectionLog(id);

		// 出現アイテムの画像をセットする
		itemEffe.GetComponent<UISprite>().spriteName = string.Format("item{0}_w", id);

		// アイテム演出を表示可能に
		itemEffe.gameObject.SetActive(true);

		// アイテム自体を表示可能に
		items[id-1].SetActive(true);

		// アイテム演出をスタンバイ
		itemEffe.ResetToBeginning();

		// アイテム演出をスタート
		itemEffe.PlayForward();

		// アニメーション時間分待機
		yield return new WaitForSeconds(itemEffe.duration);

		// アイテム演出を表示不可能に
		itemEffe.gameObject.SetActive(false);
	}



	// Google Analytics use!

	void GoogleCollectionLog(int id)
	{
		if(!GoogleAnalytics.instance)
			return;

		string message = string.Format("[景品{0}] ",id);

		switch(id)
		{
			case 1: message += "垃圾桶"; break;
			case 2: message += "面具"; break;
			case 3: message += "人臉"; break;
			case 4: message += "書包"; break;
			case 5: message += "全家福"; break;
			case 6: message += "排水孔"; break;
			case 7: message += "魚缸"; break;
			case 8: message += "窗戶"; break;
			case 9: message += "魔術方塊"; break;
			// Ids outside 1 to 9 replace the whole message rather than appending to it.
			default: message = "[景品] Error-" + id; break;
		}

		GoogleAnalytics.instance.LogScreen(message);
	}
}
