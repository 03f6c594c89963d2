/*
 * Wraps Google Play in-app billing for one full-version product and keeps a single instance alive
 * across scenes. Start registers the instance and then initialises billing, which hooks four store
 * events. Purchase and inventory results set the Sick_FullVersion flag in PlayerPrefs and open a
 * success or failure window loaded from Resources.
 */
using UnityEngine;
using System;
using Prime31;
using UnityEngine.UI;

public class iabWrapper : MonoBehaviour
{
	const string AppPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	const string Product_FullVersion  = "full_ver";
	const string PlayerPrefsKey_FullVersion = "Sick_FullVersion";

	public static iabWrapper g_inst = null;
	
	
	/// <summary>
	/// The body is empty, so every Log call produces no output.
	/// </summary>
	static void Log( string message )
	{
	}
	
	
	void Start() 
	{
		// A second wrapper destroys its own object, which keeps g_inst pointing at the first
		// instance.
		if( g_inst ) 
		{
			DestroyImmediate( gameObject );
			return;
		}
		
		Log( "iabWrapper Created" );
		
		gameObject.name = "iabWrapper";
		
		g_inst = this; 

		DontDestroyOnLoad (gameObject);

		// Initialize Google In App Billing
		init (AppPublicKey);
	}

	#region public methods

	/// <summary>
	/// Initiate In App Billing
	/// </summary>
	/// <param name="base64EncodedPublicKey">Base64 encoded public key</param>
	public static void init( string base64EncodedPublicKey )
	{
		// Until the singleton exists, nothing is initialised and no listeners are attached.
		if (g_inst == null)
			return;

		GoogleIAB.init (base64EncodedPublicKey);
		SetListenEvent ();
	}
	
	/// <summary>
	/// Disables In App Billing
	/// </summary>
	public static void dispose()
	{
		if (g_inst == null)
			return;

		// This only detaches the event handlers and makes no billing call.
		RemoveListenEvent ();
	}

	/// <summary>
	/// Checks if full version is purchased
	/// </summary>
	/// <returns>true if full version is already purchased, otherwise false</returns>
	static bool IsFullVersion() {
		// The flag counts only when its value is exactly 1; a missing key reads as 0.
		return (PlayerPrefs.GetInt (PlayerPrefsKey_FullVersion, 0) == 1);
	}

	/// <summary>
	/// Buys the full version.
	/// </summary>
	public static void BuyFullVersion() {
		purchase (Product_FullVersion);
	}

	/// <summary>
	/// Used to check if purchase is already completed.
	/// </summary>
	public static void QueryInventory()
	{
		// A locally recorded purchase shows the success window without asking the store.
		if ( IsFullVersion ()) {
			Instantiate(Resources.Load ("Menu/WinPurchaseSuccessed"));
		} else {
			GoogleIAB.queryInventory (new string[] { Product_FullVersion } );
		}
	}
	
	/// <summary>
	/// Purchases the given product.
	/// </summary>
	public static void purchase( string strSKU )
	{
		GoogleIAB.purchaseProduct(strSKU);

	}

	/// <summary>
	/// Consume product
	/// </summary>
	public static void consume_inapp( string strSKU )
	{
		// consume the product
		GoogleIAB.consumeProduct(strSKU);
	}
	#endregion
	
	#region private methods
	static void SetListenEvent() {
		// Handlers are static, so they run no matter which scene is loaded.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
	}

	static void RemoveListenEvent() {
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}
    #endregion
    #region Event Handling
    static void purchaseSucceededEvent (GooglePurchase purchase)
	{
		Log( "purchaseSucceededEvent: " + purchase );
		// The flag is saved before the window opens, so the window's code can already see the full
		// version.
		PlayerPrefs.SetInt (PlayerPrefsKey_FullVersion, 1);
		Instantiate(Resources.Load ("Menu/WinPurchaseSuccessed"));
	}


	static void purchaseFailedEvent (string error, int response)
	{
		Log( "purchaseFailedEvent: " + error );
		Instantiate(Resources.Load ("Menu/WinPurchaseFailed"));
	}
	
	
	/// <summary>
	/// The UI refresh runs once per returned purchase, so when there are no purchases Settings is
	/// not refreshed; the success window still opens after the loops even if no purchase matched.
	/// </summary>
	static void queryInventorySucceededEvent (System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus)
	{
		Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Log( "[queryInventorySucceededEvent] purchases:" );
		foreach( var purchase in purchases )
		{
			Log( purchase.ToString() );
			// Only the full_ver product sets the flag; other product ids are only logged.
			if (purchase.productId == Product_FullVersion) 
				PlayerPrefs.SetInt (PlayerPrefsKey_FullVersion, 1);

			// Check UI
			Settings setting = FindObjectOfType(typeof(Settings)) as Settings;
			if (setting != null) {
				setting.CheckFullVersion ();
			}
				
		}
		Log( "[queryInventorySucceededEvent] skus:" );
		foreach( var sku in skus )
		{
			Log( sku.ToString() );
		}
		Instantiate(Resources.Load ("Menu/WinPurchaseSuccessed"));
	}


	/// <summary>
	/// Any failure to read the store's inventory opens the same failure window as a failed
	/// purchase.
	/// </summary>
	static void queryInventoryFailedEvent (string error)
	{
		Log( "queryInventoryFailedEvent: " + error );
		Instantiate(Resources.Load ("Menu/WinPurchaseFailed"));
	}
    #endregion
}
