// Each test starts the app anew: an empty scene, the game's static state as when it was loaded, and
// its own save folder (PlayerPrefs are kept in a file there).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", SaveDir);
		Restart();
	}

	public void Dispose()
	{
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

	// Starts the game as the host does, and runs its first frames.
	protected static void StartGame()
	{
		Scene.Load();
		Engine.Run(0.1f);
	}

	protected static string Pref(string key) { return PlayerPrefs.GetString(Property.SaveVersion() + key); }
	protected static int PrefInt(string key) { return PlayerPrefs.GetInt(Property.SaveVersion() + key); }
}
