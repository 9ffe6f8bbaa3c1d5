using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start program on a script, as a person would from the README, and keeps what it printed.</summary>
public class Run
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public string Output { get; private set; }

	public Run Play(params string[] script)
	{
		var file = Path.GetTempFileName();
		File.WriteAllLines(file, script);
		var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe");
		var info = new ProcessStartInfo("mono", "\"" + exe + "\" --data \"" + Data + "\" \"" + file + "\"")
		{
			UseShellExecute = false,
			RedirectStandardOutput = true,
		};
		using (var p = Process.Start(info))
		{
			Output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
		}
		File.Delete(file);
		return this;
	}

	public string Prefs { get { var f = Path.Combine(Data, "PlayerPrefs.txt"); return File.Exists(f) ? File.ReadAllText(f) : ""; } }

	/// <summary>The output after the last line that is exactly this command.</summary>
	public string After(string command)
	{
		int i = Output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
		return i < 0 ? "" : Output.Substring(i);
	}
}
