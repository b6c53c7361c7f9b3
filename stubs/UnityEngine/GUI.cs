// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// Immediate-mode GUI: labels and textures drawn in OnGUI are recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { Repaint = 7 }

	public class Event
	{
		public EventType type;
		public static Event current { get; internal set; } = new Event { type = EventType.Repaint };
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		public static int depth { get; set; }
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		/// <summary>
		/// The style argument is ignored and nothing is drawn; Unity renders the text with the
		/// style, while this stub only records the rectangle and text in Host.Labels.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Host.Labels.Add(new KeyValuePair<Rect, string>(position, text)); }
		public static void DrawTexture(Rect position, Texture image) { Host.Draws.Add(new KeyValuePair<Rect, Texture>(position, image)); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			double r = angle * System.Math.PI / 180.0;
			float c = (float)System.Math.Cos(r), s = (float)System.Math.Sin(r), px = pivotPoint.x, py = pivotPoint.y;
			// translate(pivot) * rotateZ(angle) * translate(-pivot)
			Matrix4x4 m = Matrix4x4.From(new float[] { c, -s, 0, px - c * px + s * py, s, c, 0, py - s * px - c * py, 0, 0, 1, 0, 0, 0, 0, 1 });
			GUI.matrix = Matrix4x4.Mul(m, GUI.matrix);
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// The source rectangle, borders and colour are ignored, and only the screen rectangle and
		/// texture are recorded.
		/// </summary>
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
			Host.Draws.Add(new KeyValuePair<Rect, Texture>(screenRect, texture));
		}
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
			Host.Draws.Add(new KeyValuePair<Rect, Texture>(screenRect, texture));
		}
	}
}
