/*
 * Sound settings subpage: once its banner and button have appeared, a click plays Settings sound
 * 1, flashes effe[1] and fades the page with al. It then passes itself to Settings.UnlockOpration,
 * which destroys it.
 */
using UnityEngine;
using System.Collections;

public class Sett_Sound : MonoBehaviour
{
    public TweenAlpha al;
    public UITweener[] effe = new UITweener[2];
    private bool lockOpration = true;

    // Use this for initialization
    private IEnumerator Start()
    {
        // バナー出現
        effe[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(effe[0].duration);
        // ボタン出現
        effe[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(effe[1].duration);
        // 操作可能に
        this.lockOpration = false;
    }

    private IEnumerator ButtonClick(int id)
    {
        // The id is never read, so any click takes this same path.
        if (this.lockOpration)
        {
            yield break;
        }

        this.lockOpration = true;

        // サウンド
        Settings sett = FindObjectOfType(typeof(Settings)) as Settings;
        sett.PlaySound(1);

        // ボタン演出
        this.effe[1].GetComponent<UISprite>().color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        this.effe[1].GetComponent<UISprite>().color = Color.white;

        // バナー隠し
		this.al.PlayForward();
		yield return new WaitForSeconds(this.al.duration);

		// 操作可能に
		sett.UnlockOpration(this.gameObject);
    }
}
