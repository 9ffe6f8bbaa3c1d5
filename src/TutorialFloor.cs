/*
 * Runs the Floor tutorial as a chain of instruction popups. Each step is triggered by a timer, by
 * a tap on this object's collider, or by a call from gameplay scripts. The tutorial is forced on
 * the first time Floor is played, and this object removes itself when the tutorial is off. The
 * steps run in this order: welcome, tap to move, stop button, stunt buttons, time limit and
 * tutorial end. After the last step it marks the tutorial as played, saves and restarts the level.
 */
using UnityEngine;

public class TutorialFloor : MonoBehaviour
{
	public static TutorialFloor instance;
	
	public Transform instructionStuffs;
	public TextMesh instructionText;
	public TextMesh timeText;
	/// <summary>
	/// Counts taps on the collider; OnMouseDown maps taps 1, 2 and 3 to the tap-driven steps.
	/// </summary>
	int instructionIndex=0;
	
	public GameObject stuntHand;
	public GameObject stopHand;
	public GameObject timeHand;
	
	public Transform stuntButtons;
	 
	public Transform stopButton;
	
	/// <summary>
	/// These flags make ScreenTapped, StopButtonPressed and StuntButtonPressed act only on their
	/// first call.
	/// </summary>
	bool tapped;
	
	bool isStopped;
	bool isStuntPerformed;
	
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		if(GameFloorStats.tutorialPlayed==0)
		{
			Game.isTutorialOn=1;
			
		}
		
		if(Game.isTutorialOn==0)
		{
			Destroy(gameObject);
			return;
		}
		else if(Game.isTutorialOn==1)
		{
			RhythmicMediaPlayer.instance.TutorialIsOn();
		}
		
		// Drops the stunt buttons 3 units; ShowStuntInstruction moves them back up by the same 3.
		stuntButtons.transform.position-=new Vector3(0,3,0);
		
		stuntHand.SetActive(false);
		stopHand.SetActive(false);
		timeHand.SetActive(false);
		
		// Taps are ignored until EnableCollider runs, 1 s after the welcome popup appears.
		collider.enabled=false;
		TouchScript.instance.gameObject.SetActive(false);
		
		// Parks the popup far off screen; the same position hides it again between later steps.
		instructionStuffs.localPosition=new Vector3(100, 100, 100);
		Invoke("ShowWelcomeInstruction", 1);
		
	}
	

	internal void ShowWelcomeInstruction ()
	{
		SoundFxManager.instance.popupChangeSound.Play();
		instructionStuffs.localPosition=new Vector3(0, 1, 0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		
		instructionText.text="Welcome to Floor Routine!\nTap to continue!";
		
		Invoke("EnableCollider", 1);
	}
	
	internal void ShowTapToMoveInstruction ()
	{
		SoundFxManager.instance.popupChangeSound.Play();
		
		
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		instructionText.text="Tap Anywhere On the\nfloor To Move.";
		
		TouchScript.instance.gameObject.SetActive(true);
	}
	
	internal void ShowStopInstruction ()
	{
		SoundFxManager.instance.popupChangeSound.Play();
		FloorTimeManager.instance.StopUpdatingTime();
		
		
		stopHand.SetActive(true);
		
		// Raises the stop button 3 units; ShowStuntInstruction lowers it again.
		iTween.MoveBy(stopButton.gameObject, new Vector3(0, 3, 0), 1);
		
		instructionStuffs.localPosition=new Vector3(-2.5f, -0.5f, 0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		instructionText.text="Tap the Stop Button\n to stop moving.";
		
		TouchScript.instance.gameObject.SetActive(true);
	}
	
	internal void ShowStuntInstruction ()
	{
		SoundFxManager.instance.popupChangeSound.Play();
		stopHand.SetActive(false);
		
		stuntHand.SetActive(true);
		
		
		stopButton.transform.localPosition-=new Vector3(0, 3, 0);
		iTween.MoveBy(stuntButtons.gameObject, new Vector3(0, 3, 0), 1);
		
		instructionStuffs.localPosition=new Vector3(-2.5f, -0.5f, 0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		instructionText.text="Tap On Stunt Buttons\nto perform cool\nmoves while running.";
		

	}
	
	
		
	internal void ShowTimeInstruction ()
	{
		SoundFxManager.instance.popupChangeSound.Play();
		stuntHand.SetActive(false);
		
		timeHand.SetActive(true);
		
		instructionStuffs.localPosition=new Vector3(-2.5f, 1.5f, 0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		instructionText.text="You have 30 seconds to\nget the best score.\nTap To Continue!";

		// Disables TouchScript and stops the player while the time limit is shown; the collider
		// returns after 2 s.
		TouchScript.instance.gameObject.SetActive(false);

		Invoke("EnableCollider", 2);

		PlayerFloor.instance.StopPlayer();
	}
	
	
		
	internal void ShowTutorialOffInstruction ()
	{
		SoundFxManager.instance.popupChangeSound.Play();
		timeHand.SetActive(false);
		
		instructionStuffs.localPosition=new Vector3(0, 1, 0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		instructionText.text="Tutorial will now OFF.\n Tap to Restart.";

		Invoke("EnableCollider", 2);

	}
	
	internal void ScreenTapped ()
	{
		if(tapped)
		{
			return;
		}
		// Stops the floor timer and waits 3 s before showing the stop step.
		FloorTimeManager.instance.StopUpdatingTime();
		
		tapped=true;

		instructionStuffs.localPosition=new Vector3(100, 100, 100);

		Invoke("ShowStopInstruction", 3);
	}
	
	internal void StopButtonPressed()
	{
		if(isStopped)
		{
			return;
		}
		isStopped=true;
		
		Invoke("ShowStuntInstruction", 1);
	}
	
	internal void StuntButtonPressed ()
	{
		if(isStuntPerformed)
		{
			return;
		}
		
		isStuntPerformed=true;
		
		stuntHand.SetActive(false);

		
		instructionStuffs.localPosition=new Vector3(100, 100, 100);
		
		// Waits 4 s after the first stunt before showing the time limit step.
		Invoke("ShowTimeInstruction", 4);
	}
	
	void EnableCollider()
	{
		collider.enabled=true;
	}
	
	void OnMouseDown()
	{
		// The collider is disabled after each tap, so another tap counts only after that step's
		// EnableCollider delay. The tap-to-move step never re-enables it, so tap 2 is possible
		// only after ShowTimeInstruction.
		instructionIndex++;
		collider.enabled=false;
		switch(instructionIndex)
		{
			case 1:
			ShowTapToMoveInstruction();
			break;
			
			case 2:
			ShowTutorialOffInstruction();
			break;
			
			case 3:
			// Turns the tutorial off and marks Floor's tutorial as played before saving, so the
			// reloaded level starts a normal round.
			Game.isTutorialOn=0;
			
			GameFloorStats.tutorialPlayed=1;
			Game.SaveGameSettings();
			GameUIController.instance.RestartButtonClicked();
			
			break;
			
			
		}
		
		
	}
}
