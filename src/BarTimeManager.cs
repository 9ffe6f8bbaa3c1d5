using UnityEngine;

/// <summary>
/// Bar countdown; each tick drops timeLeft by 1 second and changes its look in the last 10.
/// </summary>
public class BarTimeManager : MonoBehaviour 
{
	public static BarTimeManager		instance;
	
	public TextMesh						timeText;
	
	internal int						timeLeft;
	
	public Renderer						arrow;
	
	void Awake()
	{
		instance 			= this; 
		
		// Set in Awake so Start can show it and StartUpdatingTime can begin from it.
		timeLeft = GameVariables.unEvenBarDuration;
	}
	
	void Start () 
	{
		// if endless mode is on, and tutorial is off hide the timer
		if(Game.isEndlessModeOn && Game.isTutorialOn == 0)
		{
			timeText.gameObject.SetActive(false);
		}
		
		// initial this text
		timeText.text = "00:"+timeLeft.ToString();
	}
	
	
	internal void StartUpdatingTime()
	{
		// if endless mode is on then time should not start
		// but in tutorial time should be updated as contgibecy
		if(Game.isEndlessModeOn && Game.isTutorialOn == 0)
		{
			return;
		}
		
		// The first tick comes 1 s after the call, then one per second.
		InvokeRepeating("UpdateTime", 1f, 1f);
	}
	
	
	
	internal void StopUpdatingTime()
	{
		CancelInvoke("UpdateTime");
	}
	
	
	void UpdateTime()
	{
		// we wont update time if gamestate is not playing , because we have pursued
		// user to pay reset time and start playing again
		if(Game.gameState != Game.GameState.Playing)
			return;
		
		// reduce timeleft and update time
		timeLeft --;
		
		// check if time is up
		if(timeLeft <= 0)
		{
			CancelInvoke("UpdateTime");
			
			// a time is over
			timeLeft = 0;
			
			timeText.text = "00:"+timeLeft.ToString();
			
			// if burar has not really completed its dismount which also
			// come with player's spinning
			if(PlayerUnEvenBar.instance.playerState != PlayerUnEvenBar.PlayerState.Dismounted)
			{		
				// so user has failed
				UnEvenBarScoreManager.instance.AddToPanelty();
			
				// play the its over sound
				SoundFxManager.instance.levelFailSound.Play();
				
				// Removes the spin component so the gymnast stops spinning after time runs out.
				Destroy(PlayerSpin.instance);
				
				// finish the game
				UnEvenBarGameController.instance.GameIsFinished();
			}
		}
		
		
		// show timeText colors red on last 10 sec
		if(timeLeft >= 10)
		{
			timeText.text = "00:"+timeLeft.ToString();
		}
		else
		{
			// A leading zero keeps the two-digit format, e.g. 7 shows "00:07". Values of 60 or
			// more print as "00:60".
			timeText.text = "00:0"+timeLeft.ToString();
		}
		
		
		// Red colour, bell and last-10 callback fire once at 10; 5 gets a bell, other values from
		// 1 to 9 tick.
		if(timeLeft == 10)
		{
			PlayerUnEvenBar.instance.OnLast10Second();
		
			timeText.renderer.material.color = Color.red;
		
			// play the warning bell sound
			SoundFxManager.instance.warningBellSound.Play();
			
			// bounce the time text a bit
			iTween.PunchScale(timeText.gameObject, new Vector3(.2f,.2f,.2f), 0.5f);
		}
		else if(timeLeft == 5)
		{
			// play the warning bell sound
			SoundFxManager.instance.warningBellSound.Play();
			
			// bounce the time text a bit
			iTween.PunchScale(timeText.gameObject, new Vector3(.2f,.2f,.2f), 0.5f);
		}
		else if(timeLeft < 10 && timeLeft > 0)
		{
			SoundFxManager.instance.clockTickSound.Play();
			
			// bounce the time text a bit
			iTween.PunchScale(timeText.gameObject, new Vector3(.1f,.1f,.1f), 0.5f);
		}
	}
}
