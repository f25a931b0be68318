// Engine stand-in: the part of Unity that runs the scripts. Not a Unity API: the host program and the
// tests drive it. It calls Awake when a component comes to life on an active object, Start before its
// first Update, then Update, coroutines, LateUpdate and OnGUI each frame, and OnDestroy at the end of
// the frame an object is destroyed in. Messages are found by name on the most derived class, whatever
// their access, as Unity does. An exception in a script is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<Component> s_Live = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static int s_Suspend;

		// Runs one frame of deltaTime seconds (before Time.timeScale).
		public static void Step(float deltaTime = 1f / 60f)
		{
			Input.BeginFrame();
			Time.Advance(deltaTime);
			Component[] live = s_Live.ToArray();
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Started && Runs(b))
				{
					b.m_Started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
				}
			}
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Started && Runs(b)) Call(b, "Update", null);
			}
			foreach (Component c in live)
			{
				if (c is MonoBehaviour || c.m_Destroyed || !c.gameObject.activeInHierarchy) continue;
				Behaviour be = c as Behaviour;
				if (be != null && !be.enabled) continue;
				try { c.Tick(Time.deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed || b.m_Coroutines.Count == 0) continue;
				foreach (Coroutine co in b.m_Coroutines.ToArray()) co.Resume();
			}
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Started && Runs(b)) Call(b, "LateUpdate", null);
			}
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Started && Runs(b)) Call(b, "OnGUI", null);
			}
			RunDestroyQueue(Time.deltaTime);
			Input.EndFrame();
		}

		// Runs frames for the given time.
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0f; t < seconds - 1e-6f; t += deltaTime) Step(deltaTime);
		}

		// Runs frames until the condition holds; false if it did not within maxSeconds.
		public static bool RunUntil(Func<bool> condition, float maxSeconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0f; t < maxSeconds; t += deltaTime)
			{
				if (condition()) return true;
				Step(deltaTime);
				// A request on the network finishes in real time: give it some.
				if (WWW.Pending > 0) System.Threading.Thread.Sleep(10);
			}
			return condition();
		}

		// Loads a scene as Unity does: the objects that build makes get Awake once all of them
		// exist, in the order they were made.
		public static void LoadScene(Action build)
		{
			int first = s_Live.Count;
			s_Suspend++;
			try { build(); }
			finally { s_Suspend--; }
			foreach (Component c in s_Live.GetRange(first, s_Live.Count - first))
			{
				if (!c.m_Destroyed && c.gameObject.activeInHierarchy) Awaken(c);
			}
		}

		// A prefab: an object outside the scene that runs no script, to be copied by Instantiate
		// (what the editor makes; the host builds the few that the scene's fields name).
		public static GameObject CreatePrefab(string name)
		{
			return new GameObject(name, true);
		}

		// The phone pauses or resumes the app.
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		// The app quits: OnApplicationQuit, then PlayerPrefs are written, as Unity does.
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		// Destroys every object of the scene and starts time and input again (between tests).
		public static void Reset()
		{
			foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
			s_Roots.Clear();
			s_Live.Clear();
			s_DestroyQueue.Clear();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Camera.ResetCameras();
		}

		static void Broadcast(string message, object arg)
		{
			foreach (Component c in s_Live.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, message, arg);
			}
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject root in s_Roots.ToArray())
			{
				foreach (GameObject go in Walk(root)) yield return go;
			}
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			if (go.m_Destroyed) yield break;
			yield return go;
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				foreach (GameObject g in Walk(child.gameObject)) yield return g;
			}
		}

		internal static void AddRoot(GameObject go) { if (!go.m_IsAsset && !go.m_Destroyed) s_Roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

		static bool Runs(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_Awoken && b.m_Enabled && b.gameObject.activeInHierarchy;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObject.m_IsAsset) return;
			s_Live.Add(c);
			if (s_Suspend == 0 && c.gameObject.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.m_Awoken || b.m_Destroyed) return;
			b.m_Awoken = true;
			Call(b, "Awake", null);
			if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (s_Suspend > 0) return;
			if (active)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed) continue;
					if (!b.m_Awoken) Awaken(b);
					else if (b.m_Enabled) Call(b, "OnEnable", null);
				}
			}
			else
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed || !b.m_Awoken) continue;
					b.StopAllCoroutines();
					if (b.m_Enabled) Call(b, "OnDisable", null);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.m_ActiveSelf) ActiveChanged(child.gameObject, active);
			}
		}

		internal static void EnabledChanged(Behaviour be, bool enabled)
		{
			MonoBehaviour b = be as MonoBehaviour;
			if (b == null || !b.m_Awoken || !b.gameObject.activeInHierarchy) return;
			Call(b, enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj is GameObject && ((GameObject)obj).m_IsAsset) { DestroyNow(obj); return; }
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, t));
		}

		static void RunDestroyQueue(float deltaTime)
		{
			List<Object> now = new List<Object>();
			List<KeyValuePair<Object, float>> later = new List<KeyValuePair<Object, float>>();
			foreach (KeyValuePair<Object, float> e in s_DestroyQueue)
			{
				float left = e.Value - deltaTime;
				if (e.Value <= 0f || left <= 0f) now.Add(e.Key);
				else later.Add(new KeyValuePair<Object, float>(e.Key, left));
			}
			s_DestroyQueue.Clear();
			s_DestroyQueue.AddRange(later);
			foreach (Object o in now) if (!o.m_Destroyed) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				DestroyTree(go, active);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				else s_Roots.Remove(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.m_Components.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		// As in Unity, a script's OnDestroy still sees the other components of its object.
		static void DestroyTree(GameObject go, bool active)
		{
			Component[] components = go.m_Components.ToArray();
			foreach (Component c in components) NotifyDestroy(c, active);
			foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject, active && child.gameObject.m_ActiveSelf);
			foreach (Component c in components) { c.m_Destroyed = true; s_Live.Remove(c); }
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.m_Destroyed) return;
			NotifyDestroy(c, active);
			c.m_Destroyed = true;
			s_Live.Remove(c);
		}

		static void NotifyDestroy(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (c.m_Destroyed || b == null || !b.m_Awoken) return;
			b.StopAllCoroutines();
			if (active && b.m_Enabled) Call(b, "OnDisable", null);
			Call(b, "OnDestroy", null);
		}

		// Instantiate: copies a hierarchy with its components, pointing references inside it at the
		// copies; the copy of the root is named "X(Clone)". Awake runs once the whole copy exists.
		internal static Object Clone(Object original)
		{
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				Object copy = (Object)CloneAsset(original);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			s_Suspend++;
			GameObject root;
			try
			{
				root = CopyTree(srcGo, null, map);
				root.m_Name = srcGo.m_Name + "(Clone)";
				Func<object, object> refs = o => o != null && map.TryGetValue(o, out object n) ? n : o;
				foreach (KeyValuePair<object, object> e in map)
				{
					Component src = e.Key as Component;
					if (src == null) continue;
					Component dst = (Component)e.Value;
					dst.CopyFrom(src, refs);
					if (src is MonoBehaviour) CopyFields(src, dst, refs);
				}
			}
			finally { s_Suspend--; }
			if (s_Suspend == 0 && root.activeInHierarchy) AwakenTree(root);
			return original is Component ? (Object)map[original] : root;
		}

		static void AwakenTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.m_Children.ToArray()) AwakenTree(child.gameObject);
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.m_Name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null) dst.transform.SetParent(parent, false);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = dst;
				dst.m_Components.Add(copy);
				s_Live.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children) CopyTree(child.gameObject, dst.transform, map);
			return dst;
		}

		// Copies what Unity serializes: public fields and [SerializeField] ones.
		static void CopyFields(object src, object dst, Func<object, object> refs)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), refs));
				}
			}
		}

		static object CopyValue(object v, Func<object, object> refs)
		{
			if (v == null) return null;
			if (v is Object) return refs(v);
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), refs), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in list) copy.Add(CopyValue(o, refs));
				return copy;
			}
			return v;
		}

		static object CloneAsset(Object original)
		{
			MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object copy = (Object)mc.Invoke(original, null);
			typeof(Object).GetField("m_InstanceID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, NextID());
			return copy;
		}

		static int NextID() { return new Object().GetInstanceID(); }

		// Finds a method by name on the most derived class that declares it, whatever its access.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
				}
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		// Sends a message to one script; false if the script has no such method.
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1) args = new object[] { arg };
			Invoke(b, m, args);
			return true;
		}

		static object Call(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return null;
			if (m.GetParameters().Length > 0) return null;
			return Invoke(b, m, args);
		}

		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator && m.Name != "Start") b.StartCoroutine((IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// The type of a script named in AddComponent(string), from any loaded assembly.
		internal static Type FindType(string name)
		{
			if (s_Types.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
				{
					if (x != null && (x.Name == name || x.FullName == name)) { t = x; break; }
				}
				if (t != null) break;
			}
			if (t != null) s_Types[name] = t;
			return t;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	// Nothing is drawn here: a coroutine waiting for the end of the frame goes on with the next
	// frame's coroutines, as after null.
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal bool m_Done;
		object m_Wait;
		int m_WaitFrame;
		float m_WaitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
		}

		// Called once a frame after Update: goes on when what it waits for has come.
		internal void Resume()
		{
			if (m_Done) return;
			if (Time.frameCount <= m_WaitFrame) return;
			if (m_Wait is WaitForSeconds && Time.time < m_WaitUntil) return;
			if (m_Wait is WWW && !((WWW)m_Wait).isDone) return;
			if (m_Wait is Coroutine && !((Coroutine)m_Wait).m_Done) return;
			Advance();
		}

		internal void Advance()
		{
			bool more;
			try { more = m_Routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				Stop();
				return;
			}
			m_Wait = m_Routine.Current;
			m_WaitFrame = Time.frameCount;
			WaitForSeconds w = m_Wait as WaitForSeconds;
			if (w != null) m_WaitUntil = Time.time + w.m_Seconds;
		}
	}
}
