// Scene builders for "Floor" and "Rhythmic": the mat and its boundaries, the floor input, the stunt buttons, the clock and the shared event parts.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>What both floor scenes hold alike, for their builders to wire.</summary>
	class Mat
	{
		public EventScene e;
		public Transform panel, tutorial, instructions;
		public GameObject input, stop, unlock1, unlock2, indicatorPrefab;
		public TextMesh time, score, instructionText;
	}

	/// <summary>
	/// The mat: the clamp corners put the "left" corners on the +x edge as the movement code reads them; boundaries lie
	/// inside the reachable area, the top one at topY, clear of the spawn point (7.7, -2.4).
	/// </summary>
	static Mat FloorMat(float topY)
	{
		var m = new Mat { e = SharedParts(5, 0, 0) };
		var follow = Add<CameraFollowFloor>(m.e.main.gameObject);
		follow.followSpeed = 5;
		follow.minX = -3; follow.maxX = 3; follow.minY = -1; follow.maxY = 1;

		// The tutorial's tap-to-continue collider lies behind the HUD buttons and in front of everything else.
		m.tutorial = Obj("Tutorial", m.e.hud, 0, 0, 0.5f).transform;
		Add<BoxCollider>(m.tutorial.gameObject).size = new Vector3(15, 10, 0.1f);
		m.instructions = Obj("Instruction", m.tutorial, 0, 1).transform;
		m.instructionText = Text("Instruction Text", m.instructions, 0, 0);
		MediaPlayer(m.e.hud);

		// The floor input covers the camera's view in front of the world, so a press anywhere on the mat reaches it.
		m.input = Obj("Floor Input", m.e.main.transform, 0, 0, 9);
		Add<BoxCollider>(m.input).size = new Vector3(16, 11, 0.1f);

		var area = Add<FloorArea>(Obj("Floor Area"));
		area.leftTopCorner = Obj("Left Top", area.transform, 8, 5).transform;
		area.leftBottomCorner = Obj("Left Bottom", area.transform, 9, -4.5f).transform;
		area.rightTopCorner = Obj("Right Top", area.transform, -8.8f, 5).transform;
		area.rightBottomCorner = Obj("Right Bottom", area.transform, -9.8f, -4.5f).transform;
		Boundary("Right Boundary", 8.9f, 0, 1, 20);
		Boundary("Left Boundary", -9.3f, 0, 1.4f, 20);
		Boundary("Top Boundary", 0, topY, 20, 1);
		Boundary("Bottom Boundary", 0, -4.9f, 20, 1);

		m.time = Text("Time", m.e.hud, 2, 4.3f);
		m.score = Text("Score", m.e.hud, -5, 4.3f);
		m.indicatorPrefab = Engine.MakePrefab(Blank("Touch Indicator", null, 0, 0));
		// Stunts 1-5 are standard, 6-12 advanced; the two unlock overlays sit in front of the advanced ones until bought.
		m.panel = Obj("Stunt Buttons", m.e.hud, 0, -4).transform;
		for (int n = 1; n <= 12; n++)
		{
			var stunt = Quad("Stunt " + n, m.panel, -6 + 1.2f * (n - 1), 0);
			Add<PressReleaseButton>(stunt);
		}
		m.stop = Quad("Stop Button", m.panel, -6, 1.5f);
		m.unlock1 = Quad("Unlock 1", m.panel, 1.2f, 0, 3.6f, 1);
		m.unlock2 = Quad("Unlock 2", m.panel, 5.4f, 0, 4.8f, 1);
		m.unlock1.transform.localPosition += new Vector3(0, 0, -0.5f);
		m.unlock2.transform.localPosition += new Vector3(0, 0, -0.5f);
		return m;
	}

	static void Boundary(string name, float x, float y, float w, float h)
	{
		var b = Obj(name, null, x, y);
		b.tag = "Boundary";
		var box = Add<BoxCollider>(b);
		box.size = new Vector3(w, h, 1);
		box.isTrigger = true;
	}

	/// <summary>The gymnast of the floor scenes: moved by her script, not by physics; clips named as the stunt buttons.</summary>
	static GameObject[] MatPlayers<TPlayer, TMovement>() where TPlayer : MonoBehaviour where TMovement : MonoBehaviour
	{
		var clips = new[] { Clip("Run", 8, 10, -1), Clip("Crash Landing", 6, 12) }
			.Concat(Enumerable.Range(1, 12).Select(n => Clip("Stunt " + n, 12, 12))).ToArray();
		return PlayerPrefabs(root =>
		{
			Add<TPlayer>(root);
			Add<TMovement>(root);
			var box = Add<BoxCollider>(root);
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(0.8f, 2, 1);
			var body = Add<Rigidbody>(root);
			body.isKinematic = true;
			body.useGravity = false;
		}, clips);
	}

	static void Floor()
	{
		var m = FloorMat(6.9f);
		var tutorial = Add<TutorialFloor>(m.tutorial.gameObject);
		tutorial.instructionStuffs = m.instructions;
		tutorial.instructionText = m.instructionText;
		tutorial.timeText = m.time;
		tutorial.stuntHand = Blank("Stunt Hand", m.tutorial, 0, -3);
		tutorial.stopHand = Blank("Stop Hand", m.tutorial, -6, -2);
		tutorial.timeHand = Blank("Time Hand", m.tutorial, 2, 3.5f);
		tutorial.stuntButtons = m.panel;
		tutorial.stopButton = m.stop.transform;

		Add<TouchScript>(m.input);
		var controller = Add<FloorGameController>(Obj("Floor Controller"));
		controller.players = MatPlayers<PlayerFloor, PlayerMovementFloor>();
		Add<FloorScoreManager>(controller.gameObject);
		var gui = Add<FloorGUI>(Obj("Floor GUI", m.e.hud));
		gui.touchIndicatorPrefab = m.indicatorPrefab;
		gui.scoreText = m.score;
		Add<FloorTimeManager>(gui.gameObject).timeText = m.time;
		SparkPrefabs();

		StuntButtons<FloorStuntButtons>(m);
	}

	static void Rhythmic()
	{
		// The top boundary stays out of reach: the highest ring puts her top at y 7.
		var m = FloorMat(7.6f);
		var tutorial = Add<TutorialRhythmic>(m.tutorial.gameObject);
		tutorial.instructionStuffs = m.instructions;
		tutorial.instructionText = m.instructionText;
		tutorial.timeText = m.time;
		tutorial.stuntHand = Blank("Stunt Hand", m.tutorial, 0, -3);
		tutorial.positionHand = Blank("Position Hand", m.tutorial, 0, 1);
		tutorial.timeHand = Blank("Time Hand", m.tutorial, 2, 3.5f);
		tutorial.stuntButtons = m.panel;

		Add<TouchScriptRhythmic>(m.input);
		var controller = Add<RhythmicGameController>(Obj("Rhythmic Controller"));
		controller.players = MatPlayers<PlayerRhythmic, PlayerMovementRhythmic>();
		Add<RhythmicScoreManager>(controller.gameObject);
		var gui = Add<RhythmicGUI>(Obj("Rhythmic GUI", m.e.hud));
		gui.touchIndicatorPrefab = m.indicatorPrefab;
		gui.scoreText = m.score;
		Add<RhythmicTimeManager>(gui.gameObject).timeText = m.time;
		SparkPrefabs();

		// The camera holds every place the game puts the ring (x -6..6, y -1..6) and its icon a unit above in view,
		// and with it all she can be tapped to.
		var follow = m.e.main.GetComponent<CameraFollowFloor>();
		follow.minX = -1; follow.maxX = 1; follow.minY = 2.5f; follow.maxY = 3.5f;

		// The ring the gymnast must stand on; its scene place is the tutorial's target.
		var ring = Obj("Position Indicator", null, 0, 2, -1);
		ring.tag = "PositionIndicator";
		var indicator = Add<PositionIndicator>(ring);
		indicator.circle = Sprite(Obj("Circle", ring.transform), Clip("Ring", 1));
		indicator.stuntIcon = Sprite(Obj("Stunt Icon", ring.transform, 0, 1), Enumerable.Range(1, 12).Select(n => Clip("Stunt " + n, 1)).ToArray());
		gui.positionIndicatorIcon = indicator.stuntIcon;

		StuntButtons<RhythmicStuntButtons>(m);
	}

	/// <summary>The panel's script (the Floor and Rhythmic ones hold the same fields): Stop and the two unlock overlays.</summary>
	static void StuntButtons<T>(Mat m) where T : MonoBehaviour
	{
		var stunts = Add<T>(m.panel.gameObject);
		Set(stunts, "unlockButtonStuffs1", m.unlock1);
		Set(stunts, "unlockButtonStuffs2", m.unlock2);
		Wire(m.stop, stunts, "StopButtonClicked");
		Wire(m.unlock1, stunts, "UnlockStuntsButtonClicked");
		Wire(m.unlock2, stunts, "UnlockStuntsButtonClicked");
	}

	static void Wire(GameObject go, MonoBehaviour target, string method)
	{
		var b = Add<UIButton>(go);
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
	}
}
