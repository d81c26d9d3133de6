using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>Runs the host as a player does, typing lines, with the saved game in its own file.</summary>
static class Play
{
	/// <summary>A saved game holding these "key value" entries.</summary>
	public static string Save (params string[] entries)
	{
		string file = Path.GetTempFileName ();
		File.WriteAllLines (file, Array.ConvertAll (entries, e => e.Replace (' ', '\t')));
		return file;
	}

	public static string Run (string save, params string[] lines) { return RunScene (save, "", lines); }

	public static string RunScene (string save, string scene, params string[] lines)
	{
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "example.dll " + scene) {
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment ["PLAYERPREFS"] = save;
		using (Process host = Process.Start (start)) {
			host.StandardInput.Write (string.Join ("\n", lines) + "\n");
			host.StandardInput.Close ();
			string output = host.StandardOutput.ReadToEnd ();
			host.WaitForExit ();
			return output;
		}
	}

	/// <summary>What the command printed the nth time it was typed (by default the last).</summary>
	public static string Output (string output, string command, int nth = -1)
	{
		string[] steps = ("\n" + output).Split ("\n> " + command + "\n");
		string step = steps [nth < 0 ? steps.Length - 1 : nth + 1];
		int end = step.IndexOf ("\n> ", StringComparison.Ordinal);
		return steps.Length < 2 ? "" : end < 0 ? step : step.Substring (0, end);
	}

	/// <summary>name may be led by the widget's kind: "slider AlertBar".</summary>
	static Match Line (string output, string name)
	{
		string[] kind = name.Contains (' ') ? name.Split (' ') : new[] { "\\w+", name };
		return Regex.Match (output, "^" + kind [0] + " (?:.*/)?" + Regex.Escape (kind [1]) + " (\\([^)]*\\)) \"?(.*?)\"?$", RegexOptions.Multiline);
	}

	/// <summary>The text, colour or value shown for the widget; null when not shown.</summary>
	public static string Shown (string output, string name)
	{
		Match m = Line (output, name);
		return m.Success ? m.Groups [2].Value : null;
	}

	public static string Position (string output, string name) { return Line (output, name).Groups [1].Value; }

	public static int Count (string text, string part) { return Regex.Matches (text, Regex.Escape (part)).Count; }
}
