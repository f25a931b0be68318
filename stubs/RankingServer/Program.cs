// Stand-in for the game's API server (Property.ApiUrl): the ranking that RankingController posts to
// (ranking/send, ranking/get) and the friend invites of BrinonoApiHelper (invite/create, invite/use,
// invite/status), kept in memory per user key. Listens on 127.0.0.1 at the port given as the first
// argument, else $RANKING_PORT, else 8787.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RANKING_PORT") ?? "8787";
WebApplication app = WebApplication.Create();
app.Urls.Add("http://127.0.0.1:" + port);
Dictionary<string, User> users = new Dictionary<string, User>();

User Get(string key)
{
	if (!users.TryGetValue(key, out User u)) users[key] = u = new User();
	return u;
}

// Adds the score; a player's first send needs a name as the game takes one (1 to 7 characters).
app.MapPost("/ranking/send", async (HttpRequest r) =>
{
	IFormCollection f = await r.ReadFormAsync();
	string key = f["user_key"], name = f["user_name"];
	int score = int.Parse(f["score"]);
	lock (users)
	{
		if (key == "") return Results.Json(new { status = false, userName = "", message = "User key error" });
		User u = Get(key);
		if (u.Name == null)
		{
			if (name.Length < 1 || name.Length > 7) return Results.Json(new { status = false, userName = "", message = "User name error" });
			u.Name = name;
		}
		u.Scores.Add((DateTime.Now, score));
		return Results.Json(new { status = true, userName = u.Name, message = "" });
	}
});

// The term's totals (0 all, 1 today, 2 this week from Monday), ordered, the first "limit" keyed
// "1", "2"...; userRanking is the asker's place, 0 when the asker has no score in the term.
app.MapPost("/ranking/get", async (HttpRequest r) =>
{
	IFormCollection f = await r.ReadFormAsync();
	string key = f["user_key"];
	int term = int.Parse(f["ranking_term"]), limit = int.Parse(f["limit"]);
	DateTime today = DateTime.Today;
	DateTime from = term == 1 ? today : term == 2 ? today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) : DateTime.MinValue;
	lock (users)
	{
		var rows = users.Where(u => u.Value.Scores.Any(s => s.At >= from))
			.Select(u => new { Key = u.Key, u.Value.Name, Score = u.Value.Scores.Where(s => s.At >= from).Sum(s => s.Score) });
		var list = (f["order"] == "ASC" ? rows.OrderBy(x => x.Score) : rows.OrderByDescending(x => x.Score)).ToList();
		Dictionary<string, object> top = new Dictionary<string, object>();
		for (int i = 0; i < list.Count && i < limit; i++) top[(i + 1).ToString()] = new { userName = list[i].Name, score = list[i].Score };
		int rank = list.FindIndex(x => x.Key == key) + 1;
		return Results.Json(new { status = true, rankingData = new { rankingData = top, userRanking = rank } });
	}
});

// The player's invite code, made once.
app.MapPost("/invite/create", async (HttpRequest r) =>
{
	IFormCollection f = await r.ReadFormAsync();
	lock (users)
	{
		User u = Get(f["user_key"]);
		if (u.Code == null) u.Code = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
		return Results.Json(new { status = true, code = u.Code });
	}
});

// A friend's code, taken once a player and never the player's own.
app.MapPost("/invite/use", async (HttpRequest r) =>
{
	IFormCollection f = await r.ReadFormAsync();
	string code = f["code"];
	lock (users)
	{
		User u = Get(f["user_key"]);
		User owner = users.Values.FirstOrDefault(x => x.Code != null && x.Code == code.ToUpperInvariant());
		if (owner == null || owner == u) return Results.Json(new { status = false, message = "Invite code error" });
		if (u.Invited) return Results.Json(new { status = false, message = "Already invited" });
		u.Invited = true;
		owner.Friends++;
		return Results.Json(new { status = true, message = "" });
	}
});

// How many friends have used the player's code in all.
app.MapPost("/invite/status", async (HttpRequest r) =>
{
	IFormCollection f = await r.ReadFormAsync();
	lock (users)
	{
		return Results.Json(new { status = true, count = Get(f["user_key"]).Friends });
	}
});

app.Run();

class User
{
	public string Name;
	public List<(DateTime At, int Score)> Scores = new List<(DateTime At, int Score)>();
	public string Code;
	public bool Invited;
	public int Friends;
}
