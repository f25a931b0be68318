using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 1 (start and new save), 2 (login bonus) and 3 (save, pause and quit).
public class StartTests : GameTest, IDisposable
{
	public new void Dispose()
	{
		Play.Unhook();
		base.Dispose();
	}

	[Fact]
	public void FirstStartWritesTheNewSaveAndASecondKeepsIt()
	{
		StartGame();
		Assert.Equal(1, PrefInt("GAME_INIT"));
		Assert.Equal(RodBase.KIND.DEFAULT, Data.GetEquipRod());
		Assert.True(Data.GetUnlockMap(MAP_KIND.BRINONO_LAND));
		Assert.True(Data.GetUnlockMap(MAP_KIND.SKY_LAND));
		Assert.False(Data.GetUnlockMap(MAP_KIND.SNOW_LAND));
		Assert.Equal(10, Data.GetHungry());
		Assert.Equal(100, Data.GetEquipRodHP(RodBase.KIND.DEFAULT));
		Data.AddPoint(250);
		Engine.Quit();

		Restart();
		StartGame();
		Assert.Equal(250, Data.GetPoint());
		Assert.Equal(1, Data.GetEquipLureCount(LureBase.KIND.DEFAULT));
	}

	[Fact]
	public void NewSaveSettingsAndTheScreenLockFollowTheSavedSetting()
	{
		StartGame();
		Assert.True(Data.GetBgmEnable() && Data.GetSEEnable() && Data.GetEnvEnable() && Data.GetVibrateEnable());
		Assert.False(Data.GetHandSet());
		Assert.False(Data.GetOPWatchedFLag());
		// The setting is off, so the phone is told to keep the screen on.
		Assert.False(Data.GetScreenLockEnable());
		Assert.True(Native.getScreenLockMode());
		Data.SetScreenLockEnable(1);
		Engine.Quit();

		Restart();
		StartGame();
		Assert.True(Data.GetScreenLockEnable());
		Assert.False(Native.getScreenLockMode());
	}

	[Fact]
	public void LoginBonusStampsConsecutiveDaysAndRewardsDaysThreeFiveAndSeven()
	{
		Play.StartInGame();
		LoginContinuityDialog dialog = LoginDialog();
		int drinks = 0;
		for (int day = 1; day <= 8; day++)
		{
			Play.DaysPass(1);
			Play.Resume();
			Assert.Equal((day - 1) % 7 + 1, ClaimLoginBonus(dialog));
			drinks += day == 3 ? 1 : day == 5 ? 3 : 0;
			Assert.Equal(drinks, Data.GetDrinkCount());
			Assert.Equal(day >= 7 ? 1 : 0, Data.GetEquipRodCount(RodBase.KIND.ROD_9));
		}
	}

	[Fact]
	public void LoginBonusNeedsANewDayAndAMissedDayRestartsTheRun()
	{
		// No bonus on the first day, nor on coming back the same day.
		Play.StartInGame();
		Engine.Run(0.2f);
		Assert.Equal(Main.STATE.TOUCH_CAST_POINT, Main.GetState());
		Play.Resume();
		Engine.Run(0.2f);
		Assert.Equal(Main.STATE.TOUCH_CAST_POINT, Main.GetState());
		Assert.Equal(-1, Data.GetLoginCount());

		// A start the next day (not a resume) gives day 1, the day after day 2.
		Engine.Quit();
		Restart();
		Play.DaysPass(1);
		Play.StartInGame();
		LoginContinuityDialog dialog = LoginDialog();
		Assert.Equal(1, ClaimLoginBonus(dialog));
		Play.DaysPass(1);
		Play.Resume();
		Assert.Equal(2, ClaimLoginBonus(dialog));

		// Two days away: the run starts again at day 1.
		Play.DaysPass(2);
		Play.Resume();
		Assert.Equal(1, ClaimLoginBonus(dialog));
	}

	[Fact]
	public void PauseInGameSavesAndSendsThePageViews()
	{
		Play.StartInGame();
		Data.AddPoint(120);
		Data.AddLevel(2);
		Data.AddFishCount(FISH_INDEX.FISH_001, 2);
		Data.AddFishCount(FISH_INDEX.FISH_004, 1);
		List<string> views = Play.Log("Analytics: page view ");
		Engine.Pause(true);
		// Level 2, not paying, the cast (REEL) tutorial as the furthest done, two kinds caught.
		Assert.Equal(new[] { "/L/2", "/P/0", "/T/1", "/F/2/" + Main.GetParamManager().GetFishNum() }, views);

		// The phone ends the app in the background: no quit, what the pause wrote stays.
		Restart();
		StartGame();
		Assert.Equal(120, Data.GetPoint());
		Assert.Equal(2, Data.GetLevel());
	}

	[Fact]
	public void PauseWhileTheSaveIsLockedWritesNothing()
	{
		// Before GAME_READY unlocks it (the opening), a pause sends the views but keeps the file.
		StartGame();
		Data.AddPoint(50);
		List<string> views = Play.Log("Analytics: page view /L/");
		Engine.Pause(true);
		Assert.Single(views);
		Restart();
		StartGame();
		Assert.Equal(0, Data.GetPoint());

		// In the game, a pause writes it; leaving the game (RELEASE) locks it again.
		Data.SetLock(false);
		Data.AddPoint(70);
		Engine.Pause(true);
		Data.SetLock(true);
		Data.AddPoint(5);
		Engine.Pause(true);
		Restart();
		StartGame();
		Assert.Equal(70, Data.GetPoint());
	}

