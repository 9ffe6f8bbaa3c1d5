/*
 * Plays the UnEven Bar scene with scripted grabs, spins, stunts, swipes and Land holds, and checks
 * scores, refused actions, the clock, the tutorial, pause and purchases. Bars passes the tutorial
 * key and any purchases to Enter. Tests then feed commands with Play, cut output from the last
 * matching command with After, and read game statics in the run's own domain with Get.
 */
using Xunit;
using static Events;

public class UnEvenBarTests
{
	/// <summary>
	/// Up is the grab swipe that starts a routine. In Routine, ToLeft and ToRight move between the
	/// bars, and the last ToRight starts the dismount.
	/// </summary>
	const string Key = "Bar Tutorial Played", Up = "swipe \"Swipe Detector\" 480 200 480 500", ToLeft = "swipe \"Swipe Detector\" 300 300 700 300", ToRight = "swipe \"Swipe Detector\" 700 300 300 300";

	static Run Bars(params string[] purchases) { return Enter("UnEven Bar", Key, purchases); }

	/// <summary>Grab, spin up, two stunts, to the left bar and a stunt, back, then at ten seconds left the dismount and a held Land.</summary>
	static readonly string[] Routine =
	{
		"wait 0.6", Up, "wait 1.1", "tap \"Spin Button\"", "tap \"Spin Button\"", "tap \"Spin Button\"", "tap \"Spin Button\"", "wait 0.1", "tap \"Stunt 1\"", "wait 0.7",
		"tap \"Stunt 2\"", "wait 1.7", ToLeft, "wait 1.5", "tap \"Stunt 1\"", "wait 1", "show", ToRight, "wait 14.5", ToRight, "wait 2", "down \"Land Button\"", "wait 2", "wait 3", "show",
	};

