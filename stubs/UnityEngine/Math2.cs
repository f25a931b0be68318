// Part of the engine stand-in: stands in for Unity's math types (second half: Ray, Bounds, Random,
// Keyframe, AnimationCurve). Written from Unity's documented behaviour, not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// ------------------------------------------------------------------ Ray
	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	// ------------------------------------------------------------------ Bounds
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		// Slab test. distance is from the ray origin to the entry point (0 when the origin is inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 lo = min, hi = max, o = ray.origin, dir = ray.direction;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-12f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; }
					continue;
				}
				float inv = 1f / dir[i];
				float t1 = (lo[i] - o[i]) * inv;
				float t2 = (hi[i] - o[i]) * inv;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tNear) tNear = t1;
				if (t2 < tFar) tFar = t2;
				if (tNear > tFar) { distance = 0f; return false; }
			}
			if (tFar < 0f) { distance = 0f; return false; }
			distance = tNear > 0f ? tNear : 0f;
			return true;
		}

		public override bool Equals(object other)
		{
			if (!(other is Bounds)) return false;
			Bounds o = (Bounds)other;
			return center.Equals(o.center) && extents.Equals(o.extents);
		}
		public override int GetHashCode() { return center.GetHashCode() ^ (extents.GetHashCode() << 2); }

		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}

	// ------------------------------------------------------------------ Random
	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		// Exactly 2^24 + 1 evenly spaced values covering [0, 1] including both ends.
		const int kSteps = 1 << 24;

		public static float value { get { return s_Rng.Next(0, kSteps + 1) / (float)kSteps; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}
	}

	// ------------------------------------------------------------------ Keyframe / AnimationCurve
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time; this.value = value; inTangent = 0f; outTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys)
		{
			if (keys != null) m_Keys.AddRange(keys);
			SortKeys();
		}

		public int length { get { return m_Keys.Count; } }

		public Keyframe this[int index] { get { return m_Keys[index]; } }

		void SortKeys()
		{
			// Stable sort by time.
			Keyframe[] arr = m_Keys.ToArray();
			int[] order = new int[arr.Length];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (i, j) => { int c = arr[i].time.CompareTo(arr[j].time); return c != 0 ? c : i.CompareTo(j); });
			m_Keys.Clear();
			for (int i = 0; i < order.Length; i++) m_Keys.Add(arr[order[i]]);
		}

		static float WrapTime(float time, float start, float end, WrapMode mode)
		{
			float span = end - start;
			if (span <= 0f) return start;
			if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
			if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, span);
			return Mathf.Clamp(time, start, end);
		}

		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time;
			if (time < start) time = WrapTime(time, start, end, preWrapMode);
			else if (time > end) time = WrapTime(time, start, end, postWrapMode);
			if (time <= start) return m_Keys[0].value;
			if (time >= end) return m_Keys[n - 1].value;

			// Binary search for the segment [lo, lo + 1] containing time.
			int lo = 0, hi = n - 1;
			while (hi - lo > 1)
			{
				int mid = (lo + hi) / 2;
				if (m_Keys[mid].time <= time) lo = mid; else hi = mid;
			}
			Keyframe a = m_Keys[lo], b = m_Keys[hi];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt;
			float s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}
	}
}
