// Scene builder for "Beam Balance": the run-up and springboard of the Vault, the beam, the balance meter, the clock and the shared event parts.
using UnityEngine;

public static partial class Scenes
{
	static void BeamBalance()
	{
		var e = FollowedEvent(3);

		// The tutorials start first, so that the controller's Start reads the tutorial flag they set.
		var tutorial = TutorialObject(e.hud);
		var beamTutorial = Add<BeamBalanceTutorial>(tutorial.gameObject);
		beamTutorial.runHand = tutorial.runHand;
		beamTutorial.jumpHand = tutorial.jumpHand;
		beamTutorial.landHand = tutorial.landHand;
		beamTutorial.swipeUpArrowSign = tutorial.swipeUpArrowSign;
		beamTutorial.instructionBack = tutorial.instructionBack;
		beamTutorial.instructionText = tutorial.instructionText;
		beamTutorial.arrow = Blank("Time Arrow", e.hud, 1, 4.3f).renderer;
		MediaPlayer(e.hud);

		// Run toward -x from 2.5 (feet on the floor top at -3.35); the window (-6, -1) leaves room for the tutorial's freeze.
		RunUpArea(-3.5f, -7, -9.5f);
		Add<BoxCollider>(Obj("Floor", null, -45, -3.85f)).size = new Vector3(110, 1, 10);
		// The beam spans x -37..-9 with its top at -1.45, just above her feet where the springboard leaves her (-1.5).
		var beam = Add<BoxCollider>(Obj("Beam", null, -23, -1.7f));
		beam.size = new Vector3(28, 0.5f, 10);

		var prefabs = SparkPrefabs();
		prefabs.playerPrefabs = PlayerPrefabs(LightPlayer, AirClips());
		Add<VaultGameController>(Obj("Vault Controller"));
		Add<BeamBalanceScoreManager>(Obj("Beam Score"));
		Add<CheckForFoul>(Obj("Foul Check"));
		Add<MovementOnBeam>(Obj("Movement On Beam"));

		var gui = Add<BeamBalanceGUI>(Obj("Beam Balance GUI", e.hud));
		gui.attemptText = Text("Attempt", e.hud, 0, 4.3f);
		gui.scoreLabel = Text("Score Label", e.hud, -6, 4.3f, "Score");
		gui.scoreText = Text("Score", e.hud, -5, 4.3f);
		gui.timeText = Text("Time", e.hud, 2, 4.3f);
		gui.swipeUpText = Blank("Swipe Up Text", e.hud, 0, 2);
		gui.runButton = Button("Run Button", e.hud, -5.5f, -3.5f, gui, "RunButtonClicked");
		gui.handJumpButton = Button("Hand Jump Button", e.hud, 5.5f, -3.5f, gui, "HandJumpButtonClicked");
		gui.normalJumpButton = Button("Normal Jump Button", e.hud, 3.5f, -3.5f, gui, "");
		gui.jumpButton = Button("Jump Button", e.hud, 4.5f, -2.5f, gui, "");
		gui.landButton = LandingButton(e);

		var meter = Add<BalanceMeter>(Obj("Balance Meter", e.hud, -3, 1));
		meter.beamCollider = beam;
		gui.balanceBar = Add<UISlider>(Blank("Balance Bar", meter.transform, 0, 1));
		Button("Balance Button", meter.transform, 0, -1.5f, meter, "BalanceButtonClicked");
		var clock = Add<BBTimeManager>(Obj("Clock"));
		clock.timeText = gui.timeText;
		clock.arrow = beamTutorial.arrow;

		var controller = Add<BeamBalanceGameController>(Obj("Beam Controller"));
		controller.balanceMeter = meter;
		controller.beamBalanceGUI = gui;
		controller.jumpButton = gui.jumpButton;
		controller.beamCollider = beam;
		// Landing between -37.5 and -9 counts as on the beam; a jump from (-40, -36) is the dismount.
		controller.startPos = Obj("Beam Start", null, -9, -1.45f).transform;
		controller.endPos = Obj("Beam End", null, -37.5f, -1.45f).transform;
		controller.beamJumpPos = Obj("Dismount Start", null, -36, -1.45f).transform;
		controller.beamEndPos = Obj("Dismount End", null, -40, -1.45f).transform;
		meter.gameController = gui.gameController = controller;

		StuntPanel(e, 6, 0);
		SwipeArea<SwipeDetector>(e);
	}
}
