/*
 * Drives a purchase page. Start reveals its intro pieces one after another, and ButtonClick then
 * handles taps: it turns from the first page to the second, asks the store for the full version or
 * the inventory, or closes the page through MenuManager. The lockOpration flag ignores taps until
 * the intro has ended and while a tap is still being handled, so only one tap is processed at a
 * time.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Buy_Genreal : MonoBehaviour
{
    public UITweener[] pageOne;
    public UITweener[] pageTwo;
    public UISprite[] buttons;
    public AudioClip sound;
    private MenuManager menu;
    /// <summary>
    /// Set on the first page turn, so id 2 turns the page only once.
    /// </summary>
    private bool noMoney = false;
    public UITweener[] startEffe = new UITweener[7];
    private bool lockOpration = true;

    /// <summary>
    /// Each wait matches the previous tween's duration (plus its delay for index 3) or a short
    /// fixed gap, so the pieces appear in a cascade; taps are accepted only after the last one.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);
        startEffe[0].transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(startEffe[0].duration);
        startEffe[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(startEffe[1].duration);
        startEffe[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        startEffe[3].gameObject.SetActive(true);
        yield return new WaitForSeconds(startEffe[3].duration + startEffe[3].delay);
        startEffe[4].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        startEffe[5].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        startEffe[6].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        startEffe[7].gameObject.SetActive(true);
        yield return new WaitForSeconds(startEffe[7].duration);
        lockOpration = false;
    }

    protected IEnumerator ButtonClick(int id)
    {
        if(lockOpration)yield break;
        lockOpration = true;
        // Both pageOne tweens start together. pageOne[1] is hidden after its own duration and
        // pageOne[0] after the rest of its duration, so durations of 0.5 s and 0.3 s give waits of
        // 0.3 s, then 0.2 s.
        if (id == 2)
        {
            if (noMoney)
            {
                lockOpration = false;
                yield break;
            }
            noMoney = true;
            buttons[id].color = Color.gray;
            GetComponent<AudioSource>().PlayOneShot(sound);
            yield return new WaitForSeconds(0.3f);
            buttons[id].color = Color.white;
            pageOne[0].PlayForward();
            pageOne[1].PlayForward();
            pageTwo[0].gameObject.SetActive(true);
            yield return new WaitForSeconds(pageOne[1].duration);
            pageOne[1].gameObject.SetActive(false);
            pageTwo[1].gameObject.SetActive(true);
            yield return new WaitForSeconds(pageOne[0].duration - pageOne[1].duration);
            pageOne[0].gameObject.SetActive(false);
            pageTwo[2].gameObject.SetActive(true);
            lockOpration = false;
            yield break;
        }
        buttons[id].color = Color.gray;
        GetComponent<AudioSource>().PlayOneShot(sound);
        yield return new WaitForSeconds(0.3f);
        buttons[id].color = Color.white;
        if (id == 0)
        {
            if (PlayerPrefs.GetInt("Sick_FullVersion") == 0)
            {
                StartCoroutine(PurchaseManager.ReadyPurchase(true,() => { lockOpration = false; }));
            }
            else
                lockOpration = false;
            yield break;
        }
        if (id == 3)
        {
            if (PlayerPrefs.GetInt("Sick_FullVersion") == 0)
            {
                StartCoroutine(PurchaseManager.ReadyPurchase(false,()=> { lockOpration = false; }));
            }
            else
                lockOpration = false;
            yield break;
        }
        // Any other id closes the page, and the lock stays set because MenuManager takes over from
        // here.
        MenuBack(null);
    }

    void MenuBack(GameObject obj)
    {
        if (obj != null)
        {
            DestroyImmediate(obj);
        }
        // The coroutine is started on the manager, so its lifetime is not tied to this object, and
        // it keeps running even if this object is destroyed.
        MenuManager manager = (MenuManager)FindObjectOfType(typeof(MenuManager));
        manager.StartCoroutine(manager.CancelPurchaseAndBack());
    }
}
