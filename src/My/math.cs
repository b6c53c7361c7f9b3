using UnityEngine;

namespace My
{
	/// <summary>
	/// Small math helpers.
	/// </summary>
	public static class math
	{
		/// <summary>
		/// Rotates the point (x, y) by angle degrees counterclockwise; -angle undoes it.
		/// </summary>
		public static void Coordinate_Rotation_angle(float angle, ref float x, ref float y)
		{
			float rad = angle * Mathf.PI / 180f;
			float cos = Mathf.Cos(rad);
			float sin = Mathf.Sin(rad);
			float _x = x * cos - y * sin;
			float _y = x * sin + y * cos;
			x = _x;
			y = _y;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return Vector3.Distance(a, b);
		}

		/// <summary>
		/// Degrees: brought into -360..360, then clamped between min and max.
		/// </summary>
		public static float ClampAngle(float angle, float min, float max)
		{
			if (angle < -360f)
			{
				angle += 360f;
			}
			if (angle > 360f)
			{
				angle -= 360f;
			}
			return Mathf.Clamp(angle, min, max);
		}

		/// <summary>
		/// Radians: keeps a phase in 0..2PI by whole turns, so its sine does not jump.
		/// </summary>
		public static float ClampAngle360(float angle)
		{
			while (angle >= Mathf.PI * 2)
			{
				angle -= Mathf.PI * 2;
			}
			while (angle < 0f)
			{
				angle += Mathf.PI * 2;
			}
			return angle;
		}

		/// <summary>
		/// Radians: keeps a phase in -PI..PI by whole turns, so its sine does not jump.
		/// </summary>
		public static float ClampAnglePI(float angle)
		{
			while (angle > Mathf.PI)
			{
				angle -= Mathf.PI * 2;
			}
			while (angle < -Mathf.PI)
			{
				angle += Mathf.PI * 2;
			}
			return angle;
		}

		/// <summary>
		/// The colliding body is above the platform's centre.
		/// </summary>
		public static bool Collision_Above(Transform platform, Collision collision)
		{
			return collision.transform.position.y > platform.position.y;
		}

		/// <summary>
		/// The mouse position with y flipped into GUI space (origin top left).
		/// </summary>
		public static Vector2 SetMouseYchange()
		{
			return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}
}
