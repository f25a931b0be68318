// Builders for the few GUI objects the scripts look up (screens are Resources "Screen/<name>"
// prefabs, dialogs are scene objects), and the player's touch. The GUI camera puts the world origin
// at screen point 240,400.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class GuiTest : GameTest
{
	static readonly HashSet<GameObject> s_Prefabs = new HashSet<GameObject>();

	// Starts the game; Main then takes the given state where the opening would begin (its boat
	// model is not here). Today's login bonus is taken, so it does not interrupt the game states.
	protected static void StartAt(Main.STATE state)
	{
		Scene.Load();
		Engine.RunUntil(() => Main.GetState() == Main.STATE.INVITE_CHECK, 1f);
		Main.ReqState(state);
		Data.SetLoginBonusFlag(false);
		Engine.Run(0.1f);
	}

	// The prefab that GUIMain.ReqScreen(name) loads, with the screen's script.
	protected static GameObject ScreenPrefab(string name, Type script)
	{
		GameObject p = (GameObject)Resources.Load("Screen/" + name, typeof(GameObject));
		s_Prefabs.Add(p);
		p.AddComponent(script);
		return p;
	}

	// A prefab outside Resources (a list's part).
	protected static GameObject Prefab(string name, params Type[] comps)
	{
		GameObject p = Engine.CreatePrefab(name);
		s_Prefabs.Add(p);
		return With(p, comps);
	}

	// A child (of a prefab, or of a scene object) at x,y; the components are added in order; a
	// BoxCollider is a 100 x 60 touch target.
	protected static GameObject Add(GameObject parent, string name, float x, float y, params Type[] comps)
	{
		bool prefab = parent != null && s_Prefabs.Contains(parent);
		GameObject go = prefab ? Engine.CreatePrefab(name) : new GameObject(name);
		if (prefab) s_Prefabs.Add(go);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return With(go, comps);
	}

	static GameObject With(GameObject go, Type[] comps)
	{
		foreach (Type t in comps)
		{
			Component c = go.AddComponent(t);
			if (c is BoxCollider) ((BoxCollider)c).size = new Vector3(100f, 60f, 10f);
		}
		return go;
	}

	// A dialog in the scene, in front of the screens: a 400 x 400 body, the buttons (child order,
	// index 0 = yes) and text fields named in comma lists, then the script, whose Awake registers it.
	protected static GameObject DialogBody(string name, string buttons, string texts = "")
	{
		GameObject d = Add(null, name, 0f, 0f, typeof(BoxCollider));
		d.transform.position = new Vector3(0f, 0f, -500f);
		d.GetComponent<BoxCollider>().size = new Vector3(400f, 400f, 10f);
		string[] b = buttons.Split(',', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < b.Length; i++)
		{
			Add(d, b[i], -150f + 100f * (i % 4), -150f + 70f * (i / 4), typeof(BoxCollider), typeof(GUICollider)).transform.localPosition += new Vector3(0f, 0f, -10f);
		}
		foreach (string t in texts.Split(',', StringSplitOptions.RemoveEmptyEntries)) Add(d, t, 0f, 150f, typeof(exSpriteFont));
		return d;
	}

	protected static GameObject Dialog(string name, Type script, string buttons, string texts = "")
	{
		GameObject d = DialogBody(name, buttons, texts);
		d.AddComponent(script);
		return d;
	}

	// A finger down, held one frame, lifted at a world point of the GUI; then the GUI settles.
	protected static void Tap(Vector3 p)
	{
		Vector2 s = new Vector2(p.x + Screen.width / 2, p.y + Screen.height / 2);
		foreach (TouchPhase ph in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Ended })
		{
			Input.SetTouches(new Touch { fingerId = 0, position = s, phase = ph });
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Run(0.5f);
	}

	protected static void Tap(GameObject go) { Tap(go.transform.position); }

	protected static void Tap(string path) { Tap(GameObject.Find(path)); }

	protected static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
		Engine.Run(0.5f);
	}

	// A mouse click at a point of Unity's immediate GUI (0,0 is the top left).
	protected static void Click(float x, float y)
	{
		Input.SetMouse(new Vector3(x, Screen.height - y, 0f), true);
		Engine.Step();
		Input.SetMouse(new Vector3(x, Screen.height - y, 0f), false);
		Engine.Step();
	}

	protected static void Go(string screen)
	{
		GUIMain.ReqScreen(screen);
		Engine.Run(0.1f);
	}

	protected static int ActiveChildren(string path)
	{
		int n = 0;
		foreach (Transform t in GameObject.Find(path).transform) if (t.gameObject.activeSelf) n++;
		return n;
	}

	protected static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.transform.position.z > -5000f; }
}
