// The display's plain stand-in: nothing is drawn, so "look" prints what a player would see (the
// screen, the open dialogs, the texts shown, the parts a tap would hit, and in a fight which way
// the fish runs), and "tap PATH" finds where a part is on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Look
{
	// "tap PATH": the words of "tap X Y" at the part's place on the screen (a name that ends in a
	// space, as the face's costume entry does, is found without it).
	public static string[] At(string path)
	{
		GameObject go = GameObject.Find(path) ?? GameObject.Find(path + " ");
		if (go == null) throw new FormatException();
		Vector3 p = GUIForeman.gUICamera.WorldToScreenPoint(go.transform.position);
		return new[] { "tap", p.x.ToString(CultureInfo.InvariantCulture), p.y.ToString(CultureInfo.InvariantCulture) };
	}

	public static void Print()
	{
		Console.WriteLine("screen " + GUIMain.gUIScreen + ", game " + global::Main.GetState());
		foreach (CommonDialog d in Object.FindObjectsOfType(typeof(CommonDialog))) Console.WriteLine("dialog " + d.name);
		foreach (exSpriteFont label in Object.FindObjectsOfType(typeof(exSpriteFont)))
		{
			if (!string.IsNullOrEmpty(label.text) && Shown(label.transform)) Console.WriteLine("  " + Path(label.transform) + ": " + label.text.Replace("\n", " / "));
		}
		HashSet<GameObject> seen = new HashSet<GameObject>();
		foreach (LinkedList<ITouchEvent> list in GUIForeman.gUIColliders.Values)
		{
			foreach (ITouchEvent t in list)
			{
				if (seen.Add(t.gObject) && Tappable(t.gObject)) Console.WriteLine("  tap " + Path(t.gObject.transform));
			}
		}
		foreach (FishArea area in Object.FindObjectsOfType(typeof(FishArea)))
		{
			if (area.GetLevel() != FishArea.LEVEL.BIG) continue;
			Vector3 p = sCameraManager.GetCamera().WorldToScreenPoint(area.transform.position);
			if (p.z > 0f) Console.WriteLine("  fish leap at " + (int)p.x + " " + (int)p.y);
		}
		CastPoint cast = global::Main.GetCastPoint();
		if (cast != null && cast.gameObject.activeSelf) Console.WriteLine("  the cast point is on a " + cast.getFishAreaLevel() + " area");
		sFishBase fish = global::Main.GetHitFish();
		if (global::Main.GetState() == global::Main.STATE.HIT_00 && fish != null) Console.WriteLine("  the fish runs " + fish.GetEscapeIndex());
	}

	// In the GUI camera's view: in front of its near plane and inside the screen.
	static bool Shown(Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return false;
		Vector3 p = t.position;
		return p.z > GUIForeman.gUICamera.nearClipPlane && Mathf.Abs(p.x) <= Screen.width / 2 && Mathf.Abs(p.y) <= Screen.height / 2;
	}

	// A tap at the part's place reaches it: nothing with a touch handler is nearer there.
	static bool Tappable(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		if (c == null || !c.enabled || !Shown(go.transform)) return false;
		Ray ray = GUIForeman.gUICamera.ScreenPointToRay(GUIForeman.gUICamera.WorldToScreenPoint(go.transform.position));
		float nearest = float.MaxValue;
		GameObject hit = null;
		foreach (RaycastHit h in Physics.RaycastAll(ray))
		{
			if (h.distance < nearest && h.collider.gameObject.GetComponent(typeof(ITouchEvent)) != null)
			{
				nearest = h.distance;
				hit = h.collider.gameObject;
			}
		}
		return hit == go;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
