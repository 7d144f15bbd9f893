// Stand-in for the Unity engine: the vector, rotation, colour and maths types that the scripts use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public static Vector3 up = new Vector3(0, 1, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>
		/// Eases each axis on its own with Mathf.SmoothDamp.
		/// </summary>
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			return new Vector3(Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
				Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
				Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			float half = angle * System.MathF.PI / 360;
			float s = System.MathF.Sin(half) / System.MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, System.MathF.Cos(half));
		}

		/// <summary>
		/// Degrees about z, then x, then y.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// A critically damped spring toward target over this frame's Time.deltaTime, reaching it in
		/// about smoothTime seconds.
		/// </summary>
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2 / System.Math.Max(0.0001f, smoothTime);
			float t = omega * Time.deltaTime;
			float decay = 1 / (1 + t + 0.48f * t * t + 0.235f * t * t * t);
			float offset = current - target;
			float pull = (currentVelocity + omega * offset) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * pull) * decay;
			// Unlike Unity's Mathf.SmoothDamp, this stub has no maxSpeed limit and no step that
			// stops the value from overshooting the target.
			return target + (offset + pull) * decay;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1);
		public static Color grey = new Color(0.5f, 0.5f, 0.5f, 1);

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
