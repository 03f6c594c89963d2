/*
 * Posts a screenshot of the current screen to the player's Facebook photos, then logs out and
 * removes itself. Init makes sure the SDK is initialized. CB_FBInit asks for publish permission
 * when the player is not logged in. A successful login or an existing session leads to
 * ReadyToShare, which captures the frame and uploads it through the Graph API. Every failure path
 * logs out and destroys this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookSocial : MonoBehaviour {
		
	internal void Init(string[] info) {

		if(FB.IsInitialized) {
			CB_FBInit();
		}
		else {
			// FB.Init calls CB_FBInit later; when the SDK is already initialized, CB_FBInit is
			// called directly, so both paths continue the same way.
			FB.Init(CB_FBInit);
		}
	}

	void CB_FBInit() {
		
		Debug.Log("@@@@@@@@ FB.Init completed: Is intialized? " + FB.IsInitialized);

		if (!FB.IsInitialized) {
			FB.LogOut();
			Destroy(this);
		}
		else if (FB.IsLoggedIn) {
			ReadyToShare();
		}
		else {
			var perms = new List<string>() { "publish_actions" };
			FB.LogInWithPublishPermissions(perms, CB_Login);
		}
	}

	void CB_Login(IResult result) {
		
		if (result == null) {
			Debug.Log("Null Response");
			Destroy(this);
			return;
		}

		bool success = false;

		if (!string.IsNullOrEmpty(result.Error))
			Debug.Log("Login Error - Check log for details\r\n" + result.Error);
		else if (result.Cancelled)
			Debug.Log("Login Cancelled - Check log for details\r\n" + result.RawResult);
		else if (!string.IsNullOrEmpty(result.RawResult)) {
			Debug.Log("Login Success");
			success = true;
		}
		else
			Debug.Log("Empty Response");

		if(success)
			ReadyToShare();
		else {
			FB.LogOut();
			Destroy(this);
		}
	}
		
	void ReadyToShare() {
		StartCoroutine("TakeScreenshot");
	}

	IEnumerator TakeScreenshot() {

		// Reading pixels is only valid after rendering has finished, so the capture waits for the
		// end of the frame.
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);

		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");

		FB.API("me/photos", HttpMethod.POST, APICallback, wwwForm);
	}

	void APICallback(IGraphResult result) {
		// Only an error-free upload marks the game as shared, which lets RunScore's Again button
		// reload directly.
		if (string.IsNullOrEmpty(result.Error))
			PlayerPrefs.SetInt("Sick_Shared", 1);
		FB.LogOut();
		Destroy(this);
	}
}
