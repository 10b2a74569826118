// Stand-in for the Unity engine's value types and math helpers (Vector3, Quaternion, Bounds,
// Color, Color32, Rect, Ray, RaycastHit, Mathf, Random). Not Unity: see README.md, stubs/UnityEngine.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0f) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		// Equal when closer than Unity's tolerance, as the scripts compare positions with ==.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	/// <summary>Rotation is not modelled: every object is unrotated.</summary>
	public struct Quaternion
	{
		/// <summary>
		/// This is a zeroed struct with no components; Unity's identity is the rotation (0, 0, 0,
		/// 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 extents => size * 0.5f;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static bool operator ==(Color x, Color y)
		{
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
		public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color32(Color c) =>
			new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

		static byte ToByte(float v) => (byte)System.Math.Round(Mathf.Clamp01(v) * 255f);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform => collider == null ? null : collider.transform;
		public BoxCollider collider { get; internal set; }
	}

	public static class Mathf
	{
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Clamp01(float v) => v < 0f ? 0f : (v > 1f ? 1f : v);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static int Min(int a, int b) => System.Math.Min(a, b);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>An int in [min, max); min itself when max is not above it.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			double t = generator.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);
			return (float)(min + (max - min) * System.Math.Min(t, 1.0));
		}
	}
}
