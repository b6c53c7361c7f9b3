using System;
using UnityEngine;

/// <summary>
/// The start: builds "Title" and reads commands from standard input, one a line, until end of
/// input, quit, or the game quits (PlayerPrefs file: env UNITY_PREFS_FILE, else playerprefs.txt).
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			if (!Commands.Run(line, Console.Out))
			{
				break;
			}
		}
		// Closing the program is the player quitting: OnApplicationQuit runs and the prefs are saved.
		Application.Quit();
	}
}
