using System.Collections.Generic;
using System.Linq;

/// <summary>Ways into an event scene, and input a person repeats.</summary>
static class Events
{
	/// <summary>Into the scene as player 1 from the boot, the event's tutorial played before, after the purchases bought in the menu.</summary>
	public static Run Enter(string scene, string tutorialKey, params string[] purchases)
	{
		var run = new Run();
		if (tutorialKey != null) run.Pref(tutorialKey, 1);
		run.Play("wait 1");
		foreach (var p in purchases) run.Buy(p);
		return run.Play("load \"" + scene + "\"", "wait 0.3");
	}

	/// <summary>From a fresh menu through Play and the unlocked player 0 to the event's mode screen.</summary>
	public static string[] ModeScreen(string eventButton)
	{
		return new[] { "load \"Main Menu\"", "wait 1", "tap \"Play Button\"", "wait 1.5", "tap \"Player 0\"", "wait 1", "tap " + eventButton, "wait 1" };
	}

	public static string[] Repeat(int times, params string[] lines)
	{
		return Enumerable.Range(0, times).SelectMany(i => lines).ToArray();
	}

	public static string[] Then(this string[] a, params string[] b) { return a.Concat(b).ToArray(); }
}
