/*
 * Reset confirmation subpage that shows a banner and then two buttons. Id 0 wipes all saved data
 * and reloads the Logo scene; any other id fades the page and hands it back to Settings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class Sett_Reset : MonoBehaviour {

    public TweenAlpha al;
    public UITweener[] effe = new UITweener[3];
    bool lockOpration = true;
    
    // Use this for initialization
    IEnumerator Start () {
        //バナー出現
        effe[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(effe[0].duration);
        //ボタン出現
        effe[1].gameObject.SetActive(true);
        effe[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(effe[1].duration);
        //操作可能に
        lockOpration = false;
	}
    
    IEnumerator ButtonClick(int id){
        if(lockOpration){ yield break; }
        lockOpration = true;
        //サウンド
        Settings sett = FindObjectOfType(typeof(Settings)) as Settings;
        if(id == 0){ 
            MenuManager menu = FindObjectOfType(typeof(MenuManager)) as MenuManager;
            // The MenuManager's AudioSource is stopped before the reset sound (Settings sound 2)
            // plays.
            menu.GetComponent<AudioSource>().Stop();
            sett.PlaySound (2);
        }else{
            sett.PlaySound (1);
        }
        //ボタン演出
        effe[id+1].GetComponent<UISprite>().color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        effe[id+1].GetComponent<UISprite>().color = Color.white;
        //バナー隠し
        if(id==0){
            //リセット時は全削除
            int fullVer = PlayerPrefs.GetInt ("Sick_FullVersion");
            PlayerPrefs.DeleteAll();
            SickGame.Init();
            PlayerPrefs.SetInt ("Sick_FullVersion", fullVer);
            yield return new WaitForSeconds(1.5f);
            PlayerPrefs.SetInt("Sick_FullVersion", fullVer);
            SceneManager.LoadScene("Logo");
        }else{
            al.PlayForward();
            yield return new WaitForSeconds(al.duration);
            //操作可能に
            sett.UnlockOpration (gameObject);
        }
    }
}
