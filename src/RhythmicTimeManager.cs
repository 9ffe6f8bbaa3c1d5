/*
 * Counts the rhythmic round down once per second and ends the game at zero. The count starts from
 * GameVariables.rhythmicDuration. In endless mode outside the tutorial, the timer and position
 * indicator are hidden and never started. Each tick shows the time as "00:ss" and adds warning
 * sounds and punch effects over the last ten seconds.
 */
using UnityEngine;

public class RhythmicTimeManager : MonoBehaviour 
{
	public static RhythmicTimeManager instance;

	public TextMesh timeText;

	internal int timeLeft;
	
	internal bool isUpdating;
	
	void Awake()
	{
		instance = this;
		timeLeft = GameVariables.rhythmicDuration;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Endless mode has no clock, unless the tutorial is running.
		if(Game.isEndlessModeOn && Game.isTutorialOn == 0)
		{
			GameObject gameObj = GameObject.FindWithTag("PositionIndicator");
			if(gameObj != null)
				gameObj.SetActive(false);
			
			timeText.gameObject.SetActive(false);
		}
		
		timeText.text = "00:" + timeLeft.ToString();
	}	

	internal void StartUpdatingTime()
	{
		if(Game.isEndlessModeOn && Game.isTutorialOn == 0)
			return;

		// Cancelling first keeps repeated calls from stacking several one-second timers.
		CancelInvoke("UpdateTime");
		InvokeRepeating("UpdateTime",1.0f, 1.0f);
		isUpdating = true;
	}

    internal void StopUpdatingTime()
    {
		isUpdating = false;
        CancelInvoke("UpdateTime");
    }
	
    void UpdateTime()
	{
        // Ticks outside the Playing state leave the count unchanged, so the clock holds still.
        if (Game.gameState != Game.GameState.Playing)
            return;

		timeLeft--;
		if(timeLeft <= 0)
		{
			CancelInvoke("UpdateTime");
			
			timeLeft = 0;
			timeText.text = "00:"+timeLeft.ToString();

			// Marking the player crashed blocks any further stunt presses after time runs out.
			PlayerRhythmic.instance.isCrashed = true;

            RhythmicGameController.instance.GameIsFinished();
		}
		
		// Pads single digits; for example 7 shows "00:07", and 0 shows "00:00".
		if(timeLeft >= 10)
		{
			timeText.text = "00:"+timeLeft.ToString();
		}
		else
		{
			timeText.text = "00:0"+timeLeft.ToString();
		}

		// At 10 the text turns red; 10 and 5 get the bell, other seconds from 1 to 9 tick.
		if(timeLeft == 10)
		{
			timeText.renderer.material.color = Color.red;
            SoundFxManager.instance.warningBellSound.Play();
            iTween.PunchScale(timeText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		}
		else if(timeLeft == 5)
		{
            SoundFxManager.instance.warningBellSound.Play();
            iTween.PunchScale(timeText.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		}
		else if(timeLeft < 10 && timeLeft > 0)
		{
            SoundFxManager.instance.clockTickSound.Play();
            iTween.PunchScale(timeText.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		}
	}
}
