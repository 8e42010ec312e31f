// Stand-in for the engine: a 3D vector (real math; == compares within a small tolerance as the engine does).
namespace UnityEngine
{
	/// <summary>
	/// A 3D float vector: == counts a squared difference below 1e-10 as equal, while Equals and
	/// GetHashCode compare exactly; normalized gives zero below length 1e-5. RotateTowards falls
	/// back to MoveTowards when either vector is shorter than that, and otherwise turns through
	/// Quaternion.AngleAxis, so its result rests on that type's rotation.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }
		public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }
		public static Vector3 up { get { return new Vector3(0.0f, 1.0f, 0.0f); } }
		public static Vector3 down { get { return new Vector3(0.0f, -1.0f, 0.0f); } }
		public static Vector3 right { get { return new Vector3(1.0f, 0.0f, 0.0f); } }
		public static Vector3 left { get { return new Vector3(-1.0f, 0.0f, 0.0f); } }
		public static Vector3 forward { get { return new Vector3(0.0f, 0.0f, 1.0f); } }
		public static Vector3 back { get { return new Vector3(0.0f, 0.0f, -1.0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 0.00001f ? this / m : zero;
			}
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		// Angle in degrees between two directions.
		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = Mathf.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			return d < 1e-15f ? 0.0f : Mathf.Acos(Mathf.Clamp(Dot(from, to) / d, -1.0f, 1.0f)) * Mathf.Rad2Deg;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			float m = delta.magnitude;
			return (m <= maxDistanceDelta || m == 0.0f) ? target : current + delta / m * maxDistanceDelta;
		}

		// Turns current towards target by at most maxRadiansDelta and moves its length towards target's by maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float cm = current.magnitude;
			float tm = target.magnitude;
			if (cm < 0.00001f || tm < 0.00001f)
			{
				return MoveTowards(current, target, maxMagnitudeDelta);
			}
			Vector3 from = current / cm;
			Vector3 to = target / tm;
			float angle = Mathf.Acos(Mathf.Clamp(Dot(from, to), -1.0f, 1.0f));
			float length = Mathf.MoveTowards(cm, tm, maxMagnitudeDelta);
			if (angle <= maxRadiansDelta)
			{
				return to * length;
			}
			Vector3 axis = Cross(from, to);
			if (axis.sqrMagnitude < 1e-10f)
			{
				// (Nearly) opposite vectors: turn about the up direction (less its part along from), so a
				// level vector stays level.
				axis = Mathf.Abs(from.y) < 0.99f ? up - from * from.y : Cross(from, right);
			}
			return Quaternion.AngleAxis(maxRadiansDelta * Mathf.Rad2Deg, axis) * from * length;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && x == ((Vector3)other).x && y == ((Vector3)other).y && z == ((Vector3)other).z; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}
}
