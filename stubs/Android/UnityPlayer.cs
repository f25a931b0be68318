// Stand-in for com.unity3d.player.UnityPlayer.UnitySendMessage, the way the app's Java side answers
// the game: the named scene object gets the message with one string argument.
using UnityEngine;

public static class UnityPlayer
{
	public static void UnitySendMessage(string objectName, string methodName, string message)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null)
		{
			Debug.LogError("UnitySendMessage: object " + objectName + " not found (" + methodName + ")");
			return;
		}
		go.SendMessage(methodName, message);
	}
}
