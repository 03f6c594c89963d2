/*
 * Settings subpage that shows a banner, hides effe[1] and then reveals three buttons in turn. The
 * first click plays Settings sound 1, flashes effe[3] gray and fades the page with al. It then
 * calls Settings.UnlockOpration with this object, which starts rewarded ads for a Sett_AD page and
 * destroys it.
 */
using UnityEngine;
using System.Collections;

public class Sett_AD : MonoBehaviour {

    public TweenAlpha al;
    public UITweener[] effe = new UITweener[5];
    bool lockOpration = true;

    // Use this for initialization
    IEnumerator Start () {
        //バナー出現
        effe[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(effe[0].duration);
        //ボタン隠し
        effe[1].PlayForward();
        yield return new WaitForSeconds(effe[1].duration);
        //ボタン出現
        for(int i=2; i<5; i++){
            effe[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(effe[i].duration);
        }
        //操作可能に
        lockOpration = false;
	}

    IEnumerator ButtonClick(int id){
        if(lockOpration){ yield break; }
        lockOpration = true;
        //サウンド
        Settings sett = FindObjectOfType(typeof(Settings)) as Settings;
        sett.PlaySound (1);
        //ボタン演出
        effe[3].GetComponent<UISprite>().color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        effe[3].GetComponent<UISprite>().color = Color.white;
        //バナー隠し
        al.PlayForward();
        yield return new WaitForSeconds(al.duration);
        //操作可能に
        sett.UnlockOpration (gameObject);
    }
}
