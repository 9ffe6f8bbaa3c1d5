/*
 * Runs the Spring Board vault through scripted run-ups, jumps, swipes and Land holds. It checks
 * scoring, the saved best score, fouls, crashes, the tutorial, pause, retry videos, escape and
 * purchases. Vault prepares each run, RunUp and Attempt build the command lines, and tests read
 * the score screen with After and game statics with Get inside the run's domain. Relaunch is used
 * where a value must survive into a fresh launch on the same data folder.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class VaultTests
{
	/// <summary>Straight into "Spring Board" as player 1, the tutorial played before.</summary>
	static Run Vault(string purchase = null)
	{
		// Pref comes before the first Play, so the setting is stored before the game boots. The
		// one-second wait lets the boot finish before any purchase or scene load.
		var run = new Run().Pref("Vault Tutorial Played", 1).Play("wait 1");
		// Buy completes the purchase directly, and it does so before the scene is loaded.
		if (purchase != null) run.Buy(purchase);
		return run.Play("load \"Spring Board\"", "wait 0.2");
	}

	static IEnumerable<string> RunUp(int taps)
	{
		// Each tap is followed by 0.2 s, so six taps take 1.2 s and seven take 1.4 s.
		for (int i = 0; i < taps; i++) { yield return "tap \"Run Button\""; yield return "wait 0.2"; }
	}

	/// <summary>Run, jump inside the window, a swipe per given direction in the air, then land or not.</summary>
	static string[] Attempt(string jump = "Hand Jump Button", int taps = 6, bool land = true, params string[] swipes)
	{
		// The jump tap comes right after the run-up, and 1.5 s puts the player in the air before
		// the first swipe.
		var lines = RunUp(taps).Concat(new[] { "tap \"" + jump + "\"", "wait 1.5" }).ToList();
		foreach (var s in swipes) { lines.Add("swipe \"Swipe Detector\" " + s); lines.Add("wait 0.7"); }
		// The Land wait shrinks by 0.8 s per swipe: one swipe gives 2.4 − 0.8, about 1.6 s, and
		// two give about 0.8 s.
		if (land) lines.AddRange(new[] { "down \"Landing Button\"", "wait " + (2.4 - 0.8 * swipes.Length), "up \"Landing Button\"" });
		// Five seconds let the vault finish, so show prints the score screen.
		lines.AddRange(new[] { "wait 5", "show" });
		return lines.ToArray();
	}

	const string Up = "480 160 480 480", Right = "300 300 700 300", Down = "480 480 480 160";

	[Fact]
	public void TwoAttemptsScoreAverageAndEndOnThePodium()
	{
		// A hand jump with one Up swipe scores difficulty 1 and a total of 4.1, which is 1 + 3.1 −
		// 0.
		var run = Vault().Play(Attempt("Hand Jump Button", 6, true, Up));
		var first = run.After("show");
		Assert.Contains("Difficulty 1: 1\n", first);
		Assert.Contains("Execution 1: 3.1", first);
		Assert.Contains("Penalty 1: 0", first);
		Assert.Contains("Total 1: 4.1", first);
		Assert.DoesNotContain("Total 2", first);
		// A normal jump with two swipes scores difficulty 2 and a total of 5.1. The average is
		// (4.1 + 5.1) / 2 = 4.6.
		run.Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Concat(Attempt("Normal Jump Button", 6, true, Up, Right)).ToArray());
		var second = run.After("show");
		Assert.Contains("Attempt: Second Attempt", second);
		Assert.Contains("Difficulty 2: 2\n", second);
		Assert.Contains("Total 2: 5.1", second);
		Assert.Contains("Average: 4.6", second);
		Assert.Contains("button Retry 1", second);
		Assert.DoesNotContain("button Retry 2", second);
		run.Play("tap \"Score Continue\"", "wait 3", "show", "tap \"Podium Main Menu\"", "wait 1.5", "tap \"Purchase Buy\"", "tap \"Purchase Continue\"", "wait 1");
		// Purchase Buy only asks the store, since nothing here completes the purchase. Purchase
		// Continue then leaves for the main menu.
		Assert.Contains("[store] purchase asked", run.After("tap \"Purchase Buy\""));
		Assert.Contains("Name: McKayla", run.After("show"));
		Assert.Contains("Score: 4.6", run.After("show"));
		Assert.Contains("[scene] Main Menu", run.After("tap \"Purchase Continue\""));
	}

	[Fact]
	public void TheBestScoreIsSavedForTheNextLaunch()
	{
		// Two attempts score 4.1 each. After the podium, Restart and Continue lead back to a first
		// attempt.
		var run = Vault().Play(Attempt(swipes: Up)).Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Concat(Attempt(swipes: Up)).ToArray());
		run.Play("tap \"Score Continue\"", "wait 3", "tap \"Podium Restart\"", "wait 1.5", "tap \"Purchase Continue\"", "wait 1", "show");
		Assert.Contains("Attempt: First Attempt", run.After("show"));
		// The relaunched domain starts with fresh statics on the same data, so 4.1 can only come
		// from what was saved. Index 1 is player 1.
		Assert.Equal(4.1f, run.Relaunch().Play("wait 1").Get(() => GameVaultStats.playersBestScore[1]));
	}

	[Fact]
	public void AJumpOutsideTheWindowIsIgnoredAndRunningPastItIsAFoul()
	{
		// Four taps take 0.8 s, which is too soon: the jump is ignored and the Run Button still
		// shows.
		var run = Vault().Play(RunUp(4).Concat(new[] { "tap \"Hand Jump Button\"", "wait 0.1", "show" }).ToArray());
		Assert.Contains("button Run Button", run.After("show"));
		// Running on for 4 s past the window is a foul, and the attempt scores 0.
		run.Play("wait 4", "show");
		Assert.Contains("Execution 1: 0", run.After("show"));
		Assert.Contains("Total 1: 0", run.After("show"));
	}

	[Fact]
	public void TouchingTheFloorWithoutLandOrMidStuntIsACrash()
	{
		// Without Land, the landing costs 0.1, so 4.1 drops to 4.
		var run = Vault().Play(Attempt(land: false, swipes: Up));
		Assert.Contains("Penalty 1: 0.1", run.After("show"));
		Assert.Contains("Total 1: 4\n", run.After("show"));
		// Land is held, but a swipe 2 s later starts a stunt as the player reaches the floor, and
		// this also costs 0.1.
		run = Vault().Play(RunUp(6).Concat(new[] { "tap \"Hand Jump Button\"", "wait 1.5", "down \"Landing Button\"", "wait 2", "swipe \"Swipe Detector\" " + Up, "wait 5", "show" }).ToArray());
		Assert.Contains("Penalty 1: 0.1", run.After("show"));
	}

	[Fact]
	public void ALaterTakeOffEarnsMoreExecution()
	{
		// One more tap delays take-off by 0.2 s and raises execution from 3.1 to 3.8.
		var early = Vault().Play(Attempt(taps: 6, swipes: Up)).After("show");
		var late = Vault().Play(Attempt(taps: 7, swipes: Up)).After("show");
		Assert.Contains("Execution 1: 3.1", early);
		Assert.Contains("Execution 1: 3.8", late);
	}

	[Fact]
	public void TheTutorialLeadsThroughRunJumpSwipeAndLandAndIsSaved()
	{
		// A fresh Run has no tutorial setting, so each prompt is checked as the run, jump, swipe
		// and landing steps advance.
		var run = new Run().Play(new[] { "wait 1", "load \"Spring Board\"", "wait 0.2", "show" }.Concat(RunUp(8)).Concat(new[] {
			"show", "tap \"Hand Jump Button\"", "wait 3", "show", "swipe \"Swipe Detector\" " + Up, "wait 2", "show",
			"down \"Landing Button\"", "wait 1", "up \"Landing Button\"", "wait 2.5", "show" }).ToArray());
		Assert.Contains("Keep tapping the run", run.Output);
		Assert.Contains("Tap one of the jump", run.Output);
		Assert.Contains("When in the air swipe", run.Output);
		Assert.Contains("hold the land", run.Output);
		Assert.Contains("Penalty 1: 0", run.After("show"));
		Assert.Contains("Vault%20Tutorial%20Played\t1", run.Prefs);
	}

	[Fact]
	public void TheTutorialButtonTurnsTheTutorialOffAndOn()
	{
		// The button reloads the scene with the tutorial off. A second tap turns it on again and
		// shows the first prompt.
		var run = new Run().Play("wait 1", "load \"Spring Board\"", "wait 0.2", "tap \"Tutorial Button\"", "wait 1");
		Assert.Contains("[alert] Tutorial Mode Off", run.Output);
		Assert.Equal(0, run.Get(() => Game.isTutorialOn));
		Assert.Contains("[scene] Spring Board", run.After("tap \"Tutorial Button\""));
		run.Play("tap \"Tutorial Button\"", "wait 1", "show");
		Assert.Equal(1, run.Get(() => Game.isTutorialOn));
		Assert.Contains("Keep tapping the run", run.After("show"));
	}

	[Fact]
	public void PauseContinuesRestartsAndLeavesForTheMenuOrTheStore()
	{
		var run = Vault().Play(RunUp(2).Concat(new[] { "tap \"Pause Button\"", "wait 0.5", "show" }).ToArray());
		// Pausing sets the time scale to 0, and Continue sets it back to 1.
		Assert.Equal(0f, run.Get(() => UnityEngine.Time.timeScale));
		Assert.Contains("button Pause Continue", run.After("show"));
		run.Play("tap \"Pause Continue\"", "wait 0.2");
		Assert.Equal(1f, run.Get(() => UnityEngine.Time.timeScale));
		run.Play("tap \"Pause Button\"", "wait 0.1", "tap \"Pause Restart\"", "wait 0.5", "show");
		Assert.Contains("Attempt: First Attempt", run.After("show"));
		run.Play("tap \"Pause Button\"", "wait 0.1", "tap \"Pause Main Menu\"", "wait 0.5", "show");
		Assert.Contains("Play Button", run.After("show"));
		// The scene is loaded again, because Pause Main Menu has left it.
		run.Play("load \"Spring Board\"", "wait 0.2", "tap \"Pause Button\"", "wait 0.1", "tap \"Pause Store\"", "wait 1", "show");
		Assert.Contains("Store Back", run.After("show"));
	}

	[Fact]
	public void RetryAsksForAVideoThatIsNotThereAndNoReturns()
	{
		var run = Vault().Play(Attempt(swipes: Up)).Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Concat(Attempt(swipes: Up)).ToArray());
		// Get runs the assignment inside the game's domain, so the reachability the game reads is
		// changed there. With no network, Retry 2 brings up an alert and no Retry No button.
		run.Get(() => UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.NotReachable);
		run.Play("tap \"Retry 2\"", "wait 0.5", "show");
		Assert.Contains("[alert] Sorry!", run.After("tap \"Retry 2\""));
		Assert.DoesNotContain("Retry No", run.After("show"));
		// alert OK dismisses the alert before the network is restored.
		run.Play("alert OK");
		run.Get(() => UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork);
		// With a network, Retry Yes asks for a rewarded video, none is ready, and Retry No then
		// returns to the score screen.
		run.Play("tap \"Retry 2\"", "wait 1", "show", "tap \"Retry Yes\"", "wait 0.2");
		Assert.Contains("button Retry No", run.After("show"));
		Assert.Contains("[ads] rewarded video: none ready", run.After("tap \"Retry Yes\""));
		run.Play("tap \"Retry No\"", "wait 0.2", "show");
		Assert.Contains("button Score Continue", run.After("show"));
	}

	[Fact]
	public void EscapeReturnsToTheMenu()
	{
		Assert.Contains("[scene] Main Menu", Vault().Play("key Escape", "wait 0.1").After("key Escape"));
	}

	[Fact]
	public void KidsModeAfterItsPurchaseLandsByItself()
	{
		// The run is built by hand rather than through Vault and reaches the mode screen first.
		// The purchase and the setting are applied before Kids Mode is tapped.
		var run = new Run().Play("wait 1", "tap \"Play Button\"", "wait 1.5", "tap \"Player 0\"", "wait 1", "tap Vault", "wait 1");
		run.Buy(GlobalObject.kidsModeInAppIdentifier);
		run.Pref("Vault Tutorial Played", 1);
		run.Play("tap \"Kids Mode\"", "wait 1");
		Assert.True(run.Get(() => Game.isKidsModeOn));
		// No swipe or Land input is given, yet after eight seconds the landing carries no penalty.
		run.Play(RunUp(6).Concat(new[] { "tap \"Hand Jump Button\"", "wait 8", "show" }).ToArray());
		Assert.Contains("Penalty 1: 0", run.After("show"));
		Assert.Contains("Total 1:", run.After("show"));
	}

	[Fact]
	public void AdvancedTricksAfterTheirPurchaseScoreAsAdvanceMoves()
	{
		// Tuck Flip and then Twist Flip, 0.8 s apart in the air, score a difficulty of 3.
		var run = Vault(GlobalObject.vaultTricksInAppIdentifier).Play(RunUp(6).Concat(new[] { "tap \"Hand Jump Button\"", "wait 1.5", "tap \"Tuck Flip\"", "wait 0.8", "tap \"Twist Flip\"", "wait 0.8",
			"down \"Landing Button\"", "wait 1", "up \"Landing Button\"", "wait 5", "show" }).ToArray());
		Assert.Contains("Difficulty 1: 3\n", run.After("show"));
	}
}
