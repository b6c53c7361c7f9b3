namespace Fenlerio
{
	/// <summary>
	/// Save data store; hands every call on to UnityEngine.PlayerPrefs.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key)
		{
			return UnityEngine.PlayerPrefs.GetInt(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
		}

		public static float GetFloat(string key)
		{
			return UnityEngine.PlayerPrefs.GetFloat(key);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			UnityEngine.PlayerPrefs.SetInt(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			UnityEngine.PlayerPrefs.SetFloat(key, value);
		}

		public static void DeleteKey(string key)
		{
			UnityEngine.PlayerPrefs.DeleteKey(key);
		}

		public static void Save()
		{
			UnityEngine.PlayerPrefs.Save();
		}
	}
}
