// Scene builder for "UnEven Bar": the two bars and their handles, the floor, the spin meter, the HUD and the shared event parts.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void UnEvenBarPlayer(GameObject root)
	{
		Add<PlayerUnEvenBar>(root);
		Add<SwitchBars>(root);
		// Kinematic until the dismount: the gymnast hangs on the bar, and only the flight falls.
		Add<Rigidbody>(root).isKinematic = true;
		// The box hangs below the grip: at the right handle (y 0.5) its bottom is at -1, 2.5 above the floor,
		// so the flight lasts longer than the tutorial's 1.5 s before its land hint.
		var box = Add<BoxCollider>(root);
		box.center = new Vector3(0, -0.75f, 0);
		box.size = new Vector3(0.5f, 1.5f, 1);
		Add<PlayerSpin>(root.transform.Find("Empty").gameObject);
	}

	static void UnEvenBar()
	{
		var e = SharedParts(3.2f, -3, 0);
		var follow = Add<CameraFollowUnevenBar>(e.main.gameObject);
		follow.followSpeed = 2;
		follow.minX = -7; follow.maxX = 0; follow.minY = -1; follow.maxY = 1;

		// The left handle lies to +x of the right one: a drag toward +x moves to the left bar, as the code reads swipes.
		Obj("Bar Handle Right", null, -3, 0.5f);
		Obj("Bar Handle Left", null, -0.5f, 1.5f);
		Blank("Bar", null, -1.75f, 1);
		Add<BoxCollider>(Obj("Floor", null, 0, -4)).size = new Vector3(40, 1, 4);

		var gui = Add<UnEvenBarGUI>(Obj("UnEven Bar GUI", e.hud));
		var spin = Button("Spin Button", e.hud, 5.5f, -3.5f, gui, "SpinButtonClicked");
		gui.spinButton = spin.gameObject;
		// The tutorial wakes first: its Awake turns the tutorial on for a first play.
		var tutorial = Add<TutorialUnEvenBar>(Obj("Tutorial", e.hud, 0, 0, 0.5f));
		Add<BoxCollider>(tutorial.gameObject).size = new Vector3(15, 10, 0.1f);
		tutorial.instructionStuffs = Obj("Instruction", tutorial.transform, 0, 1).transform;
		tutorial.instructionText = Text("Instruction Text", tutorial.instructionStuffs, 0, 0);
		tutorial.timeHand = Blank("Time Hand", tutorial.transform, 2, 3.5f);
		tutorial.spinHand = Blank("Spin Hand", tutorial.transform, 5.5f, -2.5f);
		tutorial.clockHand = Blank("Clock Hand", tutorial.transform, -5, 2);
		tutorial.landHand = Blank("Land Hand", tutorial.transform, -5.5f, -0.5f);
		tutorial.spinButton = spin;
		MediaPlayer(e.hud);

		var land = Button("Land Button", e.hud, -5.5f, -1.5f, null, "");
		Add<LandButtonBar>(land.gameObject);
		gui.landButton = land.gameObject;
		gui.scoreText = Text("Score", e.hud, -5, 4.3f);
		gui.swipeUpStartArrow = Blank("Swipe Up Arrow", e.hud, 0, 0);
		gui.swipeRightArrow = Blank("Swipe Right Arrow", e.hud, 0, 1);
		gui.swipeRightDismountArrow = Blank("Dismount Arrow", e.hud, 0, 2);
		gui.arrows = new[] { gui.swipeRightArrow, gui.swipeRightDismountArrow };
		gui.endlessModeDismountButton = Button("Dismount Button", e.hud, 3.5f, -2.5f, gui, "DismountButtonClicked").gameObject;

		var clock = Add<BarTimeManager>(Obj("Clock", e.hud, -5, 2));
		clock.timeText = Text("Time", e.hud, 2, 4.3f);
		clock.arrow = Blank("Time Arrow", e.hud, 1, 4.3f).renderer;
		var meter = Add<SpinMeter>(clock.gameObject);
		meter.backImage = Blank("Meter Back", meter.transform, 0, 0).transform;
		meter.image1 = Blank("Meter Window 1", meter.transform, 0, 0).transform;
		meter.image2 = Blank("Meter Window 2", meter.transform, 0, 0).transform;
		meter.handle = Blank("Handle", meter.transform, 0, 0).transform;

		// Stunts 1-2 are free; the lock in front of 3-7 stays until the tricks are bought.
		var stunts = Add<BarStuntButtons>(Obj("Stunt Buttons", e.hud, 0, -4));
		for (int n = 1; n <= 7; n++) Button("Stunt " + n, stunts.transform, -4 + 1.2f * (n - 1), 0, stunts, "Stunt" + n + "ButtonClicked");
		stunts.lockedStuffs = Obj("Stunts Lock", stunts.transform, 0, 0, -0.5f);
		Button("Unlock Stunts", stunts.lockedStuffs.transform, 0.8f, 0, stunts, "UnlockStuntsButtonClicked").GetComponent<BoxCollider>().size = new Vector3(6, 1, 1);

		var controller = Add<UnEvenBarGameController>(Obj("Bar Controller"));
		controller.players = PlayerPrefabs(UnEvenBarPlayer, new[] { "Jump", "Move On Bar", "Landing", "Crash Landing" }.Select(n => Clip(n, 4, 10))
			.Concat(Enumerable.Range(1, 7).Select(n => Clip("Stunt " + n, 6, 10))).ToArray());
		Add<UnEvenBarScoreManager>(controller.gameObject);
		SparkPrefabs();

		// Half a world unit: the default of 14 is wider than the screen.
		var swipe = Obj("Swipe Detector", e.hud, 0, 0, 1);
		Add<BoxCollider>(swipe).size = new Vector3(15, 10, 0.1f);
		Set(Add<SwipeDetectorUnEvenBar>(swipe), "minSwipeDist", 0.5f);
	}
}
