/*
 * Rhythmic tests start a routine with a floor tap, after which a ring appears with the move it
 * asks for. They walk onto the ring, tap stunts, and check the printed sprites, scores and clock,
 * or live score-manager values.
 */
using Xunit;
using static Events;

public class RhythmicTests
{
	const string Key = "Rhythmic Tutorial Played";

	static Run Rhythmic(params string[] purchases) { return Enter("Rhythmic", Key, purchases); }

	/// <summary>Start by a floor tap; at the first ring change a wrong move, then a walk onto the ring (asking Stunt 4) and the right move.</summary>
	static readonly string[] Routine =
	{
		"tap \"Floor Input\" 480 320", "wait 5.1", "show", "tap \"Stunt 1\"", "wait 1.1", "tap \"Floor Input\" 314 241", "wait 1.2", "tap \"Stunt 4\"", "wait 25", "show",
	};

	[Fact]
	public void TwoRoutinesOnTheIndicatorScoreAndEndOnThePodium()
	{
		var run = Rhythmic().Play(Routine);
		Assert.Contains("sprite Stunt Icon: Stunt 4", run.Output);
		Assert.Contains("Difficulty 1: 0.4", run.After("show"));
		Assert.Contains("Execution 1: 7.9", run.After("show"));
		// The total is difficulty plus execution: 0.4 + 7.9 = 8.3.
		Assert.Contains("Total 1: 8.3", run.After("show"));
		run.Play(new[] { "tap \"Score Continue\"", "wait 0.5" }.Then(Routine));
		Assert.Contains("Average:", run.After("show"));
		run.Play("tap \"Score Continue\"", "wait 3", "show");
		Assert.Contains("Name: McKayla", run.After("show"));
	}

	[Fact]
	public void OnlyTheAskedMoveOnTheRingScores()
	{
		var run = Rhythmic().Play("tap \"Floor Input\" 480 320", "wait 5.1");
		var before = run.Get(() => RhythmicScoreManager.instance.executionScore);
		run.Play("tap \"Stunt 4\"", "wait 1.1");
		// Stunt 4 tapped away from the ring neither scores nor costs execution, while the wrong
		// Stunt 2 and Stunt 3 together cost between 0.09 and 0.41.
		Assert.Equal(0f, run.Get(() => RhythmicScoreManager.instance.difficultyScore));
		Assert.Equal(before, run.Get(() => RhythmicScoreManager.instance.executionScore));
		run.Play("tap \"Stunt 2\"", "wait 0.2", "tap \"Stunt 3\"", "wait 1");
		var cost = before - run.Get(() => RhythmicScoreManager.instance.executionScore);
		Assert.InRange(cost, 0.09f, 0.41f);
		run.Play("tap \"Floor Input\" 314 241", "wait 1.2", "tap \"Stunt 4\"", "wait 0.1");
		// After walking to 314 241 and waiting 1.2 seconds she stands on the ring, and the same
		// Stunt 4 now scores 0.4.
		Assert.Equal(0.4f, run.Get(() => RhythmicScoreManager.instance.difficultyScore), 3);
	}

	[Fact]
	public void ShowListsTheRingItsMoveAndWhenSheStandsOnIt()
	{
		var run = Rhythmic().Play("tap \"Floor Input\" 480 320", "wait 5.1", "show");
		// The first ring is listed at 314 305, with its Stunt 4 icon 64 pixels above it at 314
		// 369; standing on the ring turns it green.
		Assert.Contains("sprite Circle at 314 305", run.After("show"));
		Assert.Contains("sprite Stunt Icon: Stunt 4 at 314 369", run.After("show"));
		run.Play("tap \"Floor Input\" 314 241", "wait 1.2", "show");
		Assert.Contains("sprite Circle [green] at", run.After("show"));
		run.Play("tap \"Floor Input\" 480 620", "wait 5", "show");
		// After a tap at y 620 and 5 seconds, no Run image is expected on screen.
		Assert.DoesNotContain("Image: Run", run.After("show"));
	}

	[Fact]
	public void TheTutorialTeachesTheIndicatorAndRestarts()
	{
		var run = new Run().Play("wait 1", "load Rhythmic", "wait 2.5", "tap Tutorial", "wait 1", "tap \"Floor Input\" 416 224", "wait 3", "show", "tap \"Stunt 2\"", "wait 7.5",
			"tap Tutorial", "wait 2.5", "show", "tap Tutorial", "wait 1.5");
		Assert.Contains("TAP ON THE DISPLAYED", run.Output);
		Assert.Contains("Tutorial will now OFF", run.Output);
		// The output is expected to include this line for the ShowPositionInstruction call.
		Assert.Contains("Trying to Invoke method: TutorialRhythmic.ShowPositionInstruction", run.Output);
		Assert.Contains("Rhythmic%20Tutorial%20Played\t1", run.Prefs);
		Assert.Equal(0, run.Get(() => Game.isTutorialOn));
	}

	[Fact]
	public void PauseStopsTheClockAndEscapeLeaves()
	{
		var run = Rhythmic().Play("tap \"Floor Input\" 480 320", "wait 2.2", "tap \"Pause Button\"", "wait 3", "show");
		Assert.Contains("Time: 00:28", run.After("show"));
		run.Play("tap \"Pause Restart\"", "wait 0.5", "show");
		// Pause holds the clock at 00:28, and Restart sets it back to 00:30.
		Assert.Contains("Time: 00:30", run.After("show"));
		Assert.Contains("[scene] Main Menu", run.Play("key Escape", "wait 0.1").After("key Escape"));
	}

	[Fact]
	public void PurchasesChangeTheRoutine()
	{
		var endless = Rhythmic(GlobalObject.rhythmicEndlessModeInAppIdentifier).Play(ModeScreen("Rhythmic").Then("tap Endless", "wait 1",
			"tap \"Floor Input\" 480 320", "wait 35", "show"));
		Assert.Contains("[scene] Rhythmic", endless.After("tap Endless"));
		Assert.DoesNotContain("Total 1:", endless.After("show"));
		// In endless mode neither a final total nor an asked-move icon is shown.
		Assert.DoesNotContain("Stunt Icon", endless.After("show"));

		var locked = Rhythmic().Play("tap \"Stunt 7\"", "wait 0.1");
		// Without Tricks, the Stunt 7 tap lands on an Unlock 1 control; once Tricks is bought, no
		// Unlock 1 is shown.
		Assert.Contains("lands on Unlock 1", locked.Output);
		var open = Rhythmic(GlobalObject.rhythmicTricksInAppIdentifier).Play("show");
		Assert.DoesNotContain("Unlock 1", open.After("show"));
	}
}
