// Stand-in for the app's Java class BrinonoApiHelper: the player's key (made once, kept in the save
// folder), the ranking dialogs (typed on standard input), messages and the loading indicator
// (printed), and friend invites through the game's API server (RANKING_API_URL, the ranking server
// stand-in). Answers reach the game as the Java side's do, by UnityPlayer.UnitySendMessage to the
// scene objects "RankingController" and "ItemShop".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;

public static class BrinonoApiHelper
{
	static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	// The player's key: made on the first call, then read back from the save folder.
	static string UniqueId()
	{
		string path = Path.Combine(Application.persistentDataPath, "UniqueId.txt");
		if (File.Exists(path)) return File.ReadAllText(path).Trim();
		string key = Guid.NewGuid().ToString("N");
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(path, key);
		return key;
	}

	// A dialog's answer: the next line typed; null when the input has ended (the dialog is closed).
	static string Ask(string prompt)
	{
		Debug.Log(prompt);
		string line = Console.In.ReadLine();
		return line == null ? null : line.Trim();
	}

	// Posts to the API server; its JSON reply, or null when it cannot be reached.
	static JSONObject Post(string path, params string[] fields)
	{
		string url = (Environment.GetEnvironmentVariable("RANKING_API_URL") ?? "http://127.0.0.1:8787/") + path;
		List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
		form.Add(new KeyValuePair<string, string>("user_key", UniqueId()));
		for (int i = 0; i + 1 < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		try
		{
			return new JSONObject(s_Client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
		}
		catch (Exception e)
		{
			Debug.Log("BrinonoApi: " + url + " not reached: " + (e.InnerException ?? e).Message);
			return null;
		}
	}

	public static void getUniqueIdOnUnity()
	{
		UnityPlayer.UnitySendMessage("RankingController", "getUniqueId", UniqueId());
	}

	// The name dialog shown before the first send: OK sends the typed name with the score.
	public static void ShowRankingInputDialog()
	{
		string name = Ask("Ranking: type your name (1 to 7 characters)");
		if (name == null) return;
		UnityPlayer.UnitySendMessage("RankingController", "sendDataAndUserCreate", name);
	}

	// The ranking dialog of a named player: send the score, or show the daily or the weekly list.
	public static void ShowRankingDialog()
	{
		string choice = Ask("Ranking: s = send your score, d = daily ranking, w = weekly ranking");
		if (choice == "s") UnityPlayer.UnitySendMessage("RankingController", "sendData", "");
		else if (choice == "d") UnityPlayer.UnitySendMessage("RankingController", "getDataDaily", "");
		else if (choice == "w") UnityPlayer.UnitySendMessage("RankingController", "getDataTotal", "");
	}

	public static void RequestDailyRanking()
	{
		UnityPlayer.UnitySendMessage("RankingController", "getDataDaily", "");
	}

	// getDataTotal fetches the weekly list.
	public static void RequestWeeklyRanking()
	{
		UnityPlayer.UnitySendMessage("RankingController", "getDataTotal", "");
	}

	public static void RequestKingRanking()
	{
		UnityPlayer.UnitySendMessage("RankingController", "getDataTotal", "");
	}

	public static void ShowMessage(string title, string message, string positiveButtonCaption)
	{
		Debug.Log("Message: " + title + " / " + message + " [" + positiveButtonCaption + "]");
	}

	public static void LoadingStart()
	{
		Debug.Log("Loading...");
	}

	public static void LoadingStop()
	{
		Debug.Log("Loading done");
	}

	// The player's own invite code, to give to friends; "" when the server cannot be reached.
	public static string RequestInviteCreate()
	{
		JSONObject res = Post("invite/create");
		if (res == null || res.GetField("code") == null) return "";
		Debug.Log("Invite: your code is " + res.GetField("code").str);
		return res.GetField("code").str;
	}

	// A friend's code typed in: once the server takes it, the player is invited.
	public static void StartInviteInput()
	{
		string code = Ask("Invite: type your friend's code");
		if (string.IsNullOrEmpty(code)) return;
		JSONObject res = Post("invite/use", "code", code);
		if (res == null) return;
		if (res.GetField("status").b) UnityPlayer.UnitySendMessage("ItemShop", "InvitationSucceed", code);
		else Debug.Log("Invite: " + res.GetField("message").str);
	}

	// How many friends have used the player's code in all; the game pays only the new ones.
	public static void CheckInviteOwnerStatus()
	{
		JSONObject res = Post("invite/status");
		if (res == null || !res.GetField("status").b) return;
		int count = (int)res.GetField("count").n;
		if (count > 0) UnityPlayer.UnitySendMessage("ItemShop", "InvitationOwnerSucceed", count.ToString());
	}
}
