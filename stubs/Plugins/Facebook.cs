// Stand-in for the Facebook plug-in (FacebookAndroid, Facebook, ResultLogger): there is no Facebook
// app on this machine. A sign-in, once asked for, succeeds for the rest of the run (no account, token
// or network: the session lives in memory only, from the app's init); what would be posted is printed.
using System;
using UnityEngine;

public static class FacebookAndroid
{
	static bool s_Session;

	public static void init(string appId)
	{
		s_Session = false;
		Debug.Log("Facebook: init " + appId);
	}

	public static bool isSessionValid()
	{
		return s_Session;
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		s_Session = true;
		Debug.Log("Facebook: sign-in asked (" + string.Join(", ", permissions) + "), signed in for this run");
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
