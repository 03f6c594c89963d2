/*
 * Attaches this overlay under the scene's UIRoot, centered at unit scale, then plays each of its
 * tweens forward.
 */
using UnityEngine;

public class PurchaseLoading : MonoBehaviour {
	public UITweener[] tweener = new UITweener[2];

	void Start () {
		var root = (UIRoot)FindObjectOfType(typeof(UIRoot));
		transform.parent = root.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		foreach (var item in tweener)
		{
			item.PlayForward();
		}
	}
}
