/*
 * Drives the Trampoline scene through scripted input and checks its score screen, launch forces,
 * crash penalty, tutorial, pause and purchases. Each test gets a Run from Trampoline, which passes
 * the tutorial key and any purchase identifiers to Enter, then feeds it command lines. Play adds
 * to the output, After cuts that output from the last matching command, and Get reads game statics
 * inside the run's own domain. Get uses the session directly, so it is called only after a Play
 * has booted the run.
 */
using System.Linq;
using Xunit;
using static Events;

public class TrampolineTests
{
	/// <summary>
	/// Key is the tutorial setting passed to Enter. Swipe is the one swipe line used both for the
	/// Tuck in Round and for the mid-air swipes in the other tests.
	/// </summary>
	const string Key = "Trampoline Tutorial Played", Swipe = "swipe \"Swipe Detector\" 300 300 700 300";

	static Run Trampoline(params string[] purchases) { return Enter("Trampoline", Key, purchases); }

	/// <summary>A person keeps tapping Jump and holding Land, and swipes a Tuck early in each flight once she flies high.</summary>
	static string[] Round()
	{
		// These are loop indices, not times: at each one a swipe and a Land hold take the place of
		// the tap.
		var swipes = new[] { 73, 93, 114, 133, 152, 172, 193, 212, 232, 253 };
		// Each of the 340 steps yields two lines on a swipe index and three otherwise, so 10 × 2 +
		// 330 × 3 = 1010 lines with about 33 s of waits. The final wait 3 lets the round end
		// before show prints the score screen.
		return Enumerable.Range(0, 340).SelectMany(i => swipes.Contains(i) ? new[] { Swipe, "down \"Landing Button\"" } : new[] { "tap \"Jump Button\"", "down \"Landing Button\"", "wait 0.1" })
			.Concat(new[] { "wait 3", "show" }).ToArray();
	}

