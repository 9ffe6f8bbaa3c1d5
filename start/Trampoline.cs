// Scene builder for "Trampoline": the bed, the green jump window, tilt steering, the HUD and the shared event parts.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Clips of the trampoline and beam gymnast: "Jump Trampoline" and "Free Fall" at 10 and 11, the clips a contact may interrupt.
	/// "Balanced" and "Balance" are restarted every step on the beam, so they are still poses of one frame.
	/// </summary>
	static SpriteAnimation[] AirClips()
	{
		return new[]
		{
			Clip("Run", 8, 10, -1), Clip("Jump", 3, 10), Clip("Rotate", 6, 12), Clip("Tuck", 6, 12), Clip("Twist", 6, 12),
			Clip("Stretch", 6, 12), Clip("Wide Leg", 6, 12), Clip("Landing", 3, 10), Clip("Crash Landing", 3, 10),
			Clip("Balanced", 1), Clip("Jump Trampoline", 3, 12), Clip("Free Fall", 1, 10), Clip("Balance", 1),
			Clip("Long Jump", 6, 12), Clip("Spring Standing", 2, 10),
		};
	}

	/// <summary>The media player the tutorials hide; it hides itself at Start.</summary>
	static void MediaPlayer(Transform hud)
	{
		var player = Add<RhythmicMediaPlayer>(Obj("Media Player", hud, -5, 2));
		player.lockSign = Blank("Music Lock", player.transform, 0.5f, 0);
		player.musicButton = Button("Music Button", player.transform, 0, 0, player, "MusicButtonClicked").gameObject;
		var screen = Obj("Music Purchase Screen");
		var purchase = Add<PurchaseMusicScreen>(screen);
		Button("Music Buy", screen.transform, 2, -3, purchase, "BuyButtonClicked");
		Button("Music Close", screen.transform, -4, -4, purchase, "CloseButtonClicked");
		player.dancePurchaseScreenPrefab = Engine.MakePrefab(screen);
	}

	/// <summary>The trampoline and beam gymnast: the run-up gymnast, lighter-built.</summary>
	static void LightPlayer(GameObject root)
	{
		// The run-up gymnast's mass 0.4 on the beam: the tutorial's dismount impulse then flies long enough after its apex
		// (over 1.2 s) for the land hint to come in the air, and the mount hop (-2.1, 4.2) lands on the beam at x -11.5.
		RunUpPlayer(root);
		// Half a unit below the pivot: resting at y -2.1 on a bed whose top is -2.6, or on the beam's top at -1.45.
		root.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1, 1);
	}

	static void Trampoline()
	{
		var e = FollowedEvent(3);

		// The tutorials start first, so that the controller's Start reads the tutorial flag they set.
		var jump = Button("Jump Button", e.hud, 5.5f, -3.5f, null, "JumpButtonClicked");
		var tutorial = TutorialObject(e.hud);
		var tramp = Add<TrampolineTutorial>(tutorial.gameObject);
		tramp.jumpButton = jump;
		tramp.jumpHand = tutorial.jumpHand;
		tramp.landHand = tutorial.landHand;
		tramp.swipeUpArrowSign = tutorial.swipeUpArrowSign;
		tramp.instructionBack = tutorial.instructionBack;
		tramp.instructionText = tutorial.instructionText;
		MediaPlayer(e.hud);

		// The bed: its top at -2.6 under the resting gymnast, and wide enough to catch a landing off the trampoline.
		Add<BoxCollider>(Obj("Floor", null, 0, -3.1f)).size = new Vector3(60, 1, 10);
		var grid = Blank("Grid", null, 0, -2.6f);
		var stretched = Blank("Grid Stretched", null, 0, -2.8f);
		// The green window: she overlaps it while her pivot is within 1 unit above her resting height.
		var window = Obj("Jump Window", null, 0, -2.1f);
		var box = Add<BoxCollider>(window);
		box.size = new Vector3(60, 1, 10);
		box.isTrigger = true;
		Add<JumpHeightCollider>(window);
		var green = Blank("Jump Green", e.hud, 4, -2.5f);

		var prefabs = SparkPrefabs();
		// Mass 1 on the trampoline: a trick's push of up to 0.8 stays small.
		prefabs.playerPrefabs = PlayerPrefabs(root => { LightPlayer(root); root.GetComponent<Rigidbody>().mass = 1; }, AirClips());
		Add<TrampolineScoreManager>(Obj("Trampoline Score"));
		Add<TiltObject>(Obj("Tilt"));

		var gui = Add<TrampolineGUI>(Obj("Trampoline GUI", e.hud));
		gui.jumpButton = jump;
		jump.scriptWithMethodToInvoke = gui;
		gui.landButton = LandingButton(e);
		gui.heightBar = Add<UISlider>(Blank("Height Bar", e.hud, -6.5f, 0));
		gui.infoText = Blank("Info", e.hud, 0, 2);
		gui.scoreLabel = Text("Score Label", e.hud, -6, 4.3f, "Score");
		gui.scoreText = Text("Score", e.hud, -5, 4.3f);

		var controller = Add<TrampolineGameController>(Obj("Trampoline Controller"));
		controller.trampolineGUI = gui;
		controller.jumpButton = jump;
		controller.jumpGreenObject = green;
		controller.jumpTextCount = Text("Jump Count", e.hud, 0, 4.3f);
		controller.grid = grid;
		controller.gridStretched = stretched;
		// The trampoline spans x -2..2: a landing beyond is off the bed.
		controller.startPos = Obj("Trampoline Start", null, 2, -2.1f).transform;
		controller.endPos = Obj("Trampoline End", null, -2, -2.1f).transform;

		StuntPanel(e, 6, 0);
		SwipeArea<SwipeDetector>(e);
	}
}
