/*
 * In the editor it only logs and runs the callback; elsewhere it spawns the loading overlay and,
 * after 0.3 s, buys the full version, or queries the inventory when normalPurchase is false.
 */
using UnityEngine;
using System.Collections;

public class PurchaseManager
{
    public static IEnumerator ReadyPurchase(bool normalPurchase,System.Action callback)
    {
		if(Application.isEditor)
		{
			Debug.Log("ReadyPurchase");
			if (callback != null)
				callback();
			yield break;
		}

        yield return Object.Instantiate(Resources.Load("Menu/WinPurchaseLoading"));
        yield return new WaitForSeconds(0.3f);
        if (normalPurchase)
        {
            iabWrapper.BuyFullVersion();
        }
        else
        {
            iabWrapper.QueryInventory();
        }
    }
}
