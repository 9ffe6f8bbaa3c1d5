/*
 * Runs the round's countdown from GameVariables.floorDuration, one tick per second through
 * InvokeRepeating, and shows it as 00:SS. In endless mode outside the tutorial the text is hidden
 * and the countdown never starts. Ticks only count while the state is Playing; at zero the player
 * is marked crashed and the game is finished.
 */
using UnityEngine;

public class FloorTimeManager : MonoBehaviour 
{
	public static FloorTimeManager instance;
	
	public TextMesh timeText;
	internal int timeLeft;
	internal bool isUpdating;
	
	void Awake ()
	{
		instance = this;
		timeLeft = GameVariables.floorDuration;
	}
	
	// Use this for initialization
	void Start () 
	{
		if (Game.isEndlessModeOn && Game.isTutorialOn == 0)
		{
			timeText.gameObject.SetActive(false);
		}
		
		timeText.text = "00:" + timeLeft;
	}
	
	internal void StartUpdatingTime ()
	{
		if (Game.isEndlessModeOn && Game.isTutorialOn == 0)
		{
			return;
		}
		
		// Cancelling first keeps repeated starts from stacking two timers.
		CancelInvoke("UpdateTime");
		InvokeRepeating("UpdateTime", 1, 1);
		isUpdating = true;
	}
	
	internal void StopUpdatingTime ()
	{
		isUpdating = false;
		CancelInvoke("UpdateTime");
	}
	
	void UpdateTime ()
	{
		if (Game.gameState != Game.GameState.Playing) return;
		
		timeLeft--;
		if (timeLeft <= 0)
		{
			CancelInvoke("UpdateTime");
			timeLeft = 0;
			timeText.text = "00:" + timeLeft;
			PlayerFloor.instance.isCrashed = true;
			FloorGameController.instance.GameIsFinished();
		}
		
		if (timeLeft >= 10)
		{
			timeText.text = "00:" + timeLeft;
		}
		else
		{
			// Single digits get a leading zero, so 7 shows as 00:07.
			timeText.text = "00:0" + timeLeft;
		}
		
		// At 10 the text turns red and a bell rings, at 5 the bell rings again, and the other
		// values from 9 down to 1 tick; because of the else-if order, 5 gets the bell and not a
		// tick.
		if (timeLeft == 10)
		{
			timeText.renderer.material.color = Color.red;
			SoundFxManager.instance.warningBellSound.Play();
			iTween.PunchScale(timeText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		}
		
		else if (timeLeft == 5)
		{
			SoundFxManager.instance.warningBellSound.Play();
			iTween.PunchScale(timeText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		}

		else if (timeLeft < 10 && timeLeft > 0)
		{
			SoundFxManager.instance.clockTickSound.Play();
			iTween.PunchScale(timeText.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		}
	}
}
