/*
 * Resets every tweener in effe at Start, waits one second, then plays them all forward once;
 * ReadyEffect stops any earlier run first.
 */
using UnityEngine;
using System.Collections;

public class BG2 : MonoBehaviour
{
	public UITweener[] effe;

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
		// 初期化
		foreach(UITweener e in effe)
			e.ResetToBeginning();

		// すこし待つ
		yield return new WaitForSeconds(1.0f);

		// 実施
		foreach(UITweener e in effe)
			e.PlayForward();
	}
}
