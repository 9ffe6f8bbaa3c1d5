/*
 * Floor tests enter the scene with the tutorial marked played, tap the floor to set the gymnast
 * running and tap the stunt, stop and pause buttons. They then check the printed scores and clock,
 * or live score-manager and movement values. Routine is played twice in the first test so that the
 * podium is reached.
 */
using Xunit;
using static Events;

public class FloorTests
{
	const string Key = "Floor Tutorial Played";

	static Run Floor(params string[] purchases) { return Enter("Floor", Key, purchases); }

	/// <summary>Run left with two stunts and stop; run right with three more into the boundary, a fall; then wait out the clock.</summary>
	static readonly string[] Routine =
	{
		"tap \"Floor Input\" 480 200", "wait 0.5", "tap \"Stunt 1\"", "wait 1.1", "tap \"Stunt 2\"", "wait 1.1", "tap \"Stop Button\"", "wait 0.3",
		"tap \"Floor Input\" 900 300", "wait 0.5", "tap \"Stunt 2\"", "wait 1.1", "tap \"Stunt 3\"", "wait 30", "show",
	};

	[Fact]
	public void TwoRoutinesScoreAndEndOnThePodium()
	{
		var run = Floor().Play(Routine);
		Assert.Contains("Difficulty 1: 1.6", run.After("show"));
		Assert.Contains("Execution 1: 9.7", run.After("show"));
		Assert.Contains("Penalty 1: 0.1", run.After("show"));
		// The total is difficulty plus execution minus penalty: 1.6 + 9.7 - 0.1 = 11.2.
		Assert.Contains("Total 1: 11.2", run.After("show"));
		run.Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Then(Routine));
		Assert.Contains("Average:", run.After("show"));
		run.Play("tap \"Score Continue\"", "wait 3", "show");
		Assert.Contains("Name: McKayla", run.After("show"));
	}

	[Fact]
	public void StuntsScoreByDifficultyRepeatVarietyAndConnection()
	{
		var run = Floor(GlobalObject.floorTricksInAppIdentifier).Play("tap \"Floor Input\" 200 300", "wait 0.3", "tap \"Stunt 7\"", "wait 0.1");
		// Difficulty is expected to climb 0.6 for the first Stunt 7, 0.4 for a repeat, 0.2 more
		// after turning right, and 0.4 for Stunt 1 on a new run after Stop: 0.6, 1.0, 1.2, 1.6.
		Assert.Equal(0.6f, run.Get(() => FloorScoreManager.instance.difficultyScore), 3);
		run.Play("wait 1.1", "tap \"Stunt 7\"", "wait 1.1");
		Assert.Equal(1f, run.Get(() => FloorScoreManager.instance.difficultyScore), 3);
		run.Play("tap \"Floor Input\" 900 300", "wait 0.1", "tap \"Stunt 7\"", "wait 1.1");
		Assert.Equal(1.2f, run.Get(() => FloorScoreManager.instance.difficultyScore), 3);
		run.Play("tap \"Stop Button\"", "wait 2", "tap \"Floor Input\" 200 300", "wait 0.3", "tap \"Stunt 1\"", "wait 0.1", "show");
		Assert.Equal(1.6f, run.Get(() => FloorScoreManager.instance.difficultyScore), 3);
		Assert.Contains("Score: 1.6", run.After("show"));
	}

	[Fact]
	public void StuntsAndTapsAreDroppedWhileSheStandsOrPerforms()
	{
		var run = Floor().Play("tap \"Floor Input\" 200 300", "wait 0.1", "tap \"Stop Button\"", "wait 0.1", "tap \"Stunt 1\"", "wait 0.1");
		// A stunt tapped 0.1 seconds after Stop, while she stands, scores nothing.
		Assert.Equal(0f, run.Get(() => FloorScoreManager.instance.difficultyScore));
		run.Play("tap \"Floor Input\" 200 300", "wait 0.3", "tap \"Stunt 1\"", "wait 0.3", "tap \"Stunt 2\"", "tap \"Floor Input\" 900 300", "wait 0.1");
		// Stunt 2 tapped 0.3 seconds into Stunt 1, and the floor tap right after it, are both
		// dropped, so only Stunt 1's 0.4 counts and she still heads left with x below 0.
		Assert.Equal(0.4f, run.Get(() => FloorScoreManager.instance.difficultyScore), 3);
		Assert.True(run.Get(() => PlayerMovementFloor.instance.targetDirection.x) < 0);
	}

	[Fact]
	public void TheTutorialTeachesMovingStoppingAndStuntsAndRestarts()
	{
		var run = new Run().Play("wait 1", "load Floor", "wait 2.5", "show", "tap Tutorial", "wait 1", "tap \"Floor Input\" 300 300", "wait 3.5",
			"tap \"Stop Button\"", "wait 1.5", "tap \"Floor Input\" 700 300", "wait 0.3", "tap \"Stunt 2\"", "wait 6.5", "show", "tap Tutorial", "wait 2.5", "show", "tap Tutorial", "wait 1.5", "show");
		Assert.Contains("Welcome to Floor Routine", run.Output);
		Assert.Contains("You have 30 seconds", run.Output);
		Assert.Contains("Tutorial will now OFF", run.Output);
		Assert.Contains("Floor%20Tutorial%20Played\t1", run.Prefs);
		// After the last Tutorial tap the flag reads 0 and no Instruction text is left on screen.
		Assert.Equal(0, run.Get(() => Game.isTutorialOn));
		Assert.DoesNotContain("Instruction", run.After("show"));
	}

	[Fact]
	public void PauseStopsTheClockAndEscapeLeaves()
	{
		var run = Floor().Play("tap \"Floor Input\" 200 300", "wait 2.2", "tap \"Pause Button\"", "wait 3", "show");
		// 2.2 seconds of play bring the 30-second clock to 00:28, and 3 paused seconds leave it
		// there; 1.1 more seconds after Continue show 00:27.
		Assert.Contains("Time: 00:28", run.After("show"));
		run.Play("tap \"Pause Continue\"", "wait 1.1", "show");
		Assert.Contains("Time: 00:27", run.After("show"));
		Assert.Contains("[scene] Main Menu", run.Play("key Escape", "wait 0.1").After("key Escape"));
	}

	[Fact]
	public void PurchasesChangeTheRoutine()
	{
		var endless = Floor(GlobalObject.floorEndlessModeInAppIdentifier).Play(ModeScreen("Floor").Then("tap Endless", "wait 1",
			"tap \"Floor Input\" 200 300", "wait 35", "show"));
		Assert.Contains("[scene] Floor", endless.After("tap Endless"));
		Assert.DoesNotContain("Total 1:", endless.After("show"));

		// With Perfect Stop, 3 seconds after a run to the right, both the penalty and the speed
		// are expected to be 0.
		var stop = Floor(GlobalObject.floorPerfectStopInAppIdentifier).Play("tap \"Floor Input\" 900 200", "wait 3");
		Assert.Equal(0f, stop.Get(() => FloorScoreManager.instance.paneltyScore));
		Assert.Equal(0f, stop.Get(() => PlayerMovementFloor.instance.currentSpeed));

		var locked = Floor().Play("tap \"Floor Input\" 200 300", "wait 0.3", "tap \"Stunt 7\"", "wait 0.1");
		// Without Tricks, the Stunt 7 tap lands on an Unlock 1 control and scores nothing.
		Assert.Contains("lands on Unlock 1", locked.Output);
		Assert.Equal(0f, locked.Get(() => FloorScoreManager.instance.difficultyScore));
	}
}
