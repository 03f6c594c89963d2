/*
 * Works like the general purchase page but has no page turn: taps are accepted after a fixed 1.6
 * s, id 0 asks the store for the full version, id 2 queries the inventory, and any other id closes
 * the page through MenuManager.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Buy_Life : MonoBehaviour
{
    public UISprite[] buttons;
    public AudioClip sound;
    private bool lockOpration = true;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.6f);
        lockOpration = false;
    }

    protected IEnumerator ButtonClick(int id)
    {
        if(lockOpration)yield break;
        lockOpration = true;
        buttons[id].color = Color.gray;
        GetComponent<AudioSource>().PlayOneShot(sound);
        yield return new WaitForSeconds(0.3f);
        buttons[id].color = Color.white;
        // When PlayerPrefs already records the full version, the store is skipped and the lock is
        // released at once.
        if (id == 0)
        {
            if (PlayerPrefs.GetInt("Sick_FullVersion") == 0)
            {
                StartCoroutine(PurchaseManager.ReadyPurchase(true,()=> { lockOpration = false; }));
            }
            else
                lockOpration = false;
            yield break;
        }
        if (id == 2)
        {
            if (PlayerPrefs.GetInt("Sick_FullVersion") == 0)
            {
                StartCoroutine(PurchaseManager.ReadyPurchase(false,() => { lockOpration = false; }));
            }
            else
                lockOpration = false;
            yield break;
        }
        MenuBack(null);
    }

    void MenuBack(GameObject obj)
    {
        if (obj != null)
        {
            DestroyImmediate(obj);
        }
        MenuManager manager = (MenuManager)FindObjectOfType(typeof(MenuManager));
        manager.StartCoroutine(manager.CancelPurchaseAndBack());
    }
}
