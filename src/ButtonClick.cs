/*
 * Forwards an NGUI click to target as a ButtonClick message carrying id.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
	public int id;
	public Transform target;

	void OnClick()
	{
		if(target == null)
			return;
		target.SendMessage("ButtonClick",id,SendMessageOptions.DontRequireReceiver);
	}
}
