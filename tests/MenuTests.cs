/*
 * Main Menu tests boot a fresh Run for one second, then tap through the player, event and mode
 * screens, the store and the settings. They check the ad and store lines printed, the saved prefs
 * and the live flags. Purchases tapped in the menu are expected to print as asked and not paid,
 * while Run.Buy completes one.
 */
using Xunit;

public class MenuTests
{
	static Run Menu() { return new Run().Play("wait 1"); }

	[Fact]
	public void FirstBootAsksForTheSessionAdAndRestoresOnce()
	{
		var run = Menu();
		Assert.Contains("[ads] location sessionStart: no ad", run.Output);
		Assert.Contains("[store] restore asked: nothing owned", run.Output);
		Assert.Contains("First%20Boot\t1", run.Prefs);
		Assert.False(run.Get(() => UIManager.instance.blockInput));
		// Restore is expected only on the first boot: a relaunch over the same saved data prints
		// no restore request.
		Assert.DoesNotContain("restore asked", run.Relaunch().Play("wait 1").Output);
	}

	[Fact]
	public void CompetitionOpensEachEventWithTheChosenAthlete()
	{
		var scenes = new[] { "Spring Board", "Trampoline", "Beam Balance", "Floor", "UnEven Bar", "Rhythmic" };
		var events = new[] { "Vault", "Trampoline", "\"Beam Balance\"", "Floor", "\"UnEven Bar\"", "Rhythmic" };
		var run = Menu().Play("tap \"Play Button\"", "wait 1.5", "tap \"Player Back\"", "wait 0.5", "show");
		Assert.Contains("Play Button", run.After("show"));
		for (int i = 0; i < 6; i++)
		{
			// Each pass goes to the mode screen, backs out to the event list, reopens the same
			// event and starts Competition.
			run.Play(Events.ModeScreen(events[i]).Then("tap \"Mode Back\"", "wait 0.5", "tap " + events[i], "wait 1", "tap Competition", "wait 1"));
			Assert.Contains("[scene] " + scenes[i], run.After("tap Competition"));
			Assert.Equal(0, run.Get(() => Game.currentPlayerIndex));
			// The arrays pair event buttons with scenes by index, and gameType must equal that
			// index: at i = 2, tapping "Beam Balance" expects the Beam Balance scene and
			// (GameType)2.
			Assert.Equal((Game.GameType)i, run.Get(() => Game.gameType));
		}
		run.Play("load \"Main Menu\"", "wait 1", "tap \"Play Button\"", "wait 1.5", "tap \"Player 0\"", "wait 1", "tap \"Event Back\"", "wait 1", "show");
		Assert.Contains("button Player 0", run.After("show"));
	}

	[Fact]
	public void LockedContentAsksTheStoreAndUnlocksNothing()
	{
		var run = Menu().Play("tap \"Unlock All Button\"", "tap \"Play Button\"", "wait 1.5", "tap \"Player 3\"", "tap \"Unlock All Players\"",
			"tap \"Player 0\"", "wait 1", "tap Vault", "wait 1", "tap \"Kids Mode\"", "tap \"Awesome Moves\"", "wait 0.6",
			"tap \"Mode Back\"", "wait 0.5", "tap Floor", "wait 1", "tap Endless", "wait 0.6");
		// Each locked item tapped asks the store at $0.99 and is not paid, so the player, Kids
		// Mode and endless flags stay off and the menu stays loaded.
		foreach (var item in new[] { GlobalObject.unLockAllInAppIdentifier, GlobalObject.unLockAllPlayerInAppIdentifier, GlobalObject.kidsModeInAppIdentifier,
			GlobalObject.vaultTricksInAppIdentifier, GlobalObject.floorEndlessModeInAppIdentifier })
			Assert.Contains("[store] purchase asked: " + item + " $0.99 -> not paid", run.Output);
		Assert.Equal(0, run.Get(() => Game.playerIAP));
		Assert.Equal(0, run.Get(() => GameVaultStats.kidsMode));
		Assert.False(run.Get(() => Game.isEndlessModeOn));
		Assert.Equal("Main Menu", run.Get(() => UnityEngine.Application.loadedLevelName));
	}

	[Fact]
	public void APressOnALockedAthleteThenOnAnEventLeavesThePlayerScreenUp()
	{
		var run = Menu().Play("tap \"Play Button\"", "wait 1.5", "tap \"Player 1\"", "wait 1", "tap Floor", "wait 1", "tap Competition", "wait 1", "show");
		// Player 1 is locked, so the screen does not change and the Floor tap finds no button; no
		// scene loads and the player screen stays up.
		Assert.Contains("(nothing to press at", run.After("tap Floor"));
		Assert.DoesNotContain("[scene]", run.After("tap Floor"));
		Assert.Contains("button Player 1", run.After("show"));
	}

