/*
 * Drives the settings menu. Init hides the purchase buttons when "Sick_FullVersion" is 1, plays
 * the intro tweens and then unlocks input. ButtonClick keeps lockOpration set until the chosen
 * action ends. Purchases clear it through their callback, subpages through UnlockOpration when
 * they close, and item 4 at once, while id 0 leaves for the main menu. Subpages call PlaySound and
 * UnlockOpration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Settings : MonoBehaviour
{
    public Collider dragger;
    public UISprite btnBack;
    public TweenPosition[] title = new TweenPosition[2];
    public TweenScale[] scale = new TweenScale[4];
    /// <summary>
    /// Each index is the id passed to ButtonClick; 1 and 5 are the buttons hidden in the full
    /// version, and 7 is the item button.
    /// </summary>
    public UIWidget[] buttons = new UISprite[8];
    public AudioClip[] sound;
    public UIAnchor[] anchors;
    private bool lockOpration = true;
    public Transform[] buttongroup = new Transform[2];

    private void SetCamera(Camera cam)
    {
        foreach (UIAnchor anchor in this.anchors)
        {
            anchor.uiCamera = cam;
            anchor.enabled = true;
        }
    }

    internal void CheckFullVersion()
    {
        if (PlayerPrefs.GetInt("Sick_FullVersion", 0) == 1)
        {
            this.buttons[1].gameObject.SetActive(false);
            this.buttons[5].gameObject.SetActive(false);

            // With buttons 1 and 5 hidden, group 0 moves up by 145 and group 1 moves to the origin
            // to close the gap.
            this.buttongroup[0].localPosition = Vector3.up * 145f;
            this.buttongroup[1].localPosition = Vector3.zero;
        }
    }

    private IEnumerator Init()
    {
        CheckFullVersion();

		if( SickGame.ReadyGetItem(4)){
			// Button 7 is clickable only when item 4 can be collected, because its collider is
			// enabled only then.
			buttons[7].GetComponent<Collider>().enabled = true;
		}

        GetComponent<AudioSource>().PlayOneShot(sound[0]);
        this.title[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(this.title[0].duration);
        foreach (var tw in this.scale)
        {
            // Inactive scale tweens are skipped, so they add no sound and no 0.1 s delay.
            if (!tw.gameObject.activeInHierarchy)
            {
                continue;
            }

            GetComponent<AudioSource>().PlayOneShot(this.sound[0]);
            tw.PlayForward();
            yield return new WaitForSeconds(0.1f);
        }

        GetComponent<AudioSource>().PlayOneShot(this.sound[0]);
        this.title[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(this.title[1].duration);
        this.dragger.enabled = true;
        this.lockOpration = false;
    }

    private IEnumerator ButtonClick(int id)
    {
        if (this.lockOpration)
        {
            yield break;
        }

        this.lockOpration = true;
        if (id == 7)
        {
            this.PlaySound(3);
        }
        else
        {
            this.PlaySound(1);
        }

        this.buttons[id].color = Color.gray;
        yield return new WaitForSeconds(0.2f);
        this.buttons[id].color = Color.white;
        // Only case 4 uses manager.
        var manager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
        switch (id)
        {
            case 0:
                this.MenuBack(null);
                break;
            case 1:
				// Ids 1 and 5 call ReadyPurchase with true and false; the lock is cleared only
				// when the callback runs.
				StartCoroutine(PurchaseManager.ReadyPurchase(true, () =>
				{
					this.lockOpration = false;
				}));
				break;
			case 2:
                // These cases leave the lock set; the subpage clears it by calling UnlockOpration
                // when it closes.
                StartCoroutine(this.ShowSubpage("Menu/Sett_Reset"));
                break;
            case 3:
                StartCoroutine(this.ShowSubpage("Menu/Sett_Sound"));
                break;
            case 4:
				manager.GoogleIncomeLog(1);
				StartCoroutine(this.ShowSubpage("Menu/Sett_AD"));
                break;
            case 5:
				StartCoroutine(PurchaseManager.ReadyPurchase(false, () =>
                {
                    this.lockOpration = false;
                }));
                break;
            case 7:
                if (SickGame.ReadyGetItem(4))
                {
                    SickGame.GetItem(4);
                }

                this.lockOpration = false;
                break;
        }
    }

    private IEnumerator ShowSubpage(string path)
    {
        var clone = Instantiate(Resources.Load(path)) as GameObject;
        // Yielding the object pauses one frame; after reparenting, the clone waits 0.2 s before it
        // is activated.
        yield return clone;
        clone.transform.parent = transform;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(0.2f);
        clone.SetActive(true);
    }

    internal void UnlockOpration(GameObject subpage)
    {
        var ad = subpage.GetComponent<Sett_AD>();
		if(ad != null){
			// Only a Sett_AD page sets showAD and triggers rewarded ads; this happens before the
			// page is destroyed.
			SickGame.showAD = ad != null;
			SickGame.ShowRewardedADs();
		}

        if (subpage != null)
        {
			Destroy (subpage);
        }
			
		// Assets loaded through Resources for the destroyed subpage are released once nothing
		// refers to them.
		Resources.UnloadUnusedAssets ();
        this.lockOpration = false;
    }

    internal void PlaySound(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(this.sound[id]);
    }

    /// <summary>
    /// ButtonClick passes null, so for id 0 only the BackMainMenu message runs.
    /// </summary>
    private void MenuBack(GameObject obj)
    {
        if (obj != null)
        {
			DestroyImmediate (obj);
        }

        var manager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
        manager.SendMessage("BackMainMenu");
    }
}
