// Engine stand-in: stands in for Unity's Camera, Physics and colliders, renderers and materials,
// Animation, audio, Resources and GUI.Button. Plain, but real where the scripts rest on it: rays from
// the camera, raycasts against BoxColliders, animation states that run for their clip's length, and
// blank placeholders of the asked type for the art that is not here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();

		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;

		public Camera() { s_All.Add(this); }

		/// <summary>
		/// Read-only here, from the screen size; in Unity, aspect can also be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_All)
				{
					if (c && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		internal static void ResetCameras() { s_All.Clear(); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = position.x / Screen.width * 2f - 1f;
			float y = position.y / Screen.height * 2f - 1f;
			Transform t = transform;
			if (orthographic)
			{
				Vector3 origin = t.position + t.right * (x * orthographicSize * aspect) + t.up * (y * orthographicSize) + t.forward * nearClipPlane;
				return new Ray(origin, t.forward);
			}
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = t.rotation * new Vector3(x * h * aspect, y * h, 1f);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			Vector3 s = transform.lossyScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
			float x, y;
			if (orthographic)
			{
				x = p.x / (orthographicSize * aspect);
				y = p.y / orthographicSize;
			}
			else
			{
				float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				float z = Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
				x = p.x / (z * h * aspect);
				y = p.y / (z * h);
			}
			return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, p.z);
		}

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			base.CopyFrom(original, refs);
			Camera o = (Camera)original;
			fieldOfView = o.fieldOfView; orthographic = o.orthographic; orthographicSize = o.orthographicSize;
			nearClipPlane = o.nearClipPlane; farClipPlane = o.farClipPlane; cullingMask = o.cullingMask;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		// The nearest hit of an enabled collider on an active object of the mask's layers.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hitInfo = new RaycastHit();
			if (all.Length == 0) return false;
			hitInfo = all[0];
			foreach (RaycastHit h in all) if (h.distance < hitInfo.distance) hitInfo = h;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, distance)) hits.Add(h);
			}
			return hits.ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>
		/// Every collider but BoxCollider misses here; in Unity each collider type tests rays
		/// against its own shape.
		/// </summary>
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			enabled = ((Collider)original).enabled;
		}
	}

	// A box in the object's own space (center, size), hit by rays in world space.
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 far = transform.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 d = far - o;
			if (d.sqrMagnitude < 1e-20f) return false;
			float enter;
			Bounds box = new Bounds(center, size);
			if (!box.IntersectRay(new Ray(o, d), out enter)) return false;
			Vector3 local = o + d.normalized * enter;
			Vector3 point = transform.TransformPoint(local);
			float dist = Vector3.Distance(ray.origin, point);
			if (dist > distance) return false;
			hitInfo.point = point;
			hitInfo.distance = dist;
			hitInfo.collider = this;
			return true;
		}

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			base.CopyFrom(original, refs);
			center = ((BoxCollider)original).center;
			size = ((BoxCollider)original).size;
		}
	}

	public class Shader : Object { }

	public class Texture : Object { }

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width, height and format are ignored here, and ReadPixels copies nothing, unlike Unity,
		/// where the texture keeps its size and takes the screen's pixels.
		/// </summary>
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		// A blank image: a PNG header with no picture behind it.
		public byte[] EncodeToPNG() { return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

		public Texture mainTexture;

		/// <summary>
		/// The shader is ignored in this stub; Unity builds the material from it.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source)
		{
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, object> p in source.m_Props) m_Props[p.Key] = p.Value;
			name = source.name;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string propertyName, Color value) { m_Props[propertyName] = value; }
		public Color GetColor(string propertyName) { object v; return m_Props.TryGetValue(propertyName, out v) ? (Color)v : Color.white; }
	}

	// Renderers keep their state only: nothing is drawn.
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials = new Material[] { new Material((Shader)null) };
		bool m_Instanced;

		// As in Unity, reading material gives this renderer its own copy.
		public Material material
		{
			get { Instance(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
		}

		public Material[] materials
		{
			get { Instance(); return m_Materials; }
		}

		void Instance()
		{
			if (m_Instanced) return;
			m_Materials = Array.ConvertAll(m_Materials, m => m == null ? null : new Material(m));
			m_Instanced = true;
		}

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			Renderer o = (Renderer)original;
			enabled = o.enabled;
			m_Materials = o.m_Materials;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			base.CopyFrom(original, refs);
			bones = Array.ConvertAll(((SkinnedMeshRenderer)original).bones, b => (Transform)refs(b));
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public void SetVertexCount(int count) { Array.Resize(ref m_Positions, Mathf.Max(0, count)); }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		/// <summary>
		/// Ignored in this stub; Unity sets the colours at the line's two ends.
		/// </summary>
		public void SetColors(Color start, Color end) { }
	}

	// The legacy particle emitter: its switch only.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public string stringParameter = "";
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	// A clip of curves on the object's own transform (or a child's, by path) and events.
	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		internal readonly List<KeyValuePair<string, KeyValuePair<string, AnimationCurve>>> m_Curves = new List<KeyValuePair<string, KeyValuePair<string, AnimationCurve>>>();
		float m_Length;

		public WrapMode wrapMode = WrapMode.Default;

		public float length { get { return m_Length; } }

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			m_Curves.RemoveAll(c => c.Key == relativePath && c.Value.Key == propertyName);
			if (curve == null) return;
			m_Curves.Add(new KeyValuePair<string, KeyValuePair<string, AnimationCurve>>(relativePath, new KeyValuePair<string, AnimationCurve>(propertyName, curve)));
			if (curve.length > 0) m_Length = Mathf.Max(m_Length, curve[curve.length - 1].time);
		}

		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }

		// Sets the curves' values at a time on the animated object.
		internal void Sample(GameObject go, float time)
		{
			foreach (KeyValuePair<string, KeyValuePair<string, AnimationCurve>> c in m_Curves)
			{
				Transform t = c.Key.Length == 0 ? go.transform : go.transform.Find(c.Key);
				if (t == null) continue;
				float v = c.Value.Value.Evaluate(time);
				string prop = c.Value.Key;
				int dot = prop.LastIndexOf('.');
				if (dot < 0) continue;
				string field = prop.Substring(0, dot);
				int axis = "xyzw".IndexOf(prop[dot + 1]);
				if (axis < 0 || axis > 2) continue;
				// Only x, y and z of local position, scale and Euler angles are applied; Unity
				// clips can animate any property, including rotation quaternions and other
				// components' fields.
				if (field == "localPosition" || field == "m_LocalPosition") { Vector3 p = t.localPosition; p[axis] = v; t.localPosition = p; }
				else if (field == "localScale" || field == "m_LocalScale") { Vector3 p = t.localScale; p[axis] = v; t.localScale = p; }
				else if (field == "localEulerAngles" || field == "localEulerAnglesBaked") { Vector3 p = t.localEulerAngles; p[axis] = v; t.localEulerAngles = p; }
			}
		}
	}

	public sealed class AnimationState
	{
		internal bool m_Playing;
		internal float m_Fired = -1f;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		/// <summary>
		/// Read-only here; in Unity a state's enabled can also be set.
		/// </summary>
		public bool enabled { get { return m_Playing; } }
		public float speed = 1f;
		public float time;
		public int layer;
		public WrapMode wrapMode = WrapMode.Default;

		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}
	}

	// Legacy animation: states by name, each playing until its clip's length has run (an empty clip
	// ends at once), looping or ping-ponging as its wrap mode says.
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationState this[string name]
		{
			get { return m_States.Find(s => s.name == name); }
		}

		public bool isPlaying { get { return m_States.Exists(s => s.m_Playing); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState();
				s.name = newName;
				m_States.Add(s);
			}
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
		}

		public void RemoveClip(string clipName)
		{
			m_States.RemoveAll(s => s.name == clipName);
		}

		public int GetClipCount() { return m_States.Count; }

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in m_States)
			{
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.m_Playing = false;
			}
			if (!s.m_Playing) s.time = 0f;
			s.m_Fired = -1f;
			s.m_Playing = true;
			Sample(s);
			if (s.length <= 0f && Mode(s) != WrapMode.Loop && Mode(s) != WrapMode.ClampForever) s.m_Playing = false;
			return true;
		}

		public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// fadeLength is ignored: the state switches at once, where Unity blends the weights over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }

		public void Stop()
		{
			foreach (AnimationState s in m_States) { s.m_Playing = false; s.time = 0f; }
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		WrapMode Mode(AnimationState s)
		{
			WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			return m == WrapMode.Default ? WrapMode.Once : m;
		}

		void Sample(AnimationState s)
		{
			if (s.clip == null) return;
			float t = s.time;
			float len = s.length;
			WrapMode m = Mode(s);
			if (len > 0f)
			{
				if (m == WrapMode.Loop) t = Mathf.Repeat(t, len);
				else if (m == WrapMode.PingPong) t = Mathf.PingPong(t, len);
				else t = Mathf.Clamp(t, 0f, len);
			}
			s.clip.Sample(gameObject, t);
		}

		internal override void Tick(float deltaTime)
		{
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.m_Playing) continue;
				float before = s.time;
				s.time += deltaTime * s.speed;
				Sample(s);
				FireEvents(s, before, s.time);
				WrapMode m = Mode(s);
				if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) continue;
				if (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)
				{
					s.m_Playing = false;
					s.time = 0f;
				}
			}
		}

		void FireEvents(AnimationState s, float from, float to)
		{
			if (s.clip == null || s.clip.m_Events.Count == 0 || s.length <= 0f) return;
			foreach (AnimationEvent e in s.clip.m_Events)
			{
				float at = e.time;
				bool passed = Mode(s) == WrapMode.Loop
					? Mathf.Floor((to - at) / s.length) > Mathf.Floor((from - at) / s.length)
					: from < at && to >= at || from == 0f && at == 0f && s.m_Fired < 0f;
				if (!passed) continue;
				s.m_Fired = at;
				object arg = e.stringParameter != "" ? (object)e.stringParameter : e.objectReferenceParameter != null ? (object)e.objectReferenceParameter : e.intParameter != 0 ? (object)e.intParameter : (object)e.floatParameter;
				gameObject.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			base.CopyFrom(original, refs);
			Animation o = (Animation)original;
			clip = o.clip; wrapMode = o.wrapMode;
			foreach (AnimationState s in o.m_States)
			{
				AddClip(s.clip, s.name);
				this[s.name].speed = s.speed;
				this[s.name].wrapMode = s.wrapMode;
				this[s.name].layer = s.layer;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Keeps what is playing, at what volume; no sound is made.
	public class AudioSource : Behaviour
	{
		bool m_Playing;
		bool m_Paused;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float time;
		public bool ignoreListenerPause;

		public bool isPlaying { get { return m_Playing && !m_Paused; } }

		public void Play()
		{
			m_Playing = clip != null;
			m_Paused = false;
			time = 0f;
		}

		/// <summary>
		/// Does nothing in this stub; Unity plays the clip once at volume times volumeScale without
		/// touching the source's clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { m_Playing = false; m_Paused = false; time = 0f; }
		public void Pause() { if (m_Playing) m_Paused = true; }

		internal override void Tick(float deltaTime)
		{
			if (!m_Playing || m_Paused || AudioListener.pause && !ignoreListenerPause) return;
			time += deltaTime * pitch;
			float len = clip != null ? clip.length : 0f;
			if (time < len) return;
			if (loop && len > 0f) time = Mathf.Repeat(time, len);
			else if (!loop) m_Playing = false;
		}

		internal override void CopyFrom(Component original, Func<object, object> refs)
		{
			base.CopyFrom(original, refs);
			AudioSource o = (AudioSource)original;
			clip = o.clip; volume = o.volume; pitch = o.pitch; loop = o.loop; ignoreListenerPause = o.ignoreListenerPause;
		}
	}

	public class AsyncOperation : YieldInstruction { }

	// The art is not here: every load gives a blank placeholder of the asked type, the same one for
	// the same path. Without a type the folder decides: Model/Animation gives an AnimationClip,
	// Model/Texture a Texture2D, Sound an AudioClip, anything else a GameObject with only a Transform,
	// or the view that the host describes for the path.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		// The views that the host describes (a prefab for a path, or null): what Load gives for a
		// GameObject where one describes the path.
		public static Func<string, GameObject> Views;

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			if (type == null || type == typeof(Object))
			{
				if (path.StartsWith("Model/Animation")) type = typeof(AnimationClip);
				else if (path.StartsWith("Model/Texture")) type = typeof(Texture2D);
				else if (path.StartsWith("Sound")) type = typeof(AudioClip);
				else type = typeof(GameObject);
			}
			string key = type.FullName + ":" + path;
			Object o;
			if (s_Loaded.TryGetValue(key, out o) && o) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject)) o = (Views != null ? Views(path) : null) ?? new GameObject(name, true);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(0, 0);
			else if (type == typeof(AnimationClip)) o = new AnimationClip();
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(Material)) o = new Material((Shader)null);
			else if (typeof(Component).IsAssignableFrom(type)) return null;
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			s_Loaded[key] = o;
			return o;
		}

		/// <summary>
		/// Empty here: the placeholder stays cached and Load keeps returning it, while Unity frees
		/// the asset.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { s_Loaded.Clear(); }
	}

	public static class GUI
	{
		// True in the frame the mouse (or the first touch) is released inside the rect (GUI
		// coordinates: top left is 0,0).
		public static bool Button(Rect position, string text)
		{
			// Unlike Unity, whose button also needs the press to start inside it, a release alone
			// counts here, and nothing is drawn.
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
