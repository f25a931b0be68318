// The start: loads the scene, then runs frames (60 a second) on input typed on standard input, one
// command a line, printing the log. On "quit" or the end of the input the app quits as on a phone.
//   tap X Y            touch the screen at X,Y (pixels, 0,0 bottom left of 480 x 800)
//   tap PATH           touch a part of the GUI where it is on the screen ("GUI/Face/GameFace/SkeletonPlate")
//   press X Y | move X Y | release     a touch held, moved and lifted
//   shake              shake the phone
//   key escape         the back key
//   wait S             let S seconds pass
//   pause | resume     the app goes to the background and comes back
//   look               print what is shown (Look.cs: nothing is drawn)
//   quit
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const float Frame = 1f / 60f;
	static Vector2 s_Touch;

	public static int Main(string[] args)
	{
		Console.WriteLine("Save: " + Application.persistentDataPath + "; ranking: " + Scene.RankingUrl);
		Scene.Load();
		Step();
		string line;
		while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Debug.Log("> " + line.Trim());
			try
			{
				if (w[0] == "quit") break;
				Run(w);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("? tap X Y | tap PATH | press X Y | move X Y | release | shake | key escape | wait S | pause | resume | look | quit");
			}
		}
		Engine.Quit();
		return 0;
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "tap":
				if (w.Length == 2) w = Look.At(w[1]);
				Touch(TouchPhase.Began, w);
				Touch(TouchPhase.Stationary, null);
				Touch(TouchPhase.Ended, null);
				break;
			case "press": Touch(TouchPhase.Began, w); break;
			case "move": Touch(TouchPhase.Moved, w); break;
			case "release": Touch(TouchPhase.Ended, null); break;
			case "shake":
				Input.SetAcceleration(new Vector3(0f, 3f, 0f));
				Step();
				Input.SetAcceleration(Vector3.zero);
				break;
			case "key":
				if (w[1] != "escape") throw new FormatException();
				Input.SetKey(KeyCode.Escape, true);
				Step();
				Input.SetKey(KeyCode.Escape, false);
				Step();
				break;
			case "wait":
				float s = float.Parse(w[1], CultureInfo.InvariantCulture);
				for (float t = 0f; t < s - 1e-4f; t += Frame) Step();
				break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "look": Look.Print(); break;
			default: throw new FormatException();
		}
	}

	// One frame with a touch in the given phase; a held touch stays (Stationary) until released.
	static void Touch(TouchPhase phase, string[] w)
	{
		Vector2 at = w == null ? s_Touch : new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
		Touch t = new Touch();
		t.fingerId = 0;
		t.phase = phase;
		t.position = at;
		t.deltaPosition = at - s_Touch;
		t.tapCount = 1;
		s_Touch = at;
		Input.SetTouches(t);
		Step();
		if (phase == TouchPhase.Ended)
		{
			Input.SetTouches();
			return;
		}
		t.phase = TouchPhase.Stationary;
		t.deltaPosition = Vector2.zero;
		Input.SetTouches(t);
	}

	static global::Main.STATE s_State = global::Main.STATE.NONE;

	// A frame, and the game's state when it changes.
	static void Step()
	{
		Engine.Step(Frame);
		if (global::Main.GetState() == s_State) return;
		s_State = global::Main.GetState();
		Debug.Log("[" + s_State + "]");
	}
}
