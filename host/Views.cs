// The views: Unity's scene and prefab files are not here and no art is drawn, so data/Views/*.json
// describe, in their plainest form, just the parts of the scene's GUI and of the prefabs that the
// code looks up or binds. A key starting with "GUI/" is an object of the scene, made with it; any
// other key is a Resources path ("Screen/UIMenu", "Model/Rod/*": "*" ends a key that serves every
// path it starts), whose view Resources.Load returns. A view is an object:
//   "at": [x, y(, z)] local position, "scale": [x, y, z], "rot": [x, y, z] local angles,
//   "layer": "Water", "active": false,
//   "box": [w, h(, d)] a BoxCollider of that size (depth 10),
//   "clips": {"name": seconds, ...} an Animation with clips of those lengths,
//   "children": {"name" or "a/b": view, ...},
//   and any other key a component's type with its inspector fields (Inspector.cs); a field that
//   names an object as "./a/b" gets that object of the view, "" the view itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Views
{
	static readonly List<KeyValuePair<string, JsonElement>> s_Views = new List<KeyValuePair<string, JsonElement>>();

	// Reads the views once, and has Resources.Load give them.
	public static void Load()
	{
		if (s_Views.Count > 0) return;
		foreach (string file in Directory.GetFiles(Path.Combine(Scene.DataDir, "Views"), "*.json"))
		{
			foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
			{
				if (s_Views.Exists(v => v.Key == p.Name)) throw new InvalidDataException(file + ": " + p.Name + " is described twice");
				s_Views.Add(new KeyValuePair<string, JsonElement>(p.Name, p.Value));
			}
		}
		Resources.Views = Prefab;
	}

	// Makes the scene's objects under "GUI" (inside Engine.LoadScene, before any Awake).
	public static void BuildScene()
	{
		foreach (KeyValuePair<string, JsonElement> v in s_Views)
		{
			if (v.Key.StartsWith("GUI/")) Build(GameObject.Find("GUI").transform, v.Key.Substring(4), v.Value, false);
		}
	}

	// The prefab that Resources.Load gives for a path, or null where no view describes it.
	static GameObject Prefab(string path)
	{
		foreach (KeyValuePair<string, JsonElement> v in s_Views)
		{
			if (v.Key == path || (v.Key.EndsWith("*") && path.StartsWith(v.Key.Substring(0, v.Key.Length - 1)))) return Asset(path.Substring(path.LastIndexOf('/') + 1), v.Value);
		}
		return null;
	}

	// A prefab made from a view (also a GameObject field's value written as a view).
	public static GameObject Asset(string name, JsonElement view)
	{
		GameObject go = Engine.CreatePrefab(name);
		Build(go.transform, "", view, true);
		return go;
	}

	static GameObject Build(Transform parent, string path, JsonElement view, bool asset)
	{
		List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
		GameObject go = Node(parent, path, view, asset, fields);
		Func<string, Type, object> refs = (p, t) => Find(go.transform, p, t);
		foreach (KeyValuePair<Component, JsonElement> f in fields) Inspector.Fill(f.Key, f.Value, refs);
		return go;
	}

	static GameObject Node(Transform parent, string path, JsonElement view, bool asset, List<KeyValuePair<Component, JsonElement>> fields)
	{
		Transform t = parent;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform c = t.Find(name);
			if (c == null)
			{
				c = (asset ? Engine.CreatePrefab(name) : new GameObject(name)).transform;
				c.SetParent(t, false);
			}
			t = c;
		}
		GameObject go = t.gameObject;
		foreach (JsonProperty p in view.EnumerateObject())
		{
			switch (p.Name)
			{
				case "at": t.localPosition = Vector(p.Value, 0f); break;
				case "scale": t.localScale = Vector(p.Value, 1f); break;
				case "rot": t.localEulerAngles = Vector(p.Value, 0f); break;
				case "layer": go.layer = LayerMask.NameToLayer(p.Value.GetString()); break;
				case "active": go.SetActive(p.Value.GetBoolean()); break;
				case "box": go.AddComponent<BoxCollider>().size = Vector(p.Value, 10f); break;
				case "clips":
					Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
					foreach (JsonProperty c in p.Value.EnumerateObject()) a.AddClip(Clip(c.Value.GetSingle()), c.Name);
					break;
				case "children":
					foreach (JsonProperty c in p.Value.EnumerateObject()) Node(t, c.Name, c.Value, asset, fields);
					break;
				default:
					Component component = go.AddComponent(p.Name);
					if (component == null) throw new InvalidDataException("no component " + p.Name + " for " + go.name);
					fields.Add(new KeyValuePair<Component, JsonElement>(component, p.Value));
					break;
			}
		}
		return go;
	}

	// An object of the view at a path, as the field's type asks.
	static object Find(Transform root, string path, Type type)
	{
		Transform t = path.Length == 0 ? root : root.Find(path);
		if (t == null) throw new InvalidDataException(root.name + " has no " + path);
		if (type == typeof(GameObject)) return t.gameObject;
		return t.gameObject.GetComponent(type);
	}

	static Vector3 Vector(JsonElement e, float z)
	{
		return new Vector3(e[0].GetSingle(), e[1].GetSingle(), e.GetArrayLength() > 2 ? e[2].GetSingle() : z);
	}

	// A clip of this length that moves nothing (an empty clip ends at once).
	static AnimationClip Clip(float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.SetCurve("", typeof(Transform), "none", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(length, 0f)));
		return clip;
	}
}
