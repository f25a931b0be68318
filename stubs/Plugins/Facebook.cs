// Stand-in for the Facebook plug-in (FacebookAndroid, Facebook, ResultLogger): there is no Facebook
// app on this machine, so no one signs in and no session starts; what would be posted is printed.
using System;
using UnityEngine;

public static class FacebookAndroid
{
	public static void init(string appId)
	{
		Debug.Log("Facebook: init " + appId);
	}

	public static bool isSessionValid()
	{
		return false;
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		Debug.Log("Facebook: sign-in asked (" + string.Join(", ", permissions) + "), no session");
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Debug.Log("Facebook: post " + link + " \"" + linkName + "\" " + linkToImage + "\n" + caption);
	}

	public static string getAccessToken()
	{
		return "";
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	public string accessToken;

	// Without a session the post fails, and the handler is told so.
	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Debug.Log("Facebook: post image (" + image.Length + " bytes) \"" + message + "\"");
		completionHandler("no Facebook session", null);
	}
}

public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log("Facebook: result " + result);
	}
}
