// Stand-in for the iTween plug-in: MoveBy and ScaleTo move or scale an object over time (linearly),
// after a delay, once, looping or ping-ponging, and send "onComplete" to it at the end of each run.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	string m_Method;
	Vector3 m_From, m_To;
	float m_Time = 1f, m_Delay, m_Elapsed;
	LoopType m_Loop;
	string m_OnComplete;
	bool m_Reverse;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 by = new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f));
		Launch(target, "move", args, target.transform.localPosition, target.transform.localPosition + by);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localScale;
		Launch(target, "scale", args, from, new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z)));
	}

	static void Launch(GameObject target, string method, Hashtable args, Vector3 from, Vector3 to)
	{
		// A new tween of the same kind on an object replaces the running one.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.m_Method == method) Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.m_Method = method;
		t.m_From = from;
		t.m_To = to;
		t.m_Time = Get(args, "time", 1f);
		t.m_Delay = Get(args, "delay", 0f);
		object loop = Find(args, "looptype");
		t.m_Loop = loop is LoopType ? (LoopType)loop : LoopType.none;
		t.m_OnComplete = Find(args, "oncomplete") as string;
	}

	static object Find(Hashtable args, string key)
	{
		foreach (DictionaryEntry e in args)
		{
			if (string.Equals(e.Key as string, key, System.StringComparison.OrdinalIgnoreCase)) return e.Value;
		}
		return null;
	}

	static float Get(Hashtable args, string key, float def)
	{
		object v = Find(args, key);
		return v == null ? def : System.Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
	}

	void Update()
	{
		if (m_Delay > 0f)
		{
			m_Delay -= Time.deltaTime;
			return;
		}
		m_Elapsed += Time.deltaTime;
		float p = m_Time <= 0f ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
		Apply(m_Reverse ? 1f - p : p);
		if (p < 1f) return;
		if (m_OnComplete != null) gameObject.SendMessage(m_OnComplete, SendMessageOptions.DontRequireReceiver);
		m_Elapsed = 0f;
		if (m_Loop == LoopType.pingPong) m_Reverse = !m_Reverse;
		else if (m_Loop == LoopType.none) Destroy(this);
	}

	void Apply(float p)
	{
		// Linear in this stub; iTween's default ease type is easeOutExpo.
		Vector3 v = Vector3.Lerp(m_From, m_To, p);
		if (m_Method == "move") transform.localPosition = v;
		else transform.localScale = v;
	}
}
