// Engine stand-in: stands in for Unity's Time, Input, Screen, Application, Debug, PlayerPrefs,
// Handheld, AudioListener, LayerMask and the attributes and enums the scripts use. Input is set by the
// host program or a test before a frame runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Mathf.Max(0f, value); }
		}

		internal static void Advance(float dt)
		{
			deltaTime = dt * s_TimeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = deltaTime = 0f;
			frameCount = 0;
			s_TimeScale = 1f;
		}
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static Touch[] s_Touches = new Touch[0];
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_WasHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[3], s_MouseWas = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		static Vector3 s_MousePosition;
		static bool s_OwnMouse;

		public static bool simulateMouseWithTouches = true;

		public static Vector3 acceleration { get; private set; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static Touch GetTouch(int index) { return s_Touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

		public static bool GetMouseButton(int button) { return s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp[button]; }

		/// <summary>
		/// Only "Fire1" is known here, and only through mouse button 0, so every other name gives
		/// false. Unity's input manager also maps Fire1 to other inputs and throws for a button
		/// name that is not set up.
		/// </summary>
		public static bool GetButtonUp(string name) { return name == "Fire1" && s_MouseUp[0]; }

		// Set by the host or a test. Touches stay until they are set again.
		public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

		public static void SetMouse(Vector3 position, bool held)
		{
			s_OwnMouse = true;
			s_MousePosition = position;
			s_Mouse[0] = held;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) s_Held.Add(key);
			else s_Held.Remove(key);
		}

		public static void SetAcceleration(Vector3 value) { acceleration = value; }

		// At the start of a frame: what went down or up since the last one. On a phone Unity
		// simulates the mouse with the first touch.
		internal static void BeginFrame()
		{
			if (!s_OwnMouse && simulateMouseWithTouches && s_Touches.Length > 0)
			{
				Touch t = s_Touches[0];
				s_MousePosition = t.position;
				s_Mouse[0] = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
				s_MouseDown[0] = t.phase == TouchPhase.Began;
				s_MouseUp[0] = !s_Mouse[0];
				if (s_MouseDown[0] && s_MouseUp[0]) s_MouseUp[0] = s_MouseWas[0];
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					s_MouseDown[i] = s_Mouse[i] && !s_MouseWas[i];
					s_MouseUp[i] = !s_Mouse[i] && s_MouseWas[i];
				}
			}
			s_Down.Clear();
			foreach (KeyCode k in s_Held) if (!s_WasHeld.Contains(k)) s_Down.Add(k);
		}

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) s_MouseWas[i] = s_Mouse[i];
			s_WasHeld.Clear();
			s_WasHeld.UnionWith(s_Held);
			s_OwnMouse = false;
		}

		internal static void Reset()
		{
			s_Touches = new Touch[0];
			s_Held.Clear(); s_WasHeld.Clear(); s_Down.Clear();
			for (int i = 0; i < 3; i++) s_Mouse[i] = s_MouseWas[i] = s_MouseDown[i] = s_MouseUp[i] = false;
			s_MousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			s_OwnMouse = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields in this stub, unlike Unity, where width and height are
		/// read-only and give the real screen size in pixels.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public enum SystemLanguage { English = 10 }

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isQuitRequested { get; private set; }

		// Where PlayerPrefs and other saved files go: $GAME_DATA_DIR, else ./save.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(dir) ? Path.GetFullPath("save") : dir;
			}
		}

		// The host ends its run when the game asks to quit.
		public static void Quit()
		{
			// Unity's Quit closes the player itself. Here the call only sets this flag and logs a
			// line, and the game keeps running after it returns.
			isQuitRequested = true;
			Debug.Log("Application.Quit");
		}

		/// <summary>
		/// This only logs the url in this stub, whereas Unity opens it in the system's browser or
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		internal static void Log(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logMessageReceived;
			if (cb != null) cb(condition, stackTrace, type);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }

		public static void LogException(Exception e)
		{
			Print("Exception: " + e);
			Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
			Print(type == LogType.Log ? text : type + ": " + text);
			Application.Log(text, "", type);
		}

		static string s_Last;
		static int s_Repeats;

		// As the console's Collapse: a message the same as the one before is counted, not printed.
		static void Print(string text)
		{
			if (text == s_Last)
			{
				s_Repeats++;
				return;
			}
			if (s_Repeats > 0) Console.WriteLine("(the same " + s_Repeats + " more times)");
			s_Last = text;
			s_Repeats = 0;
			Console.WriteLine(text);
		}
	}

	// Typed ints and strings, kept in the file PlayerPrefs.json under
	// Application.persistentDataPath; Save writes it.
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(FilePath))
				{
					Dictionary<string, string[]> saved = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
					foreach (KeyValuePair<string, string[]> e in saved) s_Values[e.Key] = new KeyValuePair<char, string>(e.Value[0][0], e.Value[1]);
				}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = new KeyValuePair<char, string>('i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Values[key] = new KeyValuePair<char, string>('s', value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			KeyValuePair<char, string> v;
			return Values.TryGetValue(key, out v) && v.Key == 'i' ? int.Parse(v.Value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			KeyValuePair<char, string> v;
			return Values.TryGetValue(key, out v) && v.Key == 's' ? v.Value : defaultValue;
		}

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Dictionary<string, string[]> saved = new Dictionary<string, string[]>();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Values) saved[e.Key] = new string[] { e.Value.Key.ToString(), e.Value.Value };
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
		}

		// Forgets what is in memory, so the next read loads the file again (a new start of the app).
		public static void Reload() { s_Values = null; }
	}

	public static class Handheld
	{
		/// <summary>
		/// This only logs a line in this stub, whereas Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	// Layers: Unity's built-in names, and a project's own names numbered from 8 in the order first asked.
	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }

		public static int NameToLayer(string layerName)
		{
			// Unlike Unity, which returns -1 for a name no layer has, an unknown name here is
			// appended and given the next free number. The list starts with 8 entries, so the
			// first new name gets 8 and the next gets 9. The names stop at 32 layers, after which
			// the result is -1.
			int i = s_Names.IndexOf(layerName);
			if (i >= 0 && layerName.Length > 0) return i;
			if (string.IsNullOrEmpty(layerName) || s_Names.Count >= 32) return -1;
			s_Names.Add(layerName);
			return s_Names.Count - 1;
		}
	}

	public class UnityException : Exception { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