	[Fact]
	public void TwoRoundsOfFifteenJumpsScoreAndEndOnThePodium()
	{
		var run = Trampoline().Play(Round());
		// After returns text only from the last show, so the first round's figures are read before
		// the second round prints more.
		var first = run.After("show");
		Assert.Contains("Jump Count: Jump : 15/15", first);
		Assert.Contains("Difficulty 1: 2.2", first);
		Assert.Contains("Execution 1: 4.8", first);
		Assert.Contains("Penalty 1: 0", first);
		// 7 is 2.2 + 4.8 − 0. The newline stops it from matching a longer total such as 7.25.
		Assert.Contains("Total 1: 7\n", first);
		run.Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Then(Round()));
		Assert.Contains("Total 2: 7.2", run.After("show"));
		// 7.1 is the mean of the two totals, 7 and 7.2.
		Assert.Contains("Average: 7.1", run.After("show"));
		run.Play("tap \"Score Continue\"", "wait 3", "show");
		Assert.Contains("Score: 7.1", run.After("show"));
	}

	[Fact]
	public void LaunchForcesGrowWithTapsInTheWindowAndHalveWithout()
	{
		var run = Trampoline().Play("tap \"Jump Button\"", "wait 0.1");
		// A single tap gives the base force of 5.5. The later checks are measured against it.
		Assert.Equal(5.5f, run.Get(() => TrampolineGameController.instance.lastJumpingForce));
		run.Play(Repeat(12, "tap \"Jump Button\"", "wait 0.1"));
		// The check rounds to three decimals, so float drift over the twelve taps does not fail
		// it.
		Assert.Equal(6.6f, run.Get(() => TrampolineGameController.instance.lastJumpingForce), 3);
		run.Play(Repeat(100, "tap \"Jump Button\"", "wait 0.1"));
		Assert.Equal(11f, run.Get(() => TrampolineGameController.instance.lastJumpingForce));
		// The count is taken before idling, so the check after the wait can tell that exactly one
		// more jump happened.
		var count = run.Get(() => TrampolineGameController.numberOfJumpDone);
		run.Play("wait 2.4");
		// With no tap for 2.4 s, the force falls from 11 to 5.5, half its value.
		Assert.Equal(5.5f, run.Get(() => TrampolineGameController.instance.lastJumpingForce));
		Assert.Equal(count + 1, run.Get(() => TrampolineGameController.numberOfJumpDone));
	}

	[Fact]
	public void ATapAboveTheWindowIsIgnoredAndACrashCostsAPenalty()
	{
		var run = Trampoline().Play("tap \"Jump Button\"", "wait 0.5", "tap \"Jump Button\"", "wait 0.7");
		// The second tap, 0.5 s after the first, falls outside the window. The force is 2.75, half
		// of 5.5, rather than grown.
		Assert.Equal(2.75f, run.Get(() => TrampolineGameController.instance.lastJumpingForce));
		run.Play(Repeat(6, "tap \"Jump Button\"", "wait 0.1").Then("wait 0.6", Swipe, "wait 1.2", "show"));
		Assert.Contains("Crash", run.Output);
		// The crash adds 0.1 to paneltyScore.
		Assert.Equal(0.1f, run.Get(() => TrampolineScoreManager.instance.paneltyScore), 3);
		// 320 more jumps finish the round, and the player still counts as crashed at the end.
		run.Play(Repeat(320, "tap \"Jump Button\"", "wait 0.1").Then("wait 3", "show"));
		Assert.Contains("Jump Count: Jump : 15/15", run.After("show"));
		Assert.Contains("Difficulty 1:", run.After("show"));
		Assert.True(run.Get(() => PlayerScript.instance.hasCrashed));
	}

	[Fact]
	public void TheTutorialGuidesThreeJumpsAndALandingAndIsSaved()
	{
		// new Run() skips Enter, so the tutorial setting is absent and the scene starts in its
		// tutorial.
		var run = new Run().Play(new[] { "wait 1", "load Trampoline", "wait 0.3", "show" }
			.Then(Repeat(3, "tap \"Jump Button\"", "wait 1.2", Swipe, "wait 1.5")).Then("tap \"Landing Button\"", "wait 3", "show"));
		Assert.Contains("Tap on Jump Button", run.Output);
		Assert.Contains("Difficulty 1: 1\n", run.After("show"));
		Assert.Contains("Total 1: 11\n", run.After("show"));
		// Prefs saves first and then reads the stored file, where spaces in keys appear as %20 and
		// a tab comes before the value.
		Assert.Contains("Trampoline%20Tutorial%20Played\t1", run.Prefs);
	}

	[Fact]
	public void PauseFreezesTheRoundAndEscapeLeaves()
	{
		var run = Trampoline().Play("tap \"Jump Button\"", "wait 0.3", "tap \"Pause Button\"", "wait 0.5");
		// Position is read before and after a paused half second. Equal values show the player is
		// frozen.
		var y = run.Get(() => PlayerScript.instance.transform.position.y);
		run.Play("wait 0.5");
		Assert.Equal(y, run.Get(() => PlayerScript.instance.transform.position.y));
		run.Play("tap \"Pause Continue\"", "wait 0.3");
		Assert.NotEqual(y, run.Get(() => PlayerScript.instance.transform.position.y));
		// Restarting resets the jump counter to 0.
		run.Play("tap \"Pause Button\"", "wait 0.1", "tap \"Pause Restart\"", "wait 0.5", "show");
		Assert.Contains("Jump : 0/15", run.After("show"));
		Assert.Contains("[scene] Main Menu", run.Play("key Escape", "wait 0.1").After("key Escape"));
	}

	[Fact]
	public void PurchasesChangeTheRound()
	{
		var endless = Trampoline(GlobalObject.trampolineEndlessPlayInAppIdentifier);
		endless.Play(ModeScreen("Trampoline").Then("tap Endless", "wait 1"));
		// The endless purchase raises the target from 15 jumps to 50000.
		Assert.Equal(50000, endless.Get(() => TrampolineGameController.instance.targetJumpCount));
		endless.Play("tap \"Jump Button\"", "wait 0.3", "down \"Landing Button\"", "wait 1.5", "wait 2.5", "show");
		Assert.Contains("Difficulty 1:", endless.After("show"));

		var boost = Trampoline(GlobalObject.trampolineBoostJumpInAppIdentifier).Play("tap \"Jump Button\"", "wait 0.1");
		// The boost purchase makes the first tap's force 8 instead of 5.5.
		Assert.Equal(8f, boost.Get(() => TrampolineGameController.instance.lastJumpingForce));

		var perfect = Trampoline(GlobalObject.trampolinePerfectLandInAppIdentifier).Play(Repeat(340, "tap \"Jump Button\"", "wait 0.1").Then("wait 3", "show"));
		// The round passes without any Land input, and the Landing Button is never printed, yet
		// there is no penalty.
		Assert.DoesNotContain("button Landing Button", perfect.Output);
		Assert.Contains("Penalty 1: 0", perfect.After("show"));

		var drift = new[] { "tilt 1", "tap \"Jump Button\"", "wait 1" };
		var centred = Trampoline(GlobalObject.trampolineAutoCenterInAppIdentifier).Play(drift).Get(() => PlayerScript.instance.transform.position.x);
		// Both runs get the same tilt. The auto-center run ends at an x more than 0.5 greater than
		// the plain run.
		Assert.True(centred > Trampoline().Play(drift).Get(() => PlayerScript.instance.transform.position.x) + 0.5f);

		// The trick button is tapped 0.35 s into the flight, and it alone scores 0.6 difficulty.
		var tricks = Trampoline(GlobalObject.trampolineTricksInAppIdentifier).Play("tap \"Jump Button\"", "wait 0.35", "tap \"Wide Leg Flip\"", "wait 0.1");
		Assert.Equal(0.6f, tricks.Get(() => TrampolineScoreManager.instance.difficultyScore), 3);
	}
}
