/*
 * Beam Balance tests enter the scene through Events.Enter with the tutorial key set to 1 and any
 * purchases bought, then feed taps, swipes, tilts and waits through Play. They check the text
 * printed after a show line, or live values read through Get. A Run keeps its state between Play
 * calls, so later assertions in a test depend on all the input played before them.
 */
using System.Linq;
using Xunit;
using static Events;

public class BeamTests
{
	const string Key = "Beam Balance Tutorial Played";
	/// <summary>
	/// Each swipe reads as a start x, y and an end x, y on the 960 by 640 screen: Up goes from y
	/// 160 to y 480 at x 480, and Right and Left cross between x 200 and x 500 at y 300.
	/// </summary>
	const string Up = "swipe \"Swipe Detector\" 480 160 480 480", Right = "swipe \"Swipe Detector\" 200 300 500 300", Left = "swipe \"Swipe Detector\" 500 300 200 300";

	static Run Beam(params string[] purchases) { return Enter("Beam Balance", Key, purchases); }

	static string[] RunUp(int taps) { return Repeat(taps, "tap \"Run Button\"", "wait 0.2"); }
	static string[] Balance(int taps) { return Repeat(taps, "tap \"Balance Button\""); }
	/// <summary>
	/// Tilts, then for each half second waits 0.5 and taps Balance three times, then levels out:
	/// Walk(12) is 6 seconds of walking with 36 taps.
	/// </summary>
	static string[] Walk(int halfSeconds) { return new[] { "tilt 1" }.Then(Repeat(halfSeconds, new[] { "wait 0.5" }.Then(Balance(3)))).Then("tilt 0", "wait 0.3"); }

	/// <summary>Mount, balance, walk, a jump with a Tuck, walk to the end, dismount with a Stretch and land.</summary>
	static string[] Round()
	{
		return RunUp(6).Then("tap \"Hand Jump Button\"", "wait 2.5").Then(Balance(20)).Then("wait 0.3").Then(Walk(12))
			.Then(Up, "wait 0.3", Right, "wait 1.3").Then(Balance(25)).Then("wait 0.3").Then(Walk(14)).Then(Balance(10))
			.Then(Up, "wait 0.2", Left, "wait 0.6", "down \"Landing Button\"", "wait 1", "up \"Landing Button\"", "wait 3", "show");
	}

