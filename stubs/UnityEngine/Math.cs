// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: only the
// vectors, maths and randomness that this project calls, doing real maths and drawing nothing.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y; } }

		public Vector2 normalized
		{
			get
			{
				float length = (float)System.Math.Sqrt(sqrMagnitude);
				return length > 1E-05f ? new Vector2(x / length, y / length) : zero;
			}
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y);
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)System.Math.Sqrt((a - b).sqrMagnitude);
		}

		/// <summary>
		/// The unsigned angle between two directions in degrees, 0 to 180.
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			double lengths = System.Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (lengths < 1E-15)
			{
				return 0;
			}
			double cos = System.Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1);
			return (float)(System.Math.Acos(cos) * 180 / System.Math.PI);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 normalized
		{
			get
			{
				float length = (float)System.Math.Sqrt(x * x + y * y + z * z);
				return length > 1E-05f ? new Vector3(x / length, y / length, z / length) : new Vector3(0, 0);
			}
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		/// <summary>
		/// The shortest signed difference from current to target in degrees, within -180..180.
		/// </summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = (target - current) % 360;
			if (delta > 180)
			{
				delta -= 360;
			}
			else if (delta < -180)
			{
				delta += 360;
			}
			return delta;
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static float Sign(float f)
		{
			return f >= 0 ? 1 : -1;
		}

		public static float Atan2(float y, float x)
		{
			return (float)System.Math.Atan2(y, x);
		}

		public static float Floor(float f)
		{
			return (float)System.Math.Floor(f);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1));
		}

		/// <summary>
		/// An int from min, included, to max, excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}
}