	[Fact]
	public void TwoRoutinesScoreAndEndOnThePodium()
	{
		var run = Bars().Play(Routine);
		// IndexOf finds the first show, taken mid-routine while still on the bar, and keeps
		// everything after it. After would return only the last show.
		var onBar = run.Output.Substring(run.Output.IndexOf("> show"));
		Assert.Contains("Score: 10.4", onBar);
		Assert.Contains("Difficulty 1: 1.1", run.After("show"));
		Assert.Contains("Execution 1: 9.3", run.After("show"));
		Assert.Contains("Penalty 1: 0", run.After("show"));
		// 10.4 is 1.1 + 9.3 − 0.
		Assert.Contains("Total 1: 10.4", run.After("show"));
		run.Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Then(Routine));
		Assert.Contains("Average:", run.After("show"));
		run.Play("tap \"Score Continue\"", "wait 3", "show");
		// The podium after the second routine prints the player's name.
		Assert.Contains("Name: McKayla", run.After("show"));
	}

	[Fact]
	public void TricksScoreByDifficultyComboAndConnection()
	{
		var run = Bars(GlobalObject.barTricksInAppIdentifier).Play("wait 0.6", Up, "wait 1.1", "tap \"Stunt 3\"", "wait 0.1");
		// Stunt 3 alone scores 0.6.
		Assert.Equal(0.6f, run.Get(() => UnEvenBarScoreManager.instance.difficultyScore), 3);
		run.Play("wait 0.7", "tap \"Stunt 4\"", "wait 0.1");
		// Stunt 4, tapped 0.7 s later, adds 0.8, giving 1.4.
		Assert.Equal(1.4f, run.Get(() => UnEvenBarScoreManager.instance.difficultyScore), 3);
		run.Play("wait 0.7", "tap \"Stunt 1\"", "wait 0.1");
		// Stunt 1 then adds 0.5, giving 1.9.
		Assert.Equal(1.9f, run.Get(() => UnEvenBarScoreManager.instance.difficultyScore), 3);
	}

	[Fact]
	public void ActionsOutsideTheRoundAreRefusedAndALandingWithoutLandIsACrash()
	{
		// Before the grab swipe, Spin and ToRight are refused: speed stays at 1 and the state
		// stays Starting.
		var run = Bars().Play("tap \"Spin Button\"", ToRight, "wait 0.2");
		Assert.Equal(1f, run.Get(() => PlayerSpin.instance.speed));
		Assert.Equal(PlayerUnEvenBar.PlayerState.Starting, run.Get(() => PlayerUnEvenBar.instance.playerState));
		// After 21 s on the bar, ToRight dismounts. The stunt tapped in the air is refused, and
		// with no Land hold the landing becomes a crash.
		run.Play(Up, "wait 21", ToRight, "wait 2.5", "tap \"Stunt 1\"", "wait 3", "show");
		Assert.Equal(0f, run.Get(() => UnEvenBarScoreManager.instance.difficultyScore));
		Assert.Contains("Penalty 1: 0.1", run.After("show"));
		Assert.Contains("Image: Crash Landing", run.After("show"));
	}

	[Fact]
	public void TheClockRunningOutEndsTheRoutineWithAPenalty()
	{
		// There is no dismount swipe at all, and 33 s is long enough for the clock to run out.
		var run = Bars().Play(Up, "wait 33", "show");
		Assert.Contains("Penalty 1: 0.1", run.After("show"));
	}

	[Fact]
	public void TheTutorialIsPlayedOnceAndSaved()
	{
		// A fresh Run has no tutorial setting, so the tutorial plays. Its last steps hold Land to
		// finish the tutorial routine.
		var run = new Run().Play("wait 1", "load \"UnEven Bar\"", "wait 2.5", "show", "tap Tutorial", "wait 1", Up, "wait 3.2", "show", "tap \"Spin Button\"", "wait 1.2",
			Up, "wait 14", ToRight, "wait 3", "show", "down \"Land Button\"", "wait 5");
		Assert.Contains("Welcome to UnEven Bars", run.Output);
		Assert.Contains("Tap here to Spin faster", run.Output);
		Assert.Contains("[scene] UnEven Bar", run.After("down \"Land Button\""));
		Assert.Contains("Bar%20Tutorial%20Played\t1", run.Prefs);
		// Relaunch quits this run and boots a new domain on the same data folder, so only the
		// saved setting can keep the tutorial from showing.
		var again = run.Relaunch().Play("wait 1", "load \"UnEven Bar\"", "wait 2.5", "show");
		Assert.Contains("[scene] UnEven Bar", again.Output);
		Assert.DoesNotContain("Welcome to UnEven Bars", again.Output);
	}

	[Fact]
	public void PauseStopsTheClockAndEscapeLeaves()
	{
		var run = Bars().Play(Up, "wait 2.2", "tap \"Pause Button\"", "wait 3", "show");
		// The three paused seconds do not count on the clock.
		Assert.Contains("Time: 00:28", run.After("show"));
		run.Play("tap \"Pause Continue\"", "wait 1.1", "show");
		// 1.1 s after Continue, the clock moves on by one second.
		Assert.Contains("Time: 00:27", run.After("show"));
		Assert.Contains("[scene] Main Menu", run.Play("key Escape", "wait 0.1").After("key Escape"));
	}

	[Fact]
	public void PurchasesChangeTheRoutine()
	{
		var spin = Bars(GlobalObject.barAutoSpinInAppIdentifier).Play(Up, "wait 3");
		// No Spin taps are made: the purchase alone brings the speed to 6 within 3 s.
		Assert.Equal(6f, spin.Get(() => PlayerSpin.instance.speed));

		var perfect = Bars(GlobalObject.barPerfectLandInAppIdentifier).Play(Up, "wait 21", ToRight, "wait 6", "show");
		// The dismount lands with no Land hold, yet there is no penalty.
		Assert.Contains("Penalty 1: 0", perfect.After("show"));

		var endless = Bars(GlobalObject.barEndlessPlayInAppIdentifier);
		// 40 s on the bar, longer than the 33 s that ends a normal routine, still gives no total.
		endless.Play(ModeScreen("\"UnEven Bar\"").Then("tap Endless", "wait 1", Up, "wait 40", "show"));
		Assert.DoesNotContain("Total 1:", endless.After("show"));
		// The Dismount Button ends endless play and leads to the score screen.
		endless.Play("tap \"Dismount Button\"", "wait 0.5", ToRight, "wait 2", "down \"Land Button\"", "wait 5", "show");
		Assert.Contains("Total 1:", endless.After("show"));
	}
}
