/*
 * Runs a purchase-result popup. On start it reverses any PurchaseLoading overlay's tweens and then
 * destroys that overlay. It then moves itself under the UIRoot at the origin with unit scale,
 * plays its clip and plays its own tweens forward. ButtonClick flashes the button, reverses those
 * tweens and then sends MenuBack, with this object, to the object tagged RestorePage.
 */
using UnityEngine;
using System.Collections;

public class WinPurchase : MonoBehaviour {

    public UIWidget button;
    public UnityEngine.AudioClip clip;
    public UITweener[] tweener = new UITweener[2];
    
    // Use this for initialization
    IEnumerator Start () {
        PurchaseLoading loading = FindObjectOfType(typeof(PurchaseLoading)) as PurchaseLoading;
        if(loading!=null){
            foreach(UITweener tw in loading.tweener){
                tw.PlayReverse();
            }
            // The wait uses the first tweener's duration, so the overlay's reverse can play before
            // its object is destroyed.
            yield return new WaitForSeconds(loading.tweener[0].duration);
            Destroy (loading.gameObject);
        }
        UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
        transform.parent = root.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        GetComponent<AudioSource>().PlayOneShot(clip);
        foreach(UITweener tw in tweener){
            tw.PlayForward();
        }
	}

    public IEnumerator ButtonClick(int id){
        GetComponent<AudioSource>().PlayOneShot(clip);
        button.color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        button.color = Color.white;
        foreach(UITweener tw in tweener){
            tw.PlayReverse();
        }
        yield return new WaitForSeconds(tweener[0].duration);
        GameObject page = GameObject.FindGameObjectWithTag("RestorePage");
        if(page){ page.SendMessage("MenuBack", gameObject); }
    }
}
