/*
 * On screens narrower than widthRate:hightRate, each UIRoot height is scaled up, e.g. 4:3 against
 * 16:9 turns 720 into 960; only then are roots activated, and the component then removes itself.
 */
using UnityEngine;

public class NGUIResolutionFit : MonoBehaviour
{
	public UIRoot[] uiRoot;
	public int widthRate = 16;
	public int hightRate = 9;

	void Start()
	{
		if(uiRoot.Length == 0)
			return;

		float width = Screen.width;
		float height = Screen.height;
		float screenAspect = width / height;
        float nativeAspect = (float)widthRate / (float)hightRate;
		
        if (screenAspect < nativeAspect)
		{
			foreach(UIRoot r in uiRoot)
			{
				r.manualHeight = r.minimumHeight = r.maximumHeight = Mathf.FloorToInt(r.manualHeight * (nativeAspect / screenAspect));
				r.gameObject.SetActive(true);
			}
		}

		// 探すの負担なのでコンポーネントは削除しておく
		Destroy(this);
	}
}
