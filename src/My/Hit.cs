using UnityEngine;

namespace My
{
	/// <summary>
	/// Point-in-area tests.
	/// </summary>
	public static class Hit
	{
		/// <summary>
		/// The point lies in the rect, edges included; a negative width or height (a flipped part)
		/// spans back from x or y.
		/// </summary>
		public static bool Square(Vector2 point, Rect rect)
		{
			float left = System.Math.Min(rect.x, rect.x + rect.width);
			float right = System.Math.Max(rect.x, rect.x + rect.width);
			float top = System.Math.Min(rect.y, rect.y + rect.height);
			float bottom = System.Math.Max(rect.y, rect.y + rect.height);
			return point.x >= left && point.x <= right && point.y >= top && point.y <= bottom;
		}
	}
}
