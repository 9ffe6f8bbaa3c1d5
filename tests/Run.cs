using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The start program in an application domain of its own, so each run has the fresh statics of a new
/// process; a run on the same data folder goes on from the last, as the README's command does.
/// </summary>
public class Run
{
	public readonly string Data;
	public string Output { get; private set; }
	Session session;

	public Run(string data = null)
	{
		Data = data ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	Session Domain
	{
		get
		{
			if (session == null)
			{
				var domain = AppDomain.CreateDomain("game", null, AppDomain.CurrentDomain.SetupInformation);
				session = (Session)domain.CreateInstanceAndUnwrap(typeof(Session).Assembly.FullName, typeof(Session).FullName);
				session.Open(Data);
			}
			return session;
		}
	}

	/// <summary>A setting the player already has before this launch, such as a tutorial played before.</summary>
	public Run Pref(string key, int value)
	{
		Domain.Pref(key, value);
		return this;
	}

	/// <summary>Boots (once per run) and plays the script's lines.</summary>
	public Run Play(params string[] script)
	{
		Domain.Play(script);
		Output = session.Output;
		return this;
	}

	/// <summary>Ends this run as the player quits, and boots a new one on the same data.</summary>
	public Run Relaunch()
	{
		session.Quit();
		return new Run(Data);
	}

	/// <summary>The test's own call: the store completes a purchase, as only a paid store would.</summary>
	public Run Buy(string id)
	{
		Domain.Buy(id);
		return this;
	}

	/// <summary>Evaluates a capture-free expression inside the game's domain, where its statics live.</summary>
	public T Get<T>(Func<T> read) { return (T)session.Eval(read); }

	public string Prefs { get { session.Save(); var f = Path.Combine(Data, "PlayerPrefs.txt"); return File.Exists(f) ? File.ReadAllText(f) : ""; } }

	/// <summary>The output after the last line that is exactly this command.</summary>
	public string After(string command)
	{
		int i = Output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
		return i < 0 ? "" : Output.Substring(i);
	}
}

public class Session : MarshalByRefObject
{
	readonly StringWriter output = new StringWriter();
	public string Output { get { return output.ToString(); } }

	bool booted;

	public void Open(string data)
	{
		Console.SetOut(output);
		Directory.CreateDirectory(data);
		UnityEngine.Application.persistentDataPath = data;
	}
	public void Pref(string key, int value) { UnityEngine.PlayerPrefs.SetInt(key, value); UnityEngine.PlayerPrefs.Save(); }
	public void Play(string[] lines)
	{
		if (!booted) Program.Boot(UnityEngine.Application.persistentDataPath);
		booted = true;
		foreach (var line in lines) Program.Execute(line);
	}
	public void Buy(string id) { Unibiller.CompletePurchaseForTest(id); }
	public void Save() { UnityEngine.PlayerPrefs.Save(); }
	public void Quit() { UnityEngine.Engine.Quit(); }

	public object Eval(Delegate read) { return read.DynamicInvoke(); }
}
