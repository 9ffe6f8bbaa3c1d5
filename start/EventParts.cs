// Scene builders' shared parts of the six event scenes: cameras, HUD singletons, fader, sounds, pause popup, score screen, retry, podium and purchase prompt.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>What an event builder wires further: the gameplay camera, the HUD parent and the HUD controller.</summary>
	public class EventScene
	{
		/// <summary>
		/// The gameplay camera that SharedParts creates at the caller's position and size; FloorMat
		/// adds CameraFollowFloor to its object and Rhythmic later narrows that script's limits.
		/// </summary>
		public Camera main;
		/// <summary>
		/// Parent of every HUD part: event builders pass it as the parent of their texts, buttons,
		/// tutorials and media player.
		/// </summary>
		public Transform hud;
		/// <summary>
		/// The HUD controller on "Game UI". It holds the pause popup prefab, and GamePlayGUI is
		/// added to the same object.
		/// </summary>
		public GameUIController ui;
	}

	static readonly string[] stuntSoundNames = { "Normal Stunt", "Flip Stunt" };

	/// <summary>
	/// The parts every event scene holds. The HUD hangs under "GUI Camera Object", far from the play area,
	/// so each camera shows one of them; a third camera looks at (-40,40), where the popups place themselves.
	/// </summary>
	static EventScene SharedParts(float mainSize, float mainX, float mainY)
	{
		var e = new EventScene();
		e.main = Cam("Main Camera", mainX, mainY, mainSize, "MainCamera");
		var guiObject = Obj("GUI Camera Object", null, 100, 0);
		// The GUI camera is a child placed 10 units back on z from the HUD object, so it faces the
		// HUD plane. Depth 1 draws it after lower-depth cameras, and Program.Cameras tries higher
		// depths first when resolving presses.
		var guiCam = Add<Camera>(Obj("GUI Camera", guiObject.transform, 0, 0, -10));
		guiCam.orthographicSize = 5;
		guiCam.depth = 1;
		// The popup camera has the highest depth set here (2), so popups at (-40,40) draw over the
		// HUD and scripted presses test this camera first.
		Cam("Popup Camera", -40, 40, 5).depth = 2;
		e.hud = guiObject.transform;

		// The fader sits 11 units in front of the GUI camera, one unit beyond the HUD plane at 10.
		var fader = Obj("Fader", guiCam.transform, 0, 0, 11);
		Add<MeshRenderer>(fader);
		Add<UIPanel>(fader);
		Add<FaderScript>(fader);

		var manager = Obj("Game Manager");
		Add<GameStatsManager>(manager);
		Add<GameConnection>(manager);
		Add<AndroidEscapeButton>(manager);
		var sounds = Add<SoundFxManager>(Obj("Sound FX"));
		// Reflection fills every public AudioSource field of SoundFxManager with a child object
		// named after the field, so a new AudioSource field gets its source without a change here.
		foreach (var f in typeof(SoundFxManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			f.SetValue(sounds, Sound(Obj(f.Name, sounds.transform)));
		// The stunt sound fields are AudioSource arrays, so the type filter above skips them; each
		// gets a single source here.
		sounds.normalStuntSounds = new[] { Sound(Obj("Normal Stunt", sounds.transform)) };
		sounds.flipStuntSounds = new[] { Sound(Obj("Flip Stunt", sounds.transform)) };

		e.ui = Add<GameUIController>(Obj("Game UI", e.hud));
		e.ui.pauseScreenPopup = PausePrefab();
		Button("Pause Button", e.hud, 6.5f, 4.3f, e.ui, "PauseButtonClicked");
		// GamePlayGUI shares the object with GameUIController. The score screen prefab it receives
		// carries the retry, podium and purchase prefabs nested inside it.
		Add<GamePlayGUI>(e.ui.gameObject).scorePopupPrefab = ScoreScreenPrefab();

		var tutorialButton = Add<TutorialButtonScript>(Obj("Tutorial Toggle", e.hud));
		Button("Tutorial Button", e.hud, 5.5f, 4.3f, tutorialButton, "TutorialButtonClicked");
		// Both indicators sit at the same point, just below the Tutorial Button at y 4.3.
		tutorialButton.tutorialOnIndicator1 = Blank("Tutorial On", e.hud, 5.5f, 3.6f);
		tutorialButton.tutorialOffIndicator1 = Blank("Tutorial Off", e.hud, 5.5f, 3.6f);
		return e;
	}

	/// <summary>GamePrefabs with the spark every stunt leaves (a blank object); event builders add the players where it spawns them.</summary>
	static GamePrefabs SparkPrefabs()
	{
		var prefabs = Add<GamePrefabs>(Obj("Game Prefabs"));
		// The spark is an empty object made into a prefab. Floor and Rhythmic call this only for
		// the object it adds and drop the return value.
		prefabs.oneShotSparkParticle = Engine.MakePrefab(Obj("Spark"));
		return prefabs;
	}

	/// <summary>The object of TutorialScript (Vault, Trampoline, Beam): it must exist even when the tutorial is off.</summary>
	static TutorialScript TutorialObject(Transform hud)
	{
		var t = Add<TutorialScript>(Obj("Tutorial", hud));
		// The hands sit near the buttons they point at: run at the lower left, jump at the lower
		// right, land above jump.
		t.runHand = Blank("Run Hand", t.transform, -5, -3);
		t.jumpHand = Blank("Jump Hand", t.transform, 5, -3);
		t.landHand = Blank("Land Hand", t.transform, 5, -1);
		t.swipeUpArrowSign = Blank("Swipe Arrow", t.transform, 0, 0);
		t.instructionBack = Blank("Instruction Back", t.transform, 0, 3);
		// The instruction text is a child of its backing, so moving the backing carries the text
		// with it.
		t.instructionText = Text("Instruction", t.instructionBack.transform, 0, 0);
		t.tutorialBackImage = Blank("Tutorial Back", t.transform, 0, 0);
		t.tutorialText = Blank("Tutorial Text", t.transform, 0, 0);
		return t;
	}

	/// <summary>The gymnast as GamePrefabs instantiates her: a root with the given scripts and a sprite at "Empty/Image".</summary>
	static GameObject[] PlayerPrefabs(System.Action<GameObject> fill, params SpriteAnimation[] clips)
	{
		// One prefab is built for each index 0..5 of Game.playerNames, so that array needs at
		// least six names or the lookup throws.
		return Enumerable.Range(0, 6).Select(i =>
		{
			var root = Obj(Game.playerNames[i]);
			root.tag = "Player";
			var image = Obj("Image", Obj("Empty", root.transform).transform);
			// Each player gets new SpriteAnimation copies of the clips, so the six prefabs share
			// no clip objects.
			Sprite(image, clips.Select(c => new SpriteAnimation(c.name, c.frameCount, c.framerate, c.loopCycles)).ToArray());
			// The caller's scripts are added before MakePrefab, so they become part of the prefab
			// that is later instantiated.
			fill(root);
			return Engine.MakePrefab(root);
		}).ToArray();
	}

	static GameObject PausePrefab()
	{
		var pause = Obj("Pause Screen");
		var script = Add<PauseScreenScript>(pause);
		// The four buttons are stacked 1.5 units apart, from y 2 down to -2.5, and each is routed
		// to a PauseScreenScript method.
		Button("Pause Continue", pause.transform, 0, 2, script, "ContinueButtonClicked");
		Button("Pause Restart", pause.transform, 0, 0.5f, script, "RestartButtonClicked");
		Button("Pause Main Menu", pause.transform, 0, -1, script, "MainMenuButtonClicked");
		Button("Pause Store", pause.transform, 0, -2.5f, script, "StoreButtonClicked");
		return Engine.MakePrefab(pause);
	}

	static GameObject ScoreScreenPrefab()
	{
		var screen = Obj("Score Screen");
		var s = Add<ScoreScreen>(screen);
		// Rows for attempts 1 and 2, at y 1 and -0.5.
		s.item1 = ScoreRow(screen.transform, 1, 1);
		s.item2 = ScoreRow(screen.transform, 2, -0.5f);
		// One single-frame clip per GameType name. Enum.GetNames returns names in value order, so
		// each clip's index equals its enum value.
		s.gameIcon = Sprite(Obj("Game Icon", screen.transform, -5, 3), System.Enum.GetNames(typeof(Game.GameType)).Select(n => Clip(n, 1)).ToArray());
		s.playerName = Text("Player Name", screen.transform, 0, 3.5f);
		s.averageText = Text("Average", screen.transform, 2, -2.5f);
		Button("Score Continue", screen.transform, 5, -4, s, "ContinueButtonClicked");
		// The retry and podium prefabs hang off the score screen, so this one call builds the
		// whole end-of-event chain down to the purchase prompt.
		s.retryScreen = RetryPrefab();
		s.podiumPrefab = PodiumPrefab();
		return Engine.MakePrefab(screen);
	}

	static ScoreItem ScoreRow(Transform parent, int number, float y)
	{
		var item = Add<ScoreItem>(Obj("Attempt " + number, parent, 0, y));
		item.number = number;
		// The difficulty, execution, penalty and total columns run from x -3 to 3 in steps of 2,
		// with the retry button at x 5.
		item.difficultyText = Text("Difficulty " + number, item.transform, -3, 0);
		item.executionText = Text("Execution " + number, item.transform, -1, 0);
		item.penaltyText = Text("Penalty " + number, item.transform, 1, 0);
		item.totalText = Text("Total " + number, item.transform, 3, 0);
		// The retry button calls the row's own ScoreItem, which keeps the attempt number set
		// above.
		item.retryButton = Button("Retry " + number, item.transform, 5, 0, item, "RetryButtonClicked").gameObject;
		return item;
	}

	static GameObject RetryPrefab()
	{
		var retry = Obj("Retry Screen");
		var script = Add<RetryScreen>(retry);
		Button("Retry Yes", retry.transform, -2, -1, script, "YesButtonClicked");
		Button("Retry No", retry.transform, 2, -1, script, "NoButtonClicked");
		return Engine.MakePrefab(retry);
	}

	static GameObject PodiumPrefab()
	{
		var podium = Obj("Podium");
		var script = Add<PodiumScript>(podium);
		// Places are listed gold, silver, bronze. Gold is centred highest, silver sits left and
		// one unit lower, and bronze sits right and two units lower; the medal clips below follow
		// the same order.
		script.positions = new[] { Obj("Gold Place", podium.transform, 0, 0).transform, Obj("Silver Place", podium.transform, -3, -1).transform, Obj("Bronze Place", podium.transform, 3, -2).transform };
		// The podium item is built without a parent, so its prefab stays separate from the
		// podium's.
		var item = Add<PodiumPlayerItem>(Obj("Podium Item"));
		// Each item carries one clip per player name.
		item.playerImage = Sprite(Obj("Image", item.transform), Game.playerNames.Select(n => Clip(n, 1)).ToArray());
		item.playerName = Text("Name", item.transform, 0, -1);
		item.scoreText = Text("Score", item.transform, 0, -1.5f);
		item.medalSprite = Sprite(Obj("Medal", item.transform, 0, 1), Clip("Gold", 1), Clip("Silver", 1), Clip("Bronze", 1));
		script.podiumItemPrefab = Engine.MakePrefab(item.gameObject);
		var gui = Add<PodiumGUI>(podium);
		Button("Podium Main Menu", podium.transform, -5, -4, gui, "MainMenuButtonClicked");
		Button("Podium Restart", podium.transform, 5, -2.5f, gui, "RestartButtonClicked");
		gui.purchaseScreenPrefab = PurchasePrefab();
		return Engine.MakePrefab(podium);
	}

	static GameObject PurchasePrefab()
	{
		var screen = Obj("Purchase Screen");
		var s = Add<AskForPurchaseScreen>(screen);
		// These two overlays get tags but no field, and both sit at the same point.
		Blank("Unlock All Try Now", screen.transform, 2, -2).tag = "UnlockAllTryNow";
		Blank("Try Now", screen.transform, 2, -2).tag = "TryNow";
		s.lockButton = Blank("Purchase Lock", screen.transform, 0, 0);
		s.imageRenderer = Add<MeshRenderer>(Obj("Offer Image", screen.transform));
		// Each offer image is a texture looked up by name; the field names are used as they stand.
		s.unlockAllGymnasts = Tex("Unlock All Gymnasts");
		s.vaultTricks = Tex("Vault Tricks");
		s.beamBalanceTricks = Tex("Beam Tricks");
		s.TrampolineTricks = Tex("Trampoline Tricks");
		s.floorTricks = Tex("Floor Tricks");
		s.rhythmicTricks = Tex("Rhythmic Tricks");
		s.unEvenBArTricks = Tex("Bar Tricks");
		s.unlockAll = Tex("Unlock All");
		Button("Purchase Buy", screen.transform, 2, -3, s, "BuyButtonClicked");
		Button("Purchase Continue", screen.transform, -4, -4, s, "ContinueButtonClicked");
		return Engine.MakePrefab(screen);
	}
}
