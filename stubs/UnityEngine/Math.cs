// Stand-in for Unity's math types (Vector3, Quaternion, Color, Mathf, Random): Unity's left-handed,
// y-up conventions, only the members the project uses.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float i_X, float i_Y, float i_Z) { x = i_X; y = i_Y; z = i_Z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		/// <summary>
		/// Any axis other than 0 or 1 maps to z here, while Unity's indexer throws on an index
		/// outside 0 to 2.
		/// </summary>
		internal float this[int i_Axis]
		{
			get { return i_Axis == 0 ? x : i_Axis == 1 ? y : z; }
			set { if (i_Axis == 0) x = value; else if (i_Axis == 1) y = value; else z = value; }
		}

		public float magnitude { get { return MathF.Sqrt(Dot(this, this)); } }

		public Vector3 normalized { get { float length = magnitude; return length > 1e-5f ? this / length : zero; } }

		public void Set(float i_X, float i_Y, float i_Z) { x = i_X; y = i_Y; z = i_Z; }

		public static Vector3 operator +(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z); }
		public static Vector3 operator -(Vector3 i_A, Vector3 i_B) { return new Vector3(i_A.x - i_B.x, i_A.y - i_B.y, i_A.z - i_B.z); }
		public static Vector3 operator -(Vector3 i_A) { return new Vector3(-i_A.x, -i_A.y, -i_A.z); }
		public static Vector3 operator *(Vector3 i_A, float i_D) { return new Vector3(i_A.x * i_D, i_A.y * i_D, i_A.z * i_D); }
		public static Vector3 operator *(float i_D, Vector3 i_A) { return i_A * i_D; }
		public static Vector3 operator /(Vector3 i_A, float i_D) { return new Vector3(i_A.x / i_D, i_A.y / i_D, i_A.z / i_D); }

		/// <summary>
		/// Equal within a small tolerance, as Unity compares vectors.
		/// </summary>
		public static bool operator ==(Vector3 i_A, Vector3 i_B) { Vector3 difference = i_A - i_B; return Dot(difference, difference) < 1e-10f; }
		public static bool operator !=(Vector3 i_A, Vector3 i_B) { return !(i_A == i_B); }
		public override bool Equals(object i_Other) { return i_Other is Vector3 other && this == other; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public static float Dot(Vector3 i_A, Vector3 i_B) { return i_A.x * i_B.x + i_A.y * i_B.y + i_A.z * i_B.z; }

		public static Vector3 Cross(Vector3 i_A, Vector3 i_B)
		{
			return new Vector3(i_A.y * i_B.z - i_A.z * i_B.y, i_A.z * i_B.x - i_A.x * i_B.z, i_A.x * i_B.y - i_A.y * i_B.x);
		}

		public static float Distance(Vector3 i_A, Vector3 i_B) { return (i_A - i_B).magnitude; }

		/// <summary>
		/// The unsigned angle in degrees; 0 when either vector is zero.
		/// </summary>
		public static float Angle(Vector3 i_From, Vector3 i_To)
		{
			float lengths = i_From.magnitude * i_To.magnitude;
			if (lengths < 1e-15f)
				return 0;
			return MathF.Acos(Math.Clamp(Dot(i_From, i_To) / lengths, -1f, 1f)) * 180f / MathF.PI;
		}

		public static float SignedAngle(Vector3 i_From, Vector3 i_To, Vector3 i_Axis)
		{
			return Dot(i_Axis, Cross(i_From, i_To)) < 0 ? -Angle(i_From, i_To) : Angle(i_From, i_To);
		}

		public static Vector3 Reflect(Vector3 i_Direction, Vector3 i_Normal)
		{
			return i_Direction - 2 * Dot(i_Normal, i_Direction) * i_Normal;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// Euler rotations only: z, then x, then y degrees, as Unity applies them.
	/// </summary>
	public struct Quaternion
	{
		Vector3 m_Euler;

		public static Quaternion Euler(float i_X, float i_Y, float i_Z) { return new Quaternion { m_Euler = new Vector3(i_X, i_Y, i_Z) }; }

		public static Vector3 operator *(Quaternion i_Rotation, Vector3 i_Point)
		{
			Vector3 radians = i_Rotation.m_Euler * (MathF.PI / 180f);
			float cos = MathF.Cos(radians.z), sin = MathF.Sin(radians.z);
			Vector3 p = new Vector3(i_Point.x * cos - i_Point.y * sin, i_Point.x * sin + i_Point.y * cos, i_Point.z);
			cos = MathF.Cos(radians.x); sin = MathF.Sin(radians.x);
			p = new Vector3(p.x, p.y * cos - p.z * sin, p.y * sin + p.z * cos);
			cos = MathF.Cos(radians.y); sin = MathF.Sin(radians.y);
			return new Vector3(p.x * cos + p.z * sin, p.y, -p.x * sin + p.z * cos);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float i_R, float i_G, float i_B, float i_A = 1) { r = i_R; g = i_G; b = i_B; a = i_A; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }

		public static Color operator *(Color i_Color, float i_D) { return new Color(i_Color.r * i_D, i_Color.g * i_D, i_Color.b * i_D, i_Color.a * i_D); }

		public static Color Lerp(Color i_A, Color i_B, float i_T)
		{
			i_T = Mathf.Clamp01(i_T);
			return new Color(i_A.r + (i_B.r - i_A.r) * i_T, i_A.g + (i_B.g - i_A.g) * i_T, i_A.b + (i_B.b - i_A.b) * i_T, i_A.a + (i_B.a - i_A.a) * i_T);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Abs(float i_Value) { return Math.Abs(i_Value); }

		public static float Clamp01(float i_Value) { return Math.Clamp(i_Value, 0f, 1f); }

		public static float Lerp(float i_A, float i_B, float i_T) { return i_A + (i_B - i_A) * Clamp01(i_T); }

		public static float InverseLerp(float i_A, float i_B, float i_Value) { return i_A == i_B ? 0 : Clamp01((i_Value - i_A) / (i_B - i_A)); }

		public static float Pow(float i_Value, float i_Power) { return MathF.Pow(i_Value, i_Power); }

		public static int FloorToInt(float i_Value) { return (int)MathF.Floor(i_Value); }
	}

	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		/// <summary>
		/// An int from min up to, not including, max.
		/// </summary>
		public static int Range(int i_Min, int i_Max) { return i_Max > i_Min ? s_Random.Next(i_Min, i_Max) : i_Min; }

		/// <summary>
		/// Draws from [0, 1) scaled to the range, while Unity's float Range counts max as
		/// inclusive.
		/// </summary>
		public static float Range(float i_Min, float i_Max) { return i_Min + (float)s_Random.NextDouble() * (i_Max - i_Min); }
	}
}
