// Fills a component's inspector fields from JSON, as Unity fills them from a scene: a field named in
// the data gets its value, the others keep what the constructor gave them. Values: numbers, strings,
// enums by name, [x,y,z] vectors, [r,g,b,a] colours, arrays and serializable classes; an asset field
// names a Resources path (a blank placeholder or a view), or in a view "./path" an object of that
// view (Views.cs), and a GameObject field may instead be written as a view of its own.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Inspector
{
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Fill(object target, string file)
	{
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
		{
			Fill(target, doc.RootElement, null);
		}
	}

	// refs: finds the object a "./path" names.
	public static void Fill(object target, JsonElement data, Func<string, Type, object> refs)
	{
		foreach (JsonProperty p in data.EnumerateObject())
		{
			FieldInfo f = FindField(target.GetType(), p.Name);
			if (f == null) throw new InvalidDataException(target.GetType().Name + " has no field " + p.Name);
			f.SetValue(target, Read(p.Value, f.FieldType, p.Name, refs));
		}
	}

	static FieldInfo FindField(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		return null;
	}

	static object Read(JsonElement e, Type t, string name, Func<string, Type, object> refs)
	{
		if (e.ValueKind == JsonValueKind.Null) return null;
		if (t == typeof(string)) return e.GetString();
		if (t == typeof(int)) return e.GetInt32();
		if (t == typeof(float)) return e.GetSingle();
		if (t == typeof(double)) return e.GetDouble();
		if (t == typeof(bool)) return e.GetBoolean();
		if (t.IsEnum) return Enum.Parse(t, e.GetString());
		if (t == typeof(Vector2)) return new Vector2(e[0].GetSingle(), e[1].GetSingle());
		if (t == typeof(Vector3)) return new Vector3(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle());
		if (t == typeof(Color)) return new Color(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle(), e[3].GetSingle());
		if (t == typeof(GameObject) && e.ValueKind == JsonValueKind.Object) return Views.Asset(name, e);
		if (typeof(Object).IsAssignableFrom(t) && refs != null && e.GetString().StartsWith(".")) return refs(e.GetString().TrimStart('.').TrimStart('/'), t);
		if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(e.GetString(), t);
		if (t.IsArray)
		{
			Array a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
			int i = 0;
			foreach (JsonElement item in e.EnumerateArray()) a.SetValue(Read(item, t.GetElementType(), name, refs), i++);
			return a;
		}
		object o = Activator.CreateInstance(t, true);
		Fill(o, e, refs);
		return o;
	}
}
