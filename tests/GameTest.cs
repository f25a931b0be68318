// Each test starts the app anew: an empty scene, the game's static state as when it was loaded, and
// its own save folder (PlayerPrefs are kept in a file there), and the scene with the project's views.
// Below, what the tests share: the starts, touches, keys, texts and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Main.STATE;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly List<string> m_Log = new List<string>();
	readonly Application.LogCallback m_Hook;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", SaveDir);
		Restart();
		m_Hook = (text, stack, type) => { lock (m_Log) m_Log.Add(type == LogType.Exception ? "Exception: " + text + "\n" + stack : text); };
		Application.logMessageReceived += m_Hook;
	}

	public void Dispose()
	{
		Application.logMessageReceived -= m_Hook;
		Engine.Reset();
		if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
	}

	static Dictionary<FieldInfo, object> s_Loaded;

	// The app is stopped and started again: what was saved stays; the scene and the game's static
	// fields are as when it was first loaded.
	protected static void Restart()
	{
		Engine.Reset();
		if (s_Loaded == null)
		{
			s_Loaded = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(Main).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) s_Loaded[f] = Copy(f.GetValue(null));
				}
			}
		}
		else
		{
			foreach (KeyValuePair<FieldInfo, object> e in s_Loaded) e.Key.SetValue(null, Copy(e.Value));
		}
		PlayerPrefs.Reload();
	}

	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	// Starts the game as the host does and runs its first frames. art: the scene's objects that the
	// test needs, made with the scene before any Awake (Main.Awake's GUIManager.Initialize finds them).
	protected static void StartGame(Action art = null)
	{
		Scene.Load(art);
		Engine.Run(0.1f);
	}

	// Starts the game and puts Main in the state where the opening would begin (while it checks
	// invites), as the player is once the boat is out: the cast, fishing point and hook tutorials
	// done, the save unlocked as GAME_READY leaves it.
	protected static void StartAt(Main.STATE state, Action art = null)
	{
		Boot(art, 0, 4, 14);
		Data.SetLock(false);
		Main.ReqState(state);
		Engine.Step();
	}

	protected const MAP_KIND Home = MAP_KIND.BRINONO_LAND;
	protected const MapBase.FISHING_POINT P1 = MapBase.FISHING_POINT.LEVEL1;

	// Starts the game at the first island's first fishing point as a tap on the title does, with
	// the tutorials of casting, quests, fishing points, equipment and the
	// hook done; setup runs on the fresh save first.
	protected static void StartFishing(Action setup = null, Action art = null)
	{
		Boot(art, 0, 1, 3, 4, 6, 14);
		if (setup != null) setup();
		GUIMain.ReqScreen("GameFace");
		Main.ReqChange(Main.CHANGE_KIND.MAP, Home, P1);
		RunTo(TOUCH_CAST_POINT);
	}

	static void Boot(Action art, params int[] tutorialsDone)
	{
		Scene.Load(art);
		RunTo(INVITE_CHECK, 1f);
		foreach (int t in tutorialsDone) Data.SetTutorialNoFlag(t, 1);
	}

	// Runs frames until Main is in the state; the test fails if it is not within the time.
	protected static void RunTo(Main.STATE state, float seconds = 10f) { Assert.True(Engine.RunUntil(() => Main.GetState() == state, seconds), "no " + state); }

	protected static sParamManager Params { get { return Main.GetParamManager(); } }

	// The map and fishing point in the save.
	protected static (MAP_KIND, MapBase.FISHING_POINT) SavedMap()
	{
		MAP_KIND map = MAP_KIND.NONE;
		MapBase.FISHING_POINT point = MapBase.FISHING_POINT.NONE;
		Data.GetMap(ref map, ref point);
		return (map, point);
	}

	// A dialog of the scene (the views').
	protected static T Dialog<T>(string name) where T : Component { return GameObject.Find("GUI").transform.Find(name).GetComponent<T>(); }

	protected const string Face = "GUI/Face/FaceUI/FaceLocator/";

	// A finger down, held a frame and lifted at a screen point (pixels from the bottom left).
	protected static void Tap(Vector2 p)
	{
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Ended })
		{
			Input.SetTouches(new Touch { fingerId = 0, position = p, phase = phase });
			Engine.Step();
		}
		Input.SetTouches();
	}

	// A tap on a part of the GUI once what is opening has opened; then the GUI settles for a while.
	protected static void Tap(Component part, float settle = 0.5f)
	{
		Engine.Run(0.5f);
		Tap((Vector2)GUIForeman.gUICamera.WorldToScreenPoint(part.transform.position));
		Engine.Run(settle);
	}

	protected static void Tap(string path) { Tap(GameObject.Find(path).transform); }

	// The back key.
	protected static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
		Engine.Step();
	}

	// The rest of each line logged in this test that starts with prefix ("Exception: " for exceptions).
	protected List<string> Log(string prefix)
	{
		lock (m_Log) return m_Log.Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length)).ToList();
	}

	// The text of a label (exSpriteFont) at a path under a part, or in the scene.
	protected static string Text(Component part, string path) { return part.transform.Find(path).GetComponent<exSpriteFont>().text; }

	protected static string Text(string path) { return GameObject.Find(path).GetComponent<exSpriteFont>().text; }

	protected static string Pref(string key) { return PlayerPrefs.GetString(Property.SaveVersion() + key); }
	protected static int PrefInt(string key) { return PlayerPrefs.GetInt(Property.SaveVersion() + key); }
}
