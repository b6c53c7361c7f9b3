// Stand-in for the Unity engine (UnityEngine): plain replacement so the game's scripts run without Unity.
// Input, Time, Screen, Cursor, Random, Debug, Application: state set by the host, time stepped by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public enum CursorLockMode { None = 0, Confined = 2 }

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
	}

	public static class Input
	{
		internal static bool[] held = new bool[3], prev = new bool[3], want = new bool[3];
		internal static HashSet<string> keys = new HashSet<string>(), nextKeys = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>(), nextAxes = new Dictionary<string, float>();
		internal static Vector3 mouse;

		internal static void NextFrame()
		{
			for (int i = 0; i < held.Length; i++) { prev[i] = held[i]; held[i] = want[i]; }
			keys = nextKeys; nextKeys = new HashSet<string>();
			axes = nextAxes; nextAxes = new Dictionary<string, float>();
		}
		internal static void Reset()
		{
			held = new bool[3]; prev = new bool[3]; want = new bool[3];
			keys = new HashSet<string>(); nextKeys = new HashSet<string>();
			axes = new Dictionary<string, float>(); nextAxes = new Dictionary<string, float>();
			mouse = Vector3.zero;
		}

		public static Vector3 mousePosition
		{
			get
			{
				if (Cursor.lockState != CursorLockMode.Confined) return mouse;
				return new Vector3(Mathf.Clamp(mouse.x, 0, Screen.width - 1), Mathf.Clamp(mouse.y, 0, Screen.height - 1), mouse.z);
			}
		}
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !prev[button]; }
		public static bool GetMouseButtonUp(int button) { return !held[button] && prev[button]; }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		/// <summary>
		/// The key set holds only names pressed for the current frame, so GetKey is true just in
		/// the frame of PressKey, while Unity's GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random(0);
		public static float Range(float min, float max) { return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }
		static void Write(object message)
		{
			// Messages appear only when the UNITY_DEBUG_LOG environment variable is set, while
			// Unity always logs them.
			if (Environment.GetEnvironmentVariable("UNITY_DEBUG_LOG") != null) Console.Error.WriteLine(message);
		}
	}

	public enum RuntimePlatform { WindowsPlayer = 2, Android = 11 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Always reports WindowsPlayer, whatever machine runs the code.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { Engine.Quit(); }
	}
}
