// Scene builder for "Main Menu": the main, player, event, mode, store and settings screens, reached by moving the GUI camera.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Index i of this array labels the event button whose EventItem gets (Game.GameType)i, so the
	/// order has to follow the enum's values.
	/// </summary>
	static readonly string[] eventNames = { "Vault", "Trampoline", "Beam Balance", "Floor", "UnEven Bar", "Rhythmic" };

	/// <summary>
	/// The screens sit at (0,0), (0,20), (30,20), (60,20), (0,-20) and (30,-20). They are 20 units
	/// apart vertically and 30 horizontally, more than the 10 by 15 view, so no two share a frame.
	/// </summary>
	static void MainMenu()
	{
		// Screens stand apart so that the 15 x 10 view of the GUI camera (size 5, aspect 1.5) shows one at a time.
		var guiCam = Cam("GUI Camera", 0, 0, 5, "MainCamera");
		// The More Games camera at x 200 views x 192.5 to 207.5 and y -5 to 5, so the corner
		// button at (206, -4) sits near its lower right. Depth 1 puts it ahead of lower-depth
		// cameras in draw order and in scripted presses.
		var moreGamesCam = Cam("More Games Camera", 200, 0, 5);
		moreGamesCam.depth = 1;
		var moreGamesButton = Quad("More Games Corner", null, 206, -4);
		Add<EasyButtonMoreGames>(moreGamesButton);
		// Set assigns the field by its name, as it stands.
		Set(Add<SelterexButtonCamera>(moreGamesCam.gameObject), "_selterexButton", moreGamesButton);

		var tapSound = Obj("Button Tap Sound");
		Sound(tapSound);
		var music = Obj("Menu Music");
		// The music object is tagged "Music" and loops.
		music.tag = "Music";
		Sound(music).loop = true;

		// The fader is a child one unit ahead of the GUI camera, so it moves with the camera to
		// whichever screen it shows. Its panel is handed to MainMenuCameraMovement.
		var fader = Obj("Fader", guiCam.transform, 0, 0, 1);
		Add<MeshRenderer>(fader);
		var camMove = Add<MainMenuCameraMovement>(Obj("Camera Movement"));
		camMove.faderPanel = Add<UIPanel>(fader);
		Add<LevelManager>(Obj("Level Manager"));
		Add<SalesScript>(Obj("Sales"));
		Add<ScoroidScript>(Obj("Scoroid"));

		// Main screen
		var main = Obj("Main Screen").transform;
		// UIController lives on the main screen object itself, which the logo's EasyButton below
		// also targets.
		var ui = Add<UIController>(main.gameObject);
		ui.playButton = Button("Play Button", main, 0, -1, ui, "PlayButtonClicked").gameObject;
		ui.shopButton = Button("Shop Button", main, -4, -3, ui, "ShopButtonClicked").gameObject;
		Button("Settings Button", main, 5, -4, ui, "SettingsButtonClicked");
		ui.unlockAllButton = Button("Unlock All Button", main, 4, -3, ui, "UnlockAllButtonClicked").gameObject;
		ui.moreGamesButton = Button("More Games Button", main, -5, -4, ui, "MoreGamesButtonClicked").gameObject;
		Button("Privacy Button", main, -6, -4, ui, "PrivacyButtonClicked");
		// The reset container holds the test-mode button at the top-right corner (6, 4).
		ui.resetContainer = Obj("Reset Container", main, 6, 4);
		Button("Test Mode Button", ui.resetContainer.transform, 0, 0, ui, "TestModeButtonClicked");
		var effects = Add<MainMenuEffects>(Obj("Menu Effects", main));
		effects.background = Blank("Background", main, 0, 0);
		// The background at z 5 and the parallax at z 6 sit behind the screen's other parts at z
		// 0.
		effects.background.transform.localPosition = new Vector3(0, 0, 5);
		effects.title = Obj("Title", main, 0, 3);
		Add<MeshRenderer>(effects.title);
		Add<SmoothRandomPosition>(Obj("Cloud", main, -3, 3));
		Add<RotationScript>(Obj("Sun", main, 6, 4)).rotate = true;
		var bird = Obj("Bird", main, -6, 2);
		Add<MeshRenderer>(bird);
		Add<TranslationScript>(bird).translate = true;
		var sparkle = Obj("Sparkle", main, 2, 3);
		Add<MeshRenderer>(sparkle);
		var moveTo = Add<MoveToScript>(sparkle);
		moveTo.movementVector = new Vector3(1, 0, 0);
		moveTo.movementDuration = 1;
		var stripes = Obj("Stripes", main, 0, -4.5f);
		Add<MeshRenderer>(stripes);
		Add<MyMath>(stripes);
		Add<ParallexBackGroundScript>(Obj("Parallax", main, 0, 0, 6));
		Add<ButtonPressedScript>(ui.playButton);
		// The logo calls MoreGamesButtonClicked by name on the main screen object, the same method
		// the More Games button routes to UIController.
		var easy = Add<EasyButton>(Quad("Logo", main, -6, 4));
		easy.target = main.gameObject;
		easy.methodName = "MoreGamesButtonClicked";
		Add<DestroyOnStart>(Obj("Editor Guide", main));
		var unparent = Obj("Shine", main, 0, 3);
		Add<UnParentScript>(unparent);

		// Player selection
		var players = Obj("Player Select Screen", null, 0, 20).transform;
		// Player selection sits at (0,20), one screen above the main one.
		var pss = Add<PlayerSelectionScreenScript>(players.gameObject);
		pss.title = Obj("Player Title", players, 0, 4).transform;
		pss.unlockAllButton = Button("Unlock All Players", players, 5, -4, pss, "UnlockAllButtonClicked").gameObject;
		Button("Player Back", players, -6, -4, pss, "BackButtonClicked");
		pss.playerItemsArray = Enumerable.Range(0, 6).Select(i =>
		{
			// Tiles run from x -5 to 5 in steps of 2. Each button starts with no target and is
			// pointed at its own PlayerItem once that exists.
			var tile = Button("Player " + i, players, -5 + 2 * i, 0, null, "PlayerClicked");
			var item = Add<PlayerItem>(tile.gameObject);
			tile.scriptWithMethodToInvoke = item;
			item.lockImage = Blank("Lock", tile.transform, 0, 0);
			// Every tile holds one clip per player name.
			item.playerImage = Sprite(Obj("Image", tile.transform), Game.playerNames.Select(n => Clip(n, 1)).ToArray());
			item.myName = Sprite(Obj("Name", tile.transform, 0, -1), Clip("Name", 1));
			return item;
		}).ToArray();

		// Event selection: the top row holds items 0-2, the bottom row 3-5.
		var events = Obj("Event Selection Screen", null, 30, 20).transform;
		// Event selection sits at (30,20).
		var ess = Add<EventSelectionScreenScript>(events.gameObject);
		Button("Event Back", events, -6, -4, ess, "BackButtonClicked");
		ess.eventItems = Enumerable.Range(0, 6).Select(i =>
		{
			// The column comes from i % 3, giving x -4, 0 or 4, and i < 3 picks the row. For
			// example, item 4 ("Floor") lands at (0, -2).
			var b = Button(eventNames[i], events, -4 + 4 * (i % 3), i < 3 ? 2 : -2, null, "ItemClicked");
			var item = Add<EventItem>(b.gameObject);
			item.gameType = (Game.GameType)i;
			// As with the player tiles, the button is aimed at its EventItem only after the item
			// is added.
			b.scriptWithMethodToInvoke = item;
			return b.gameObject;
		}).ToArray();

		// Mode selection
		var modes = Obj("Mode Selection Screen", null, 60, 20).transform;
		// Mode selection sits at (60,20).
		var mss = Add<ModeSelectionScreenScript>(modes.gameObject);
		// One clip per GameType name in value order, matching the types given to the event items.
		mss.eventImage = Sprite(Obj("Event Image", modes, -3, 1), System.Enum.GetNames(typeof(Game.GameType)).Select(n => Clip(n, 1)).ToArray());
		mss.competitionButton = Button("Competition", modes, 3, 2, mss, "CompetitionButtonClicked").gameObject;
		mss.endlessStuffs = Obj("Endless Stuffs", modes, 3, 0);
		// Endless and Kids Mode share one point inside "Endless Stuffs", with the lock half a unit
		// to the right.
		mss.endlessButton = Button("Endless", mss.endlessStuffs.transform, 0, 0, mss, "EndlessButtonClicked").gameObject;
		mss.kidsModeButton = Button("Kids Mode", mss.endlessStuffs.transform, 0, 0, mss, "KidsModeButtonClicked").gameObject;
		mss.lockImage = Blank("Mode Lock", mss.endlessStuffs.transform, 0.5f, 0);
		mss.awesomeMovesButton = Button("Awesome Moves", modes, 3, -2, mss, "AwesomeMovesPurchaseClick").gameObject;
		// The lock and try-it images hang off the Awesome Moves button, half a unit either side of
		// its centre.
		mss.lockButton = Blank("Awesome Lock", mss.awesomeMovesButton.transform, 0.5f, 0);
		mss.tryItButton = Blank("Try It", mss.awesomeMovesButton.transform, -0.5f, 0);
		mss.awesomeMovesBalance = Tex("Awesome Moves Beam");
		mss.awesomeMovesVault = Tex("Awesome Moves Vault");
		mss.awesomeMovesTrampoline = Tex("Awesome Moves Trampoline");
		mss.awesomeMovesRhythmic = Tex("Awesome Moves Rhythmic");
		mss.awesomeMovesFloor = Tex("Awesome Moves Floor");
		mss.awesomeMovesUneven = Tex("Awesome Moves Bars");
		Button("Mode Back", modes, -6, -4, mss, "BackButtonClicked");

		// Store: each tab's rows, in the order the store lists them.
		var store = Obj("Store Screen", null, 0, -20).transform;
		// The store sits at (0,-20), below the main screen.
		var ss = Add<StoreScript>(store.gameObject);
		// The list starts at the screen's left edge and shows four rows; Next, below its right end, scrolls the rest into view.
		ss.itemScrollList = Add<UIScrollList>(Obj("Item List", store, -7.5f, 0));
		// With a 14-unit viewable width and 3.5-unit spacing, 14 / 3.5 gives the four rows in
		// view. The list's x of -7.5 is the left edge of the 15-unit view.
		ss.itemScrollList.itemSpacing = 3.5f;
		ss.itemScrollList.viewableWidth = 14;
		var rowPrefab = StoreRow();
		// All six tabs share one row prefab.
		ss.vaultStoreItemPrefab = ss.trampolineStoreItemPrefab = ss.beamBalanceStoreItemPrefab = rowPrefab;
		ss.floorStoreItemPrefab = ss.rhythmicStoreItemPrefab = ss.barStoreItemPrefab = rowPrefab;
		// Each tab lists its purchases in this order. DanceMyMusic appears under both Floor and
		// Rhythmic, and UnlockAllPlayers appears under Vault.
		ss.vaultInAppType = new[] { InAppType.VaultUnlockAllMoves, InAppType.VaultBoostJump, InAppType.VaultKidsMode, InAppType.VaultSpeedBoost, InAppType.UnlockAllPlayers };
		ss.trampolineInAppType = new[] { InAppType.TrampolineUnlockAllMoves, InAppType.TrampolinePerfectLanding, InAppType.TrampolineEndlessMode, InAppType.TrampolineBoostJump, InAppType.TrampolineAutoCenter };
		ss.beamBalanceInAppType = new[] { InAppType.BeamBalanceUnlockAllMoves, InAppType.BeamBalancePerfectLanding, InAppType.BeamBalanceEndlessMode, InAppType.BeamBalanceBetterBalance };
		ss.floorInAppType = new[] { InAppType.FloorAdvancedTricks, InAppType.FloorPerfectStop, InAppType.FloorEndlessMode, InAppType.DanceMyMusic };
		ss.rhythmicInAppType = new[] { InAppType.RhythmicAdvancedTricks, InAppType.RhythmicEndlessMode, InAppType.DanceMyMusic };
		ss.barInAppType = new[] { InAppType.BarAdvancedTricks, InAppType.BarPerfectLanding, InAppType.BarAutoSpin, InAppType.BarEndlessMode };
		var tabs = Add<StoreButtons>(Obj("Store Tabs", store, 0, 4));
		// Tabs run from x -5 to 5 in steps of 2.
		tabs.vaultButton = Button("Vault Tab", tabs.transform, -5, 0, tabs, "VaultButtonClicked");
		tabs.trampolineButton = Button("Trampoline Tab", tabs.transform, -3, 0, tabs, "TrampolineButtonClicked");
		tabs.beamBalanceButton = Button("Beam Balance Tab", tabs.transform, -1, 0, tabs, "BeamBalanceButtonClicked");
		tabs.floorButton = Button("Floor Tab", tabs.transform, 1, 0, tabs, "FloorButtonClicked");
		tabs.rhythmicButton = Button("Rhythmic Tab", tabs.transform, 3, 0, tabs, "RhythmicButtonClicked");
		tabs.barButton = Button("Bar Tab", tabs.transform, 5, 0, tabs, "BarButtonClicked");
		Button("Next", store, 7, -2.5f, ss, "NextButtonClicked");
		var buyAll = Add<BuyAllScript>(Obj("Buy All Script", store));
		buyAll.unlockAllButton = Button("Buy All", store, 5, -4, buyAll, "UnlockAllButtonClicked").gameObject;
		// The back button is wired to an InAppScreenScript on its own object.
		Button("Store Back", store, -6, -4, Add<InAppScreenScript>(Obj("In App Screen", store)), "BackButtonClicked");

		// Settings
		var settings = Obj("Settings Screen", null, 30, -20).transform;
		// Settings sits at (30,-20).
		var sss = Add<SettingScreenScript>(settings.gameObject);
		sss.restoreButton = Button("Restore", settings, 0, -2, sss, "RestoreAllPurchasesClicked").gameObject;
		Button("Settings Back", settings, -6, -4, sss, "BackButtonClicked");
		var audio = Add<AudioSettings>(Obj("Audio Settings", settings));
		// Sound and Music use UIStateToggleBtn, whose state number Program.Show prints.
		audio.soundButton = Button<UIStateToggleBtn>("Sound", settings, -2, 1, audio, "SoundONOFFButtonClicked");
		audio.musicButton = Button<UIStateToggleBtn>("Music", settings, 2, 1, audio, "MusicONOFFButtonClicked");
		audio.soundText = Text("Sound Text", settings, -2, 0);
		audio.musicText = Text("Music Text", settings, 2, 0);
	}

	/// <summary>The store row prefab: a list button whose child script starts the row's purchase.</summary>
	static GameObject StoreRow()
	{
		// Store rows are list buttons, which the scroll list lays out.
		var row = Add<UIListButton>(Quad("Store Row", null, 0, 0, 2, 3));
		// The purchase script sits on a child object, and pressing the row calls its
		// BuyButtonClicked.
		var script = Add<StoreItemScript>(Obj("StoreItemScript", row.transform));
		row.scriptWithMethodToInvoke = script;
		row.methodToInvoke = "BuyButtonClicked";
		script.imageRenderer = Add<MeshRenderer>(Obj("Image", row.transform));
		// Six textures, "Store Item 0" to "Store Item 5", go into the field as it is named.
		script.textuers = Enumerable.Range(0, 6).Select(i => Tex("Store Item " + i)).ToArray();
		script.lockImage = Obj("Lock", row.transform, 0.5f, 0.5f);
		Add<MeshRenderer>(script.lockImage);
		// The buy sprite has two single-frame clips, Buy first and Owned second.
		Sprite(Obj("Buy", row.transform, 0, -1), Clip("Buy", 1), Clip("Owned", 1));
		return Engine.MakePrefab(row.gameObject);
	}
}