	// The continuity dialog (prefab art): seven frames, each with its stamp.
	static LoginContinuityDialog LoginDialog()
	{
		string[] frames = new string[7];
		for (int i = 0; i < 7; i++) frames[i] = "Frame" + (i + 1) + "/BonusStamp";
		return Play.Dialog<LoginContinuityDialog>("LogInContinuityDialog", frames);
	}

	// Waits for the login bonus dialog, closes it with a tap and waits for the game to go on; gives
	// the number of stamps the dialog showed.
	static int ClaimLoginBonus(LoginContinuityDialog dialog)
	{
		Assert.True(Engine.RunUntil(() => Main.GetState() == Main.STATE.LOGIN_BONUS_01, 1f));
		Engine.Run(0.5f);
		int stamps = 0;
		for (int i = 1; i <= 7; i++)
		{
			if (dialog.transform.Find("Frame" + i + "/BonusStamp").localPosition.z > -100f) stamps++;
		}
		Play.Tap(240f, 400f);
		Assert.True(Engine.RunUntil(() => Main.GetState() == Main.STATE.TOUCH_CAST_POINT, 2f));
		return stamps;
	}
}

// What the tests of jobs 1-3 (StartTests) and 8, 9, 22, 24, 27 (DataTests) share.
static class Play
{
	// Starts the game and brings it where the player is once the boat is out: waiting for a cast
	// point, the first tutorials done, the save unlocked as GAME_READY leaves it. The opening and the
	// load states need the models, which are not here, so the state is asked for while the game
	// checks invites. `gui`: paths of objects the scene has under GUI, which GUIManager looks up
	// when Main wakes.
	public static void StartInGame(params string[] gui)
	{
		GameObject early = null;
		if (gui.Length > 0)
		{
			early = new GameObject("GUI");
			foreach (string path in gui) Child(early.transform, path);
		}
		Scene.Load();
		if (early != null)
		{
			early.name = "GUI (early)";
			Transform root = GameObject.Find("/GUI").transform;
			while (early.transform.childCount > 0) early.transform.GetChild(0).parent = root;
			UnityEngine.Object.DestroyImmediate(early);
		}
		Assert.True(Engine.RunUntil(() => Main.GetState() == Main.STATE.INVITE_CHECK, 1f));
		Main.ReqState(Main.STATE.TOUCH_CAST_POINT);
		Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.REEL, 1);
		Data.SetTutorialNoFlag((int)Data.TUTORIAL_NO.FISHING_POINT, 1);
		Data.SetLock(false);
		Engine.Step();
		Assert.Equal(Main.STATE.TOUCH_CAST_POINT, Main.GetState());
	}

	// The bear on the boat (a model from the prefabs): a bare Player where UpdateEquip puts it.
	public static void Bear()
	{
		typeof(Main).GetField("m_Player", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new GameObject("brinono_01(Clone)").AddComponent<Player>());
	}

	// A dialog of the scene (prefab art), registered as the scene's are: the object under GUI (made
	// here unless the scene already has it) with the children the code looks up. A child named
	// "...Button" is a button (the first one answers 0); without buttons the dialog closes on a tap.
	public static T Dialog<T>(string name, params string[] parts) where T : CommonDialog
	{
		GameObject go = GameObject.Find("GUI/" + name) ?? Child(GameObject.Find("/GUI").transform, name).gameObject;
		float x = -100f;
		foreach (string path in parts)
		{
			Transform t = Child(go.transform, path);
			if (!path.EndsWith("Button")) continue;
			t.localPosition = new Vector3(x, 0f, -1f);
			t.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
			t.gameObject.AddComponent<GUICollider>();
			x += 200f;
		}
		if (x < 0f) go.AddComponent<BoxCollider>().size = new Vector3(400f, 400f, 1f);
		return go.AddComponent<T>();
	}

	// A tap at a screen point (pixels from the bottom left).
	public static void Tap(float x, float y)
	{
		Vector2 p = new Vector2(x, y);
		Input.SetTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began });
		Engine.Step();
		Input.SetTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Ended });
		Engine.Step();
		Input.SetTouches();
		Engine.Step();
	}

	// Days pass while the app is away: the saved login date is moved back (its setter never moves it
	// back, as it refuses a clock turned back).
	public static void DaysPass(int days)
	{
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_LOGIN_TIME", DateTime.Now.AddDays(-days).ToString());
	}

	// The app goes to the background and comes back.
	public static void Resume()
	{
		Engine.Pause(true);
		Engine.Pause(false);
	}

	// The rest of each log line that starts with `prefix`, from now until the test ends.
	public static List<string> Log(string prefix)
	{
		List<string> lines = new List<string>();
		Application.LogCallback cb = delegate(string text, string stack, LogType type)
		{
			if (text.StartsWith(prefix)) lines.Add(text.Substring(prefix.Length));
		};
		Application.logMessageReceived += cb;
		s_Hooks.Add(cb);
		return lines;
	}

	static readonly List<Application.LogCallback> s_Hooks = new List<Application.LogCallback>();

	public static void Unhook()
	{
		foreach (Application.LogCallback cb in s_Hooks) Application.logMessageReceived -= cb;
		s_Hooks.Clear();
	}

	// A child at a path of names, made where missing; a new leaf gets a label (exSpriteFont).
	public static Transform Child(Transform parent, string path)
	{
		foreach (string name in path.Split('/'))
		{
			Transform t = parent.Find(name);
			if (t == null)
			{
				t = new GameObject(name).transform;
				t.parent = parent;
				t.localPosition = Vector3.zero;
				if (name == path.Substring(path.LastIndexOf('/') + 1)) t.gameObject.AddComponent<exSpriteFont>();
			}
			parent = t;
		}
		return parent;
	}
}
