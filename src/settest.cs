/*
 * Editor Reset helper that renames each question's "star1" sprite to "star", whitens it, resizes
 * it and assigns it to its QList entry.
 */
using UnityEngine;

public class settest : MonoBehaviour {
	void Reset(){
		QList list = FindObjectOfType(typeof(QList)) as QList;
		for (int i=0;i<100;i++) {
			// The search covers every sprite under the description label's parent.
			UISprite[] all = list.child[i].discription.transform.parent.GetComponentsInChildren<UISprite>();
			foreach(UISprite s in all) {
				if (s.name=="star1") {
					s.name="star";
					s.color = Color.white;
					s.MakePixelPerfect();
					list.child[i].star = s;
				}
			}
		}
	}
}
