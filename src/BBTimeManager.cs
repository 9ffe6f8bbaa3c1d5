/*
 * Counts down the beam-balance time limit once per second while the game is playing. It shows the
 * time as "00:SS" and ends the round when the count reaches zero. Awake loads the duration from
 * GameVariables, and Start clears the text and sets a large count in endless mode.
 * StartUpdatingTime begins the repeating tick two seconds after it is called, except in endless
 * mode. At zero, swiping is turned off, the player is marked crashed, the controller's time-up
 * flag is set and GameIsOver is called.
 */
using UnityEngine;
public class BBTimeManager : MonoBehaviour {

	public static BBTimeManager instance;
	public TextMesh timeText;
	internal int timeLeft;
	public Renderer arrow;
	void Awake()
	{
		instance = this;
		timeLeft = GameVariables.beamBalanceDuration;
	}
	void Start () {
		timeText.text = "00:" + timeLeft.ToString();
		if(Game.isEndlessModeOn)
		{
			// The large count keeps the zero branch far off, and StartUpdatingTime never schedules
			// ticks in endless mode anyway.
			timeLeft = 50000;
			timeText.text = string.Empty;
		}
	}

	internal void StartUpdatingTime()
	{
		if(!Game.isEndlessModeOn)
		{
		InvokeRepeating("UpdateTime",2,1);
		}
	}
	internal void StopUpdatingTime()
	{
		CancelInvoke("UpdateTime");
	}

	void UpdateTime()
	{
		if(Game.gameState != Game.GameState.Playing)
		{
		return;	
		}
		// Ticks that arrive while the state is not Playing return early, so the countdown pauses
		// rather than losing seconds.
		timeLeft--;
		if(timeLeft <= 0)
		{
			CancelInvoke("UpdateTime");
			timeLeft = 0;
			timeText.text = "00:" + timeLeft.ToString();
			SwipeDetector.instance.gameObject.SetActive(false);
			PlayerScript.instance.hasCrashed = true;
			BeamBalanceGameController.isTimeUp = true;
			BeamBalanceGameController.instance.GameIsOver();
		}
		// Two-digit values print as they are, for example 12 gives "00:12".
		if(timeLeft >= 10)
		{
		timeText.text = "00:" + timeLeft.ToString();	
		}
		else
		{
			// Single digits get a padding zero, for example 7 gives "00:07" and zero gives
			// "00:00".
			timeText.text = "00:0" + timeLeft.ToString();
		}
		
		// Ten seconds left starts the red warning; five repeats the bell; other values from one to
		// nine only tick.
		if(timeLeft == 10)
		{
			if(Game.isTutorialOn == 1)
			{
				BeamBalanceTutorial.instance.ShowTimeOutInstruction();
			}
			arrow.enabled = true;
			timeText.renderer.material.color = Color.red;
			SoundFxManager.instance.warningBellSound.Play();
			iTween.PunchScale(timeText.gameObject,new Vector3(0.2f,0.2f,0.2f),0.5f);
		}
		else if(timeLeft == 5)
		{
			if(Game.isTutorialOn == 1)
			{
			BeamBalanceTutorial.instance.FinalInstruction();
			// In the tutorial the countdown halts at five, so time never runs out there.
			StopUpdatingTime();
			}
			SoundFxManager.instance.warningBellSound.Play();
			iTween.PunchScale(timeText.gameObject,new Vector3(0.2f,0.2f,0.2f),0.5f);
		}
		else if (timeLeft < 10 && timeLeft > 0)
		{
		SoundFxManager.instance.clockTickSound.Play();
			iTween.PunchScale(timeText.gameObject,new Vector3(0.1f,0.1f,0.1f),0.5f);
		}
	}
}
