using UnityEngine;

/// <summary>
/// Left and right button events latched in Update for the FixedUpdate steps. A down or up stays
/// set until Last_FixedUpdate runs after a fixed step has read it (or after a whole fixed step
/// nobody read it), so a frame without a fixed step loses nothing and a step reads it once.
/// </summary>
public static class FixedUpdateMouse
{
	const int ButtonMax = 2;

	static bool[] down = new bool[ButtonMax];
	static bool[] held = new bool[ButtonMax];
	static bool[] up = new bool[ButtonMax];
	static bool[] downRead = new bool[ButtonMax];
	static bool[] upRead = new bool[ButtonMax];
	static bool[] downOld = new bool[ButtonMax];
	static bool[] upOld = new bool[ButtonMax];

	static bool stop = false;

	public static void Update()
	{
		for (int i = 0; i < ButtonMax; i++)
		{
			held[i] = Input.GetMouseButton(i);

			// While stopped no event is kept, so Play does not hand on a press made before it.
			if (stop)
			{
				continue;
			}
			if (Input.GetMouseButtonDown(i))
			{
				down[i] = true;
				downRead[i] = false;
				downOld[i] = false;
			}
			if (Input.GetMouseButtonUp(i))
			{
				up[i] = true;
				upRead[i] = false;
				upOld[i] = false;
			}
		}
	}

	public static void Last_FixedUpdate()
	{
		for (int i = 0; i < ButtonMax; i++)
		{
			if (downRead[i] || downOld[i])
			{
				down[i] = false;
			}
			downOld[i] = down[i];

			if (upRead[i] || upOld[i])
			{
				up[i] = false;
			}
			upOld[i] = up[i];
		}
	}

	public static bool ButtonDown(int button)
	{
		if (stop)
		{
			return false;
		}
		downRead[button] = down[button];
		return down[button];
	}

	public static bool Button(int button)
	{
		if (stop)
		{
			return false;
		}
		return held[button];
	}

	public static bool ButtonUp(int button)
	{
		if (stop)
		{
			return false;
		}
		upRead[button] = up[button];
		return up[button];
	}

	public static void Stop()
	{
		stop = true;
		for (int i = 0; i < ButtonMax; i++)
		{
			down[i] = false;
			up[i] = false;
		}
	}

	public static void Play()
	{
		stop = false;
	}
}
