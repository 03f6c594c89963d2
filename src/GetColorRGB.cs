/*
 * Converts inspector 0 to 255 integer RGB triples into Unity Colors at Start, e.g. 255, 128, 0
 * gives (1, 0.502, 0).
 */
using UnityEngine;

public class GetColorRGB : MonoBehaviour
{
	public _MyColor[] RGBColor;
	public Color[] unityColor;

	void Start()
	{
		if(RGBColor.Length == 0)
			return;
		int num = RGBColor.Length;
		unityColor = new Color[num];
		for(int i=0;i<num;i++)
		{
			unityColor[i] = new Color(RGBColor[i].r/255.0f,RGBColor[i].g/255.0f,RGBColor[i].b/255.0f);
		}
	}
}

[System.Serializable]
public class _MyColor
{
	public int r;
	public int g;
	public int b;
}
