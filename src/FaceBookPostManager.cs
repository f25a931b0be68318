/*
 * Captures a screenshot and shares it to Facebook, or opens a Facebook post dialog with a text
 * summary. SavePostImage discards any earlier capture and starts a coroutine that waits three
 * seconds and then the end of a frame before reading the whole screen into a texture. PostImage
 * sends that texture with a name-and-size caption and then releases it, so each capture is posted
 * at most once. Both posting paths first fill an empty access token from the Android plugin.
 * sInstance holds whichever instance ran Awake most recently.
 */
using UnityEngine;
using System.Collections;

public class FaceBookPostManager : MonoBehaviour {
	
	private Texture2D postImage = null;
	
	public static FaceBookPostManager sInstance;
	
	private void Awake () {
		sInstance = this;
	}
	
	
	public void PostImage ( string fishName , float fishSize ) {
		PostImage (fishName, fishSize, defaultHandler);	
	}
	
	public void PostImage ( string fishName , float fishSize, System.Action<string, object> completionHandler ) {
	
		// With no capture held, PostImage returns at once and the completion handler is never
		// called.
		if ( isSavePostImage() == false ) {
			return;
		}

		byte[] jpgData = postImage.EncodeToPNG();
		// For example, ("Bass", 1.5f) gives the caption "Bass\n1.5m".
		string message = fishName + "\n" + fishSize.ToString() + "m";
		
		if ( Facebook.instance.accessToken == null || Facebook.instance.accessToken.Length == 0 ) {
        	Facebook.instance.accessToken = FacebookAndroid.getAccessToken();
		}
		
		Facebook.instance.postImage( jpgData, message, completionHandler );

		// The texture is released right after its bytes are handed off, so isSavePostImage stays
		// false until the next SavePostImage capture finishes.
		Destroy(postImage);
		postImage = null;
	}
	
	public void showPostMessage ( string fishName , float fishSize )
	{
		string message = string.Empty;
		message += GameString.GetString("GAME_TITLE");
		message += "\n";
		// The level is shown counting from 1: a Data.GetLevel() result of 0 prints "Lv 1".
		message += "Lv " + (Data.GetLevel()+1);
		message += "\n";
		message += fishName;
		message += "\n";
		message += fishSize.ToString() + "cm";
		message += "\n";
		
		if ( Facebook.instance.accessToken == null || Facebook.instance.accessToken.Length == 0 ) {
        	Facebook.instance.accessToken = FacebookAndroid.getAccessToken();
		}
		
		FacebookAndroid.showPostMessageDialogWithOptions( "https://www.facebook.com/examplegamepage", GameString.GetString("GAME_TITLE"), "http://images.example/resource/share_icon.png", message );
	}
	
	public void SavePostImage() {
		Destroy(postImage);
		postImage = null;
		// The new capture arrives about three seconds later, and isSavePostImage returns false
		// until then.
		StartCoroutine (ScreenShot());
	}
	
	public bool isSavePostImage () {
		return postImage != null ? true : false;
	}
	
	IEnumerator ScreenShot() {
		yield return new WaitForSeconds (3.0f);
		// The frame buffer is read once the frame has been drawn.
		yield return new WaitForEndOfFrame ();

		try {
			Destroy(postImage);
			postImage = null;
			Texture2D tex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );		

		    tex.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0 , 0, false);
		    postImage = tex;

		} catch (UnityException) {
			//On some machines it will throw UnityException: ReadPixels called to read pixels from system frame buffer while not inside drawing frame. If so, do nothing 	
		}
	}
	
	/// <summary>
	/// Closes the common dialog, then shows the failure dialog when error is non-null, or logs the
	/// result and shows the success dialog otherwise.
	/// </summary>
	private void defaultHandler (string error, object result)
	{
		GUIForeman.HideCommonDialog();
		
		if (error != null) {
			Debug.LogError(error);
			
            GUIForeman.ShowCommonDialog(null, true, "FacebookPostfailedDialog");
		}
		else {
			ResultLogger.logObject(result);
			GUIForeman.ShowCommonDialog(null, true, "FacebookPostSucceededDialog");
		}		
	}
}
