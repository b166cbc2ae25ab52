// Stand-in for Unity's engine, written from what src/ calls; not Unity. Vectors, rotations and numbers.
using System;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => default;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		// Turns the forward axis (0, 0, 1) to the direction: a turn about y, then a tilt about x, with nothing about z.
		public static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = MathF.Atan2(forward.x, forward.z) / 2;
			float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => MathF.Abs(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Sin(float f) => MathF.Sin(f);
	}

	public static class Random
	{
		// Both ends included.
		public static float Range(float min, float max) => min + (max - min) * (System.Random.Shared.Next(int.MaxValue) / (float)(int.MaxValue - 1));
	}
}
