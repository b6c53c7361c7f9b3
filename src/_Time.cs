using UnityEngine;

/// <summary>
/// Frame delta from the real clock, so it keeps running while Time.timeScale is 0.
/// </summary>
public static class _Time
{
	static float Last = 0f;
	static float Delta = 0f;

	public static void StartDeltaTime()
	{
		Last = Time.realtimeSinceStartup;
		Delta = 0f;
	}

	public static void UpdateDeltaTime()
	{
		Delta = Time.realtimeSinceStartup - Last;
		Last = Time.realtimeSinceStartup;
	}

	public static float deltaTime
	{
		get { return Delta; }
	}
}
