using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example program (the start, built beside the tests) in a folder of its own, feeding
/// it commands on standard input as a player would type them. Runs in one Save share the
/// PlayerPrefs file, as two runs of the game on one machine do.
/// </summary>
public class Save
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	public Save()
	{
		Directory.CreateDirectory(Dir);
	}

	/// <summary>
	/// The whole output of one run. A script exception written to standard error fails the test.
	/// </summary>
	public string Run(params string[] commands)
	{
		var info = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "example.exe" : "example"))
		{
			WorkingDirectory = Dir,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		info.Environment["UNITY_PREFS_FILE"] = Path.Combine(Dir, "playerprefs.txt");
		using (var p = Process.Start(info))
		{
			var error = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.DoesNotContain("Exception", error.Result);
			return output;
		}
	}
}

public static class Example
{
	/// <summary>
	/// One run with a fresh save.
	/// </summary>
	public static string Run(params string[] commands)
	{
		return new Save().Run(commands);
	}

	/// <summary>
	/// The last `screen` block of an output.
	/// </summary>
	public static string Last(string output)
	{
		int i = output.LastIndexOf("scene: ", StringComparison.Ordinal);
		return i < 0 ? "" : output.Substring(i);
	}
}
