using UnityEngine;

/// <summary>
/// Fits the 1280x720 design screen into the window: Fix is the play area in pixels, Black one
/// letterbox bar on each side, Scale window pixels per design pixel.
/// </summary>
public static class AspectFix
{
	const float DesignWidth = 1280f;
	const float DesignHeight = 720f;

	public static float Scale = 1f;

	public static class Fix
	{
		public static float Width = DesignWidth;
		public static float Height = DesignHeight;
	}

	public static class Black
	{
		public static float Width = 0f;
		public static float Height = 0f;
	}

	static bool InsideFlage = true;

	public static void ScreenFix()
	{
		Scale = System.Math.Min(Screen.width / DesignWidth, Screen.height / DesignHeight);
		Fix.Width = DesignWidth * Scale;
		Fix.Height = DesignHeight * Scale;
		Black.Width = (Screen.width - Fix.Width) / 2;
		Black.Height = (Screen.height - Fix.Height) / 2;
	}

	/// <summary>
	/// The play area in pixels; the bars are the same on both sides, so it reads the same from
	/// the top or the bottom.
	/// </summary>
	public static Rect Now_Screen_Rect()
	{
		return new Rect(Black.Width, Black.Height, Fix.Width, Fix.Height);
	}

	public static void InsideChackFlage_Init()
	{
		InsideFlage = true;
	}

	/// <summary>
	/// Clears the flag once the pointer is outside the play area; only Init sets it again.
	/// </summary>
	public static void InsideChack()
	{
		Vector3 mouse = Input.mousePosition;
		if (mouse.x < Black.Width || mouse.x > Black.Width + Fix.Width
			|| mouse.y < Black.Height || mouse.y > Black.Height + Fix.Height)
		{
			InsideFlage = false;
		}
	}

	public static bool GetInsideChackFlage
	{
		get { return InsideFlage; }
	}

	/// <summary>
	/// Clamps a point in mouse pixels (origin bottom left) into the play area.
	/// </summary>
	public static void OutRangeControl(ref float x, ref float y)
	{
		x = Mathf.Clamp(x, Black.Width, Black.Width + Fix.Width);
		y = Mathf.Clamp(y, Black.Height, Black.Height + Fix.Height);
	}
}