	[Fact]
	public void TwoRoundsOnTheBeamScoreAndEndOnThePodium()
	{
		var run = Beam().Play(Round());
		Assert.Contains("Difficulty 1: 0.6", run.After("show"));
		Assert.Contains("Execution 1: 10", run.After("show"));
		Assert.Contains("Penalty 1: 0", run.After("show"));
		// The total is difficulty plus execution minus penalty: 0.6 + 10 - 0 = 10.6.
		Assert.Contains("Total 1: 10.6", run.After("show"));
		run.Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Then(Round()));
		// Both rounds play the same input, so the average of 10.6 and 10.6 is 10.6, and after one
		// more Continue the podium shows that as the score.
		Assert.Contains("Average: 10.6", run.After("show"));
		run.Play("tap \"Score Continue\"", "wait 3", "show");
		Assert.Contains("Score: 10.6", run.After("show"));
	}

	[Fact]
	public void TheBalanceMeterDrainsAfterALandingAndTapsRestoreIt()
	{
		var run = Beam().Play(RunUp(6).Then("tap \"Hand Jump Button\"", "wait 2.5"));
		var landed = run.Get(() => BalanceMeter.balance);
		// With no Balance taps after the mount the meter is expected below 0.9; twenty taps fill
		// it to exactly 1, and the Up then Right swipe drains it to 0.6 or less.
		Assert.True(landed < 0.9f);
		run.Play(Balance(20).Then("wait 0.3"));
		Assert.Equal(1f, run.Get(() => BalanceMeter.balance));
		run.Play(Up, "wait 0.3", Right, "wait 1.3");
		Assert.True(run.Get(() => BalanceMeter.balance) <= 0.6f);
	}

	[Fact]
	public void AFallCostsExecutionAndTheGymnastGetsUpAndPlaysOnTillTheClockEnds()
	{
		var run = Beam().Play(RunUp(6).Then("tap \"Hand Jump Button\"", "wait 7", "show"));
		Assert.Contains("Image: Crash Landing", run.After("show"));
		run.Play("wait 3", "show");
		Assert.Contains("Image: Balanced", run.After("show"));
		Assert.Equal(-32f, run.Get(() => PlayerScript.instance.transform.position.x), 0);
		Assert.Equal(-0.95f, run.Get(() => PlayerScript.instance.transform.position.y), 2);
		// Sixty spells of 0.5 seconds with six taps each make 30 seconds and run out the clock;
		// the fall leaves execution at 9.7, and with no tricks the total equals it.
		run.Play(Repeat(60, new[] { "wait 0.5" }.Then(Balance(6))).Then("show"));
		Assert.Contains("Time: 00:00", run.After("show"));
		Assert.Contains("Execution 1: 9.7", run.After("show"));
		Assert.Contains("Total 1: 9.7", run.After("show"));
	}

	[Fact]
	public void AJumpOutsideTheWindowIsIgnoredAndRunningPastItIsAFoul()
	{
		// A Hand Jump after only two run taps, 0.4 seconds in, is expected to do nothing and leave
		// the Run Button up; six more taps and 3 seconds of waiting then run past the jump, for 0
		// execution.
		var run = Beam().Play(RunUp(2).Then("tap \"Hand Jump Button\"", "wait 0.1", "show"));
		Assert.Contains("button Run Button", run.After("show"));
		run.Play(RunUp(6).Then("wait 3", "show"));
		Assert.Contains("Execution 1: 0", run.After("show"));
	}

	[Fact]
	public void TheTutorialLeadsFromRunToLandingAndIsSaved()
	{
		var run = new Run().Play(new[] { "wait 1", "load \"Beam Balance\"", "wait 0.5", "show" }.Then(RunUp(8)).Then("tap \"Hand Jump Button\"", "wait 2.5")
			.Then(Balance(20)).Then("wait 0.5", "show", "tilt 1", "wait 6.5", "tilt 0", Up, "wait 2").Then(Balance(25)).Then(Walk(16)).Then(Balance(10))
			.Then(Up, "wait 1.5", Left, "wait 1.5", "show"));
		Assert.Contains("Keep tapping the run", run.Output);
		Assert.Contains("Tilt the device", run.Output);
		Assert.Contains("Tap and Hold the  Land Button", run.After("show"));
		Assert.Contains("Image: Free Fall", run.After("show"));
		run.Play("down \"Landing Button\"", "wait 1", "up \"Landing Button\"", "wait 3", "show");
		Assert.Contains("Image: Landing", run.After("show"));
		Assert.Contains("Penalty 1: 0", run.After("show"));
		// PlayerPrefs.Save writes each entry as type, escaped key and value split by tabs, so the
		// saved key appears with %20 in place of each space, then a tab and 1.
		Assert.Contains("Beam%20Balance%20Tutorial%20Played\t1", run.Prefs);
	}

	[Fact]
	public void PauseFreezesTheClockAndEscapeLeaves()
	{
		var run = Beam().Play(RunUp(6).Then("tap \"Hand Jump Button\"", "wait 2.5").Then(Balance(20)).Then("wait 3", "tap \"Pause Button\"", "wait 0.1"));
		// The clock reading taken 0.1 seconds into the pause must not move over 3 paused seconds,
		// and must drop by 2 over 2 seconds after Continue.
		var left = run.Get(() => BBTimeManager.instance.timeLeft);
		Assert.Equal(left, run.Play("wait 3").Get(() => BBTimeManager.instance.timeLeft));
		Assert.Equal(left - 2, run.Play("tap \"Pause Continue\"", "wait 2").Get(() => BBTimeManager.instance.timeLeft));
		Assert.Contains("[scene] Main Menu", run.Play("key Escape", "wait 0.1").After("key Escape"));
	}

	[Fact]
	public void PurchasesChangeTheRound()
	{
		var endless = Beam(GlobalObject.beamBalanceEndlessPlayInAppIdentifier);
		endless.Play(ModeScreen("\"Beam Balance\"").Then("tap Endless", "wait 1"));
		endless.Play(RunUp(6).Then("tap \"Hand Jump Button\"", "wait 40", "show"));
		Assert.Contains("[scene] Beam Balance", endless.After("tap Endless"));
		Assert.DoesNotContain("Total 1:", endless.After("show"));

		var better = Beam(GlobalObject.beamBalanceBetterBalanceInAppIdentifier).Play(RunUp(6).Then("tap \"Hand Jump Button\"", "wait 2.5"));
		Assert.Equal(1f, better.Get(() => BalanceMeter.balance));

		// Perfect Land is played as the normal round with its Landing Button down and up lines
		// removed, and the penalty is still expected to be 0.
		var perfect = Beam(GlobalObject.beamBalancePerfectLandInAppIdentifier).Play(Round().Where(l => !l.Contains("Landing Button")).ToArray());
		Assert.Contains("Penalty 1: 0", perfect.After("show"));

		// With Tricks bought, an Up swipe followed by a downward swipe from y 480 to y 160 is
		// expected to bring difficulty to 0.4.
		var tricks = Beam(GlobalObject.beamBalanceTricksInAppIdentifier).Play(RunUp(6).Then("tap \"Hand Jump Button\"", "wait 2.5").Then(Balance(20)).Then("wait 0.3", Up, "wait 0.3", "swipe \"Swipe Detector\" 480 480 480 160", "wait 0.1"));
		Assert.Equal(0.4f, tricks.Get(() => BeamBalanceScoreManager.instance.difficultyScore), 3);
	}
}
