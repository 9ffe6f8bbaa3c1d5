using System;
using UnityEngine;

public class PositionIndicator : MonoBehaviour
{
	/// <summary>
	/// Singleton reference, set in Awake; other code reaches this indicator through it, and the
	/// last instance to wake wins.
	/// </summary>
	public static PositionIndicator instance;

	public PackedSprite circle;

	public float playerdistance;

	internal bool isPlayerOnIndicator;

	public PackedSprite stuntIcon;

	private bool movePerformed;

	private void Awake()
	{
		PositionIndicator.instance = this;
	}

	private void Start()
	{
		base.Invoke("Start1", 0.1f);
	}

	private void Start1()
	{
		if (TutorialRhythmic.instance)
		{
			RhythmicGameController.instance.currentStuntIndex = 1;
			this.stuntIcon.PlayAnim(RhythmicGameController.instance.currentStuntIndex);
		}
		else
		{
			// The integer Random.Range excludes its upper bound, so the stunt index is 0 to 11;
			// the position spans x -6 to 6 and y -1 to 6.
			RhythmicGameController.instance.currentStuntIndex = UnityEngine.Random.Range(0, 12);
			base.transform.position = new Vector3(UnityEngine.Random.Range(-6f, 6f), UnityEngine.Random.Range(-1f, 6f), -1f);
			this.stuntIcon.PlayAnim(RhythmicGameController.instance.currentStuntIndex);
		}
		InvokeRepeating("CheckForCircleColor", 1f, 0.1f);
	}

	private void CheckForCircleColor()
	{
		// Vector2.Distance drops z, and the player point is raised one unit, so a player at (0,0)
		// is 1 unit from an indicator at (0,2).
		this.playerdistance = Vector2.Distance(PlayerRhythmic.instance.transform.position + new Vector3(0f, 1f, 0f), base.transform.position);
		if (this.playerdistance < 1.5f)
		{
			this.isPlayerOnIndicator = true;
			this.circle.SetColor(Color.green);
		}
		else
		{
			this.isPlayerOnIndicator = false;
			this.circle.SetColor(Color.white);
		}
	}

	internal void OnGameStart()
	{
		if (TutorialRhythmic.instance == null)
		{
			InvokeRepeating("ChangePositionIndicator", 5f, 5f);
		}
	}

	internal void OnSuccessfullyMovePerformed()
	{
		if (TutorialRhythmic.instance)
		{
			base.transform.position = new Vector3(100f, 100f, 100f);
			return;
		}
		this.movePerformed = true;
		// Cancelling before re-invoking keeps a single schedule, so the next relocation comes 0.5
		// seconds after a success, then every 5 seconds.
		CancelInvoke("ChangePositionIndicator");
		InvokeRepeating("ChangePositionIndicator", 0.5f, 5f);
	}

	internal void ChangePositionIndicator()
	{
		if (!RhythmicTimeManager.instance.isUpdating)
		{
			return;
		}
		if (Game.gameState == Game.GameState.Finish)
		{
			return;
		}
		if (!this.movePerformed)
		{
			// Range(1, 5) yields 1 to 4, so a missed interval costs 0.1 to 0.4 execution points.
			RhythmicScoreManager.instance.executionScore -= UnityEngine.Random.Range(1, 5) / 10f;
		}
		this.movePerformed = false;
		RhythmicGameController.instance.currentStuntIndex = UnityEngine.Random.Range(0, 12);
		base.transform.position = new Vector3(UnityEngine.Random.Range(-6f, 6f), UnityEngine.Random.Range(-1f, 6f), -1f);
		this.stuntIcon.PlayAnim(RhythmicGameController.instance.currentStuntIndex);
	}
}
