/*
 * Editor helper that fills a QList with 100 entries, renaming and wiring each question object with
 * its panel sprite, star sprite, description label and numbered label.
 */
using UnityEngine;

public class QList_Assigner : MonoBehaviour {
	private void Reset () {
		int len = 100;
		QList list = GetComponent<QList>();
		list.child = new QListChild[len];

		for (int i=0;i<len;i++) {
			list.child[i] = new QListChild();
			// Each pass finds an object still named exactly "Ques_" and renames it, so the next
			// pass finds a different one; for example, i = 4 gives the name "Ques_004", id 5 and
			// the label "005".
			GameObject go = GameObject.Find("Ques_");
			go.name = "Ques_"+(i).ToString().PadLeft(3,'0');
			list.child[i].go = go;
			list.child[i].id = i + 1;
			list.child[i].pannel = go.GetComponent<UISprite>();

			UISprite[] all = go.GetComponentsInChildren<UISprite>();
			foreach (UISprite s in all) {
				if (s.name=="star") {
					list.child[i].star = s;
				}
			}

			UILabel[] alll = list.child[i].pannel.GetComponentsInChildren<UILabel>();
			foreach (UILabel l in alll) {
				if (l.name=="discription") {
					list.child[i].discription = l;
				}
				if (l.name=="number") {
					l.text = (i + 1).ToString().PadLeft(3,'0');
				}
			}
		}
	}
}