	[Fact]
	public void StoreTabsBuildTheirRowsAndNextScrollsThemIntoView()
	{
		var run = Menu().Play("tap \"Shop Button\"", "wait 1", "tap \"Vault Tab\"", "wait 1.5", "show");
		// The Vault tab lists rows up to 3, and three Next taps bring row 4 into view, which asks
		// for the unlock-all-players item.
		Assert.Contains("button Store Row 3", run.After("show"));
		Assert.DoesNotContain("Store Row 4", run.After("show"));
		run.Play("tap Next", "wait 1", "tap Next", "wait 1", "tap Next", "wait 1", "show", "tap \"Store Row 4\"", "wait 0.1");
		Assert.Contains("button Store Row 4", run.After("show"));
		Assert.Contains("purchase asked: " + GlobalObject.unLockAllPlayerInAppIdentifier + " $0.99 -> not paid", run.After("tap \"Store Row 4\""));
		run.Play("tap \"Floor Tab\"", "wait 1.5", "show", "tap \"Store Row 1\"", "tap \"Buy All\"", "wait 0.1");
		// The selected Floor tab shows as disabled; its row 1 asks for Perfect Stop, and Buy All
		// asks for the unlock-all item.
		Assert.Contains("button Floor Tab [DISABLED]", run.After("show"));
		Assert.Contains("purchase asked: " + GlobalObject.floorPerfectStopInAppIdentifier, run.After("show"));
		Assert.Contains("purchase asked: " + GlobalObject.unLockAllInAppIdentifier, run.After("show"));
		Assert.Contains("Play Button", run.Play("tap \"Store Back\"", "wait 0.5", "show").After("show"));
	}

	[Fact]
	public void SettingsTogglesFlipAndSaveSoundAndMusic()
	{
		var run = Menu().Play("tap \"Settings Button\"", "wait 0.5", "tap Sound", "tap Music", "wait 0.1", "show");
		Assert.Contains("Sound Text: Sound Off", run.After("show"));
		Assert.Contains("Music Text: Music Off", run.After("show"));
		// Both toggles then read Off, the Sound button shows state 1, and Sound Status and Music
		// Status are saved as 0.
		Assert.Contains("button Sound [NORMAL, state 1]", run.After("show"));
		Assert.Contains("Sound%20Status\t0", run.Prefs);
		Assert.Contains("Music%20Status\t0", run.Prefs);
		Assert.Contains("Sound Text: Sound On", run.Play("tap Sound", "wait 0.1", "show").After("show"));
	}

	[Fact]
	public void PrivacyOpensTheAddressAndMoreGamesAsksTheAppShelf()
	{
		var run = Menu().Play("tap \"Privacy Button\"", "tap \"More Games Corner\"");
		Assert.Contains("[open url] http", run.Output);
		Assert.Contains("[ads] app shelf moreApps: no ad", run.After("tap \"More Games Corner\""));
	}

	[Fact]
	public void APurchaseSetsItsFlagAndRefreshesTheOpenScreens()
	{
		var run = Menu().Play("tap \"Play Button\"", "wait 1.5", "tap \"Player 0\"", "wait 1", "tap Trampoline", "wait 1");
		run.Buy(GlobalObject.trampolineEndlessPlayInAppIdentifier);
		Assert.Contains("Tramp%20Endless%20Mode\t1", run.Prefs);
		// Buying while the Trampoline mode screen is open sets Tramp Endless Mode to 1 and hides
		// its lock image at once; Ads IAP Done reads 1 only after 1.1 more seconds.
		Assert.False(run.Get(() => ModeSelectionScreenScript.instance.lockImage.activeSelf));
		run.Play("wait 1.1");
		Assert.Equal(1, run.Get(() => UnityEngine.PlayerPrefs.GetInt("Ads IAP Done")));
	}

	[Fact]
	public void APurchaseAfterComingBackFromAnEventReachesTheLiveMenu()
	{
		// Enters Spring Board with its tutorial marked played, then goes back to the menu through
		// the pause screen before buying.
		var run = new Run().Pref("Vault Tutorial Played", 1).Play("wait 1", "load \"Spring Board\"", "wait 0.2", "tap \"Pause Button\"", "wait 0.1", "tap \"Pause Main Menu\"", "wait 1");
		run.Buy(GlobalObject.unLockAllInAppIdentifier);
		run.Play("wait 0.1", "show");
		Assert.DoesNotContain("Exception", run.Output);
		Assert.DoesNotContain("Unlock All Button", run.After("show"));
		Assert.DoesNotContain("Shop Button", run.After("show"));
	}

	[Fact]
	public void BuyingEverythingHidesTheUnlockButtonsAndKeepsTheStoreWorking()
	{
		var run = Menu().Play("tap \"Shop Button\"", "wait 1");
		run.Buy(GlobalObject.unLockAllInAppIdentifier);
		run.Play("show", "tap \"Vault Tab\"", "wait 0.5");
		Assert.DoesNotContain("Buy All", run.After("show"));
		// After unlock-all, the row and Buy All taps ask nothing and throw nothing, and a relaunch
		// still hides the Unlock All button.
		Assert.DoesNotContain("purchase asked", run.Play("tap \"Store Row 1\"", "tap \"Buy All\"").After("tap \"Vault Tab\""));
		Assert.DoesNotContain("Exception", run.Output);
		Assert.DoesNotContain("Unlock All Button", run.Relaunch().Play("wait 1", "show").After("show"));
	}
}
