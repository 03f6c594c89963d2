/*
 * Toggles a quit confirmation panel with the Escape key and handles its buttons, playing sounds
 * and tween effects. The lockOpration flag blocks new input until the running panel coroutine or
 * button sequence finishes. The object destroys itself on iPhone.
 */
using UnityEngine;
using System.Collections;

public class QuitGame : MonoBehaviour {
	public static QuitGame	instance = null;
	public TweenAlpha		al;
	public UITweener[] 		effe;
	public AudioClip[]		sound;

	bool onShow, lockOpration;
	#region MonoBehaviour
	void Awake () {
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Destroy(this.gameObject);
		}
	}

	void Update () {
		// The lock stays set until ShowPannelEffe ends, so repeated Escape presses during an
		// animation are ignored.
		if (!lockOpration && Input.GetKeyDown("escape")) {
			lockOpration = true;
			// The coroutine is started and stopped by name, so StopCoroutine can cancel it.
			StopCoroutine ("ShowPannelEffe");
			onShow = !onShow;

			if (onShow == true) {
				GetComponent<AudioSource>().PlayOneShot(sound[0]);
			} else {
				GetComponent<AudioSource>().PlayOneShot(sound[1]);
			}
			StartCoroutine ("ShowPannelEffe",onShow);
		}
	}
	#endregion
	#region Button Handling
	/// <summary>
	/// Id 0 quits and any other id closes the panel; the pressed sprite is effe[id+3], so id 0 uses
	/// effe[3] and id 1 uses effe[4].
	/// </summary>
	IEnumerator ButtonClick(int id) {
		if (lockOpration) yield break;
		lockOpration = true;
		// quit
		if (id == 0) {
			// All audio in the scene is stopped so that only the quit sound plays before the app
			// exits.
			AudioSource[] au = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource a in au) {
				a.Stop();
			}
			GetComponent<AudioSource>().PlayOneShot(sound[2]);
		} else {
			GetComponent<AudioSource>().PlayOneShot(sound[1]);
		}
		effe[id+3].GetComponent<UISprite>().color = Color.gray;
		yield return new WaitForSeconds (0.2f);
		effe[id+3].GetComponent<UISprite>().color = Color.white;

		if (id==0){
			yield return new WaitForSeconds (1f);
			Application.Quit();
			lockOpration = false;
		} else {
			StopCoroutine("ShowPannelEffe");
			onShow = false;
			StartCoroutine ("ShowPannelEffe",onShow);			
		}

	}
	#endregion
	IEnumerator ShowPannelEffe(bool show) {
		// This branch reads the onShow field.
		if (onShow) {
			al.ResetToBeginning();
			// All six effects are rewound before playing, so the panel replays from the start each
			// time it opens.
			for (int i=0;i<6;i++) {
				effe[i].ResetToBeginning();
			}
			effe[0].PlayForward();
			effe[1].PlayForward();
			yield return new WaitForSeconds (effe[0].duration);
			// Effects 2 to 5 start only after effe[0] has run for its full duration.
			for (int i=2;i<6;i++) {
				effe[i].PlayForward();
			}
			yield return new WaitForSeconds (effe[1].duration);
			lockOpration = false;
		} else {
			// Hiding plays only the alpha tween, which the show path rewound.
			al.PlayForward();
			yield return new WaitForSeconds (al.duration);
			lockOpration = false;
		}
	}
}
