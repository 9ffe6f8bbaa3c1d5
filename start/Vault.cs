// Scene builder for "Spring Board" (Vault): run-up, springboard, saddle and floor, the HUD and the shared event parts.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Clips of the gymnast's sprite; finite ones end so that a stunt or a landing can follow.</summary>
	static SpriteAnimation[] RunUpClips()
	{
		return new[]
		{
			Clip("Run", 8, 10, -1), Clip("Long Jump", 6, 12), Clip("Spring Standing", 2, 10), Clip("Jump", 3, 10),
			Clip("Free Fall", 1, 10), Clip("Rotate", 6, 12), Clip("Tuck", 6, 12), Clip("Twist", 6, 12),
			Clip("Stretch", 6, 12), Clip("Wide Leg", 6, 12), Clip("Landing", 3, 10), Clip("Crash Landing", 3, 10),
			Clip("Jump Trampoline", 3, 10),
		};
	}

	/// <summary>The run-up gymnast of Vault and Beam: tap-to-run, the jump chain and the stunts.</summary>
	static void RunUpPlayer(GameObject root)
	{
		Add<PlayerScript>(root);
		Add<PlayerSpeedController>(root);
		// A zero-time initial rotation would snap; half a second turns the gymnast as the other legs do.
		Add<JumpScript>(root).timeForInitialRotation = 0.5f;
		Add<AnimationCommander>(root);
		Add<StuntScript>(root);
		// Mass 0.4: the tutorial's fixed take-off must fly long enough (over 1.25 s after the apex) for its land hint.
		var body = Add<Rigidbody>(root);
		body.mass = 0.4f;
		body.isKinematic = true;
		// Feet 0.8 below the root: standing at y -2.85 on a floor whose top is -3.65.
		Add<BoxCollider>(root).size = new Vector3(0.8f, 1.6f, 1);
	}

	static void Vault()
	{
		var e = FollowedEvent(4);
		Add<GUICameraScript>(GameObject.Find("GUI Camera"));

		// Run toward -x from 2.5: the window (-8, -3) is wider than the tutorial's 2.8 + one 0.1 s poll at full speed.
		RunUpArea(-5.5f, -9, -13);
		var pad = Obj("Jump Pad", null, -9.75f, -2.85f);
		var padBox = Add<BoxCollider>(pad);
		padBox.size = new Vector3(2, 1, 1);
		padBox.isTrigger = true;
		Sprite(pad, Clip("PressEffect", 3, 10));
		Add<JumpPadScript>(pad);
		// The floor's top is at -3.65 and it reaches -190: the longest boosted flight lands near -110.
		Add<BoxCollider>(Obj("Floor", null, -90, -4.15f)).size = new Vector3(200, 1, 10);

		var prefabs = SparkPrefabs();
		prefabs.playerPrefabs = PlayerPrefabs(RunUpPlayer, RunUpClips());
		Add<VaultGameController>(Obj("Vault Controller"));
		Add<VaultScoreManager>(Obj("Vault Score"));
		Add<CheckForFoul>(Obj("Foul Check"));

		var gui = Add<SpringBoardGUI>(Obj("Spring Board GUI", e.hud));
		gui.attemptText = Text("Attempt", e.hud, 0, 4.3f);
		gui.scoreText = Text("Score", e.hud, -6, 4.3f);
		gui.speedBar = Add<UISlider>(Blank("Speed Bar", e.hud, -6, 3.5f));
		gui.runButton = Button("Run Button", e.hud, -5.5f, -3.5f, gui, "RunButtonClicked");
		gui.handJumpButton = Button("Hand Jump Button", e.hud, 5.5f, -3.5f, gui, "HandJumpButtonClicked");
		gui.normalJumpButton = Button("Normal Jump Button", e.hud, 3.5f, -3.5f, gui, "NormalJumpButtonClicked");
		gui.landButton = LandingButton(e);

		StuntPanel(e, 6, 0);
		SwipeArea<SwipeDetector>(e);
		TutorialObject(e.hud);
	}

	/// <summary>The event scene with the gameplay camera following the gymnast and zooming with her speed and height.</summary>
	static EventScene FollowedEvent(float size)
	{
		var e = SharedParts(size, 0, 0);
		// A speed of 5 keeps her in view; the zoom factor is the one the zoom script's comment names.
		Add<CameraFollowScript>(e.main.gameObject).followSpeed = 5;
		var zoom = Add<ZoomCameraScript>(e.main.gameObject);
		zoom.zoomSpeed = 2;
		zoom.zoomFactor = 2;
		return e;
	}

	/// <summary>The take-off window (5 wide around areaX), the springboard 1.5 long from springX, and the saddle.</summary>
	static void RunUpArea(float areaX, float springX, float saddleX)
	{
		var area = Obj("Jumping Area", null, areaX, -2.85f);
		area.transform.localScale = new Vector3(5, 1, 1);
		Obj("Jump Start", area.transform, 0.5f, 0);
		Obj("Jump End", area.transform, -0.5f, 0);
		Obj("Spring Start", null, springX, -2.85f);
		Obj("Spring End", null, springX - 1.5f, -2.85f);
		Sprite(Obj("Spring Board Image", null, springX - 0.75f, -3.2f), Clip("Press", 3, 10));
		Blank("Saddle", null, saddleX, -1.5f);
	}

	/// <summary>The advanced stunt buttons, locked until their purchase.</summary>
	static StuntButtonsPanelScript StuntPanel(EventScene e, float x, float y)
	{
		var panel = Add<StuntButtonsPanelScript>(Obj("Stunt Panel", e.hud, x, y));
		panel.stuntButtons = new[]
		{
			Button("Tuck Flip", panel.transform, 0, 2, panel, "TuckFlipButtonClicked"),
			Button("Twist Flip", panel.transform, 0, 1, panel, "TwistFlipButtonClicked"),
			Button("Stretch Flip", panel.transform, 0, 0, panel, "StretchFlipButtonClicked"),
			Button("Wide Leg Flip", panel.transform, 0, -1, panel, "WideLegFlipButtonClicked"),
			Button("Rotate", panel.transform, 0, -2, panel, "RotateButtonClicked"),
		};
		panel.twistFlipButton = panel.stuntButtons[1].gameObject;
		panel.rotateButton = panel.stuntButtons[4].gameObject;
		panel.stuntsLockButton = Button("Stunts Lock", panel.transform, -1, 0, panel, "UnlockStuntsButtonClicked").gameObject;
		return panel;
	}

	/// <summary>"Landing Button": held through the floor contact; wired to the HUD as the scene held it.</summary>
	static UIButton LandingButton(EventScene e)
	{
		var land = Button("Landing Button", e.hud, -5.5f, -1.5f, null, "");
		Add<LandButtonScript>(land.gameObject);
		e.ui.landButton = land;
		return land;
	}

	/// <summary>A collider over the whole screen that turns a press and release into a swipe.</summary>
	static T SwipeArea<T>(EventScene e) where T : MonoBehaviour
	{
		var area = Obj("Swipe Detector", e.hud, 0, 0, 1);
		Add<BoxCollider>(area).size = new Vector3(15, 10, 0.1f);
		var swipe = Add<T>(area);
		// One world unit: the default of 14 is wider than the screen, so no swipe would ever count.
		Set(swipe, "minSwipeDist", 1f);
		return swipe;
	}
}
