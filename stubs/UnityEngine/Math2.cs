// Part of the engine stand-in: stands in for Unity's math types (second half: Matrix4x4, Ray,
// Plane, Bounds, Random, Keyframe, AnimationCurve). Written from Unity's documented behaviour,
// not from Unity's source.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// ------------------------------------------------------------------ Matrix4x4
	// Fields are named m<row><column>; the single-index indexer is column-major, like Unity.
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
		{
			m00 = column0.x; m10 = column0.y; m20 = column0.z; m30 = column0.w;
			m01 = column1.x; m11 = column1.y; m21 = column1.z; m31 = column1.w;
			m02 = column2.x; m12 = column2.y; m22 = column2.z; m32 = column2.w;
			m03 = column3.x; m13 = column3.y; m23 = column3.z; m33 = column3.w;
		}

		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
				}
				throw new IndexOutOfRangeException("Invalid matrix index!");
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f; m.m11 = 1f; m.m22 = 1f; m.m33 = 1f;
				return m;
			}
		}

		public bool isIdentity { get { return this == identity; } }

		public Vector4 GetColumn(int i) { return new Vector4(this[0, i], this[1, i], this[2, i], this[3, i]); }
		public Vector4 GetRow(int i) { return new Vector4(this[i, 0], this[i, 1], this[i, 2], this[i, 3]); }
		public void SetColumn(int i, Vector4 v) { this[0, i] = v.x; this[1, i] = v.y; this[2, i] = v.z; this[3, i] = v.w; }
		public void SetRow(int i, Vector4 v) { this[i, 0] = v.x; this[i, 1] = v.y; this[i, 2] = v.z; this[i, 3] = v.w; }

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int row = 0; row < 4; row++)
				for (int col = 0; col < 4; col++)
					r[row, col] = a[row, 0] * b[0, col] + a[row, 1] * b[1, col] + a[row, 2] * b[2, col] + a[row, 3] * b[3, col];
			return r;
		}

		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			return new Vector4(
				m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
				m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
				m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
				m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
		}

		public static bool operator ==(Matrix4x4 a, Matrix4x4 b)
		{
			for (int i = 0; i < 16; i++) if (a[i] != b[i]) return false;
			return true;
		}
		public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !(a == b); }

		public Vector3 MultiplyPoint(Vector3 p)
		{
			float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
			float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
			float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			w = 1f / w;
			return new Vector3(x * w, y * w, z * w);
		}

		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(
				m00 * p.x + m01 * p.y + m02 * p.z + m03,
				m10 * p.x + m11 * p.y + m12 * p.z + m13,
				m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			return new Vector3(
				m00 * v.x + m01 * v.y + m02 * v.z,
				m10 * v.x + m11 * v.y + m12 * v.z,
				m20 * v.x + m21 * v.y + m22 * v.z);
		}

		public static Matrix4x4 Scale(Vector3 s)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = s.x; m.m11 = s.y; m.m22 = s.z; m.m33 = 1f;
			return m;
		}

		public static Matrix4x4 Translate(Vector3 t)
		{
			Matrix4x4 m = identity;
			m.m03 = t.x; m.m13 = t.y; m.m23 = t.z;
			return m;
		}

		public static Matrix4x4 Rotate(Quaternion q) { return TRS(Vector3.zero, q, Vector3.one); }

		// Translation * Rotation * Scale.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = (1f - 2f * (yy + zz)) * s.x; m.m01 = 2f * (xy - wz) * s.y; m.m02 = 2f * (xz + wy) * s.z; m.m03 = pos.x;
			m.m10 = 2f * (xy + wz) * s.x; m.m11 = (1f - 2f * (xx + zz)) * s.y; m.m12 = 2f * (yz - wx) * s.z; m.m13 = pos.y;
			m.m20 = 2f * (xz - wy) * s.x; m.m21 = 2f * (yz + wx) * s.y; m.m22 = (1f - 2f * (xx + yy)) * s.z; m.m23 = pos.z;
			m.m30 = 0f; m.m31 = 0f; m.m32 = 0f; m.m33 = 1f;
			return m;
		}

		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s) { this = TRS(pos, q, s); }

		public Matrix4x4 transpose
		{
			get
			{
				Matrix4x4 r = new Matrix4x4();
				for (int row = 0; row < 4; row++)
					for (int col = 0; col < 4; col++)
						r[row, col] = this[col, row];
				return r;
			}
		}
		public static Matrix4x4 Transpose(Matrix4x4 m) { return m.transpose; }

		// Gauss-Jordan elimination with partial pivoting, in double precision.
		// Returns false (and a zero matrix) when the matrix is singular.
		static bool Invert(Matrix4x4 src, out Matrix4x4 result, out float det)
		{
			double[,] a = new double[4, 8];
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 4; c++) a[r, c] = src[r, c];
				a[r, 4 + r] = 1.0;
			}
			double d = 1.0;
			for (int col = 0; col < 4; col++)
			{
				int pivot = col;
				for (int r = col + 1; r < 4; r++)
					if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
				if (Math.Abs(a[pivot, col]) < 1e-30)
				{
					result = zero;
					det = 0f;
					return false;
				}
				if (pivot != col)
				{
					for (int c = 0; c < 8; c++) { double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t; }
					d = -d;
				}
				double p = a[col, col];
				d *= p;
				for (int c = 0; c < 8; c++) a[col, c] /= p;
				for (int r = 0; r < 4; r++)
				{
					if (r == col) continue;
					double f = a[r, col];
					if (f == 0.0) continue;
					for (int c = 0; c < 8; c++) a[r, c] -= f * a[col, c];
				}
			}
			result = new Matrix4x4();
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					result[r, c] = (float)a[r, 4 + c];
			det = (float)d;
			return true;
		}

		public Matrix4x4 inverse
		{
			get { Matrix4x4 r; float d; Invert(this, out r, out d); return r; }
		}
		public static Matrix4x4 Inverse(Matrix4x4 m) { return m.inverse; }

		public float determinant
		{
			get { Matrix4x4 r; float d; Invert(this, out r, out d); return d; }
		}
		public static float Determinant(Matrix4x4 m) { return m.determinant; }

		// OpenGL-style projection matrices (clip-space z in -1..1, camera looks down -z).
		public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
		{
			Matrix4x4 m = identity;
			m.m00 = 2f / (right - left);
			m.m11 = 2f / (top - bottom);
			m.m22 = -2f / (zFar - zNear);
			m.m03 = -(right + left) / (right - left);
			m.m13 = -(top + bottom) / (top - bottom);
			m.m23 = -(zFar + zNear) / (zFar - zNear);
			return m;
		}

		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float f = 1f / (float)Math.Tan(fov * Mathf.Deg2Rad * 0.5f);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = f / aspect;
			m.m11 = f;
			m.m22 = (zFar + zNear) / (zNear - zFar);
			m.m23 = 2f * zFar * zNear / (zNear - zFar);
			m.m32 = -1f;
			return m;
		}

		public override bool Equals(object other)
		{
			if (!(other is Matrix4x4)) return false;
			Matrix4x4 o = (Matrix4x4)other;
			for (int i = 0; i < 16; i++) if (!this[i].Equals(o[i])) return false;
			return true;
		}
		public override int GetHashCode()
		{
			return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1);
		}

		public override string ToString() { return ToString("F5"); }
		public string ToString(string format)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					if (col > 0) sb.Append('\t');
					sb.Append(MathFormat.F(this[row, col], format));
				}
				sb.Append('\n');
			}
			return sb.ToString();
		}
	}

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

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
		public string ToString(string format) { return "Origin: " + m_Origin.ToString(format) + ", Dir: " + m_Direction.ToString(format); }
	}

	// ------------------------------------------------------------------ Plane
	// Points p on the plane satisfy Dot(normal, p) + distance == 0.
	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		public Plane(Vector3 inNormal, float d)
		{
			normal = inNormal.normalized;
			distance = d;
		}

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			normal = Vector3.Cross(b - a, c - a).normalized;
			distance = -Vector3.Dot(normal, a);
		}

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { this = new Plane(inNormal, inPoint); }
		public void Set3Points(Vector3 a, Vector3 b, Vector3 c) { this = new Plane(a, b, c); }

		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + distance; }
		public bool GetSide(Vector3 point) { return Vector3.Dot(normal, point) + distance > 0f; }
		public bool SameSide(Vector3 a, Vector3 b) { return GetSide(a) == GetSide(b); }

		public bool Raycast(Ray ray, out float enter)
		{
			float denom = Vector3.Dot(ray.direction, normal);
			float num = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Approximately(denom, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = num / denom;
			return enter > 0f;
		}

		public override string ToString() { return "(normal:" + normal + ", distance:" + MathFormat.F(distance, "F1") + ")"; }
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

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center + extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extents = (max - min) * 0.5f;
			center = min + extents;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.center - bounds.extents);
			Encapsulate(bounds.center + bounds.extents);
		}

		public void Expand(float amount)
		{
			float h = amount * 0.5f;
			extents += new Vector3(h, h, h);
		}

		public void Expand(Vector3 amount) { extents += amount * 0.5f; }

		public bool Intersects(Bounds other)
		{
			Vector3 aMin = min, aMax = max, bMin = other.min, bMax = other.max;
			return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
		}

		public bool IntersectRay(Ray ray)
		{
			float d;
			return IntersectRay(ray, out d);
		}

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

		public Vector3 ClosestPoint(Vector3 point) { return Vector3.Min(Vector3.Max(point, min), max); }

		public float SqrDistance(Vector3 point) { return (ClosestPoint(point) - point).sqrMagnitude; }

		public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (!(other is Bounds)) return false;
			Bounds o = (Bounds)other;
			return center.Equals(o.center) && extents.Equals(o.extents);
		}
		public override int GetHashCode() { return center.GetHashCode() ^ (extents.GetHashCode() << 2); }

		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
		public string ToString(string format) { return "Center: " + center.ToString(format) + ", Extents: " + extents.ToString(format); }
	}

	// ------------------------------------------------------------------ Random
	public static class Random
	{
		static int s_Seed = Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		// Exactly 2^24 + 1 evenly spaced values covering [0, 1] including both ends.
		const int kSteps = 1 << 24;

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		public static float value { get { return s_Rng.Next(0, kSteps + 1) / (float)kSteps; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float phi = Range(0f, 2f * Mathf.PI);
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3(r * (float)Math.Cos(phi), r * (float)Math.Sin(phi), z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); }
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float phi = Range(0f, 2f * Mathf.PI);
				float r = (float)Math.Sqrt(value);
				return new Vector2(r * (float)Math.Cos(phi), r * (float)Math.Sin(phi));
			}
		}

		public static Quaternion rotationUniform
		{
			get
			{
				float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
				float a = (float)Math.Sqrt(1f - u1), b = (float)Math.Sqrt(u1);
				return Quaternion.Normalize(new Quaternion(a * (float)Math.Sin(u2), a * (float)Math.Cos(u2), b * (float)Math.Sin(u3), b * (float)Math.Cos(u3)));
			}
		}

		public static Quaternion rotation { get { return rotationUniform; } }
	}

	// ------------------------------------------------------------------ Keyframe / AnimationCurve
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public int tangentMode;

		public Keyframe(float time, float value)
		{
			this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; tangentMode = 0;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0;
		}
	}

	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve() { }

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys = new List<Keyframe>();
				if (value != null) m_Keys.AddRange(value);
				SortKeys();
			}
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

		int IndexOfTime(float time)
		{
			for (int i = 0; i < m_Keys.Count; i++) if (m_Keys[i].time == time) return i;
			return -1;
		}

		// Inserts in time order; returns the index, or -1 if a key already exists at that time.
		public int AddKey(Keyframe key)
		{
			if (IndexOfTime(key.time) >= 0) return -1;
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			m_Keys.Insert(i, key);
			return i;
		}

		// Adds a key with smooth tangents computed from its neighbours.
		public int AddKey(float time, float value)
		{
			int i = AddKey(new Keyframe(time, value));
			if (i >= 0) SmoothTangents(i, 0f);
			return i;
		}

		// Replaces key 'index'; if another key already sits at key.time the old time is kept.
		public int MoveKey(int index, Keyframe key)
		{
			Keyframe old = m_Keys[index];
			m_Keys.RemoveAt(index);
			if (IndexOfTime(key.time) >= 0) key.time = old.time;
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			m_Keys.Insert(i, key);
			return i;
		}

		public void RemoveKey(int index) { m_Keys.RemoveAt(index); }

		public void SmoothTangents(int index, float weight)
		{
			if (index < 0 || index >= m_Keys.Count) return;
			Keyframe k = m_Keys[index];
			float slope = 0f;
			if (m_Keys.Count > 1)
			{
				Keyframe prev = m_Keys[Math.Max(0, index - 1)];
				Keyframe next = m_Keys[Math.Min(m_Keys.Count - 1, index + 1)];
				if (index == 0) prev = k;
				if (index == m_Keys.Count - 1) next = k;
				float dt = next.time - prev.time;
				if (dt > 0f) slope = (next.value - prev.value) / dt;
			}
			k.inTangent = slope;
			k.outTangent = slope;
			m_Keys[index] = k;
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

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return Linear(timeStart, value, timeEnd, value);
		}
	}
}
