/*
 * Runs the first-play tutorial as a chain of popups driven by taps on its own collider and by
 * callbacks from the player, GUI and controller. Taps advance instructionIndex. Gameplay events
 * (grabbing, spinning, a stunt swipe, low time, the jump) each show the next message after a
 * delay, and one-shot flags keep each event from firing its step twice. It also gates input by
 * switching the swipe detector, the spin button and left-right swipes on and off, and it stops or
 * resets the bar timer. Finishing marks the tutorial as played, saves and restarts the level.
 */
using UnityEngine;

public class TutorialUnEvenBar : MonoBehaviour 
{
	#region Static Properties
	
	public static TutorialUnEvenBar instance ;
	
	#endregion
	
	#region Public Variables

	public Transform instructionStuffs ;
	
	public TextMesh instructionText;
	
	public GameObject timeHand;
	
	public GameObject spinHand;
	
	public GameObject clockHand;
	
	public GameObject landHand;
	
	public UIButton spinButton;
	
	#endregion
	
	#region Private/Internal Variables
	
	/// <summary>
	/// Counts taps on the popup; only the values 1 to 3 do anything.
	/// </summary>
	private int instructionIndex = 0;
	
	private bool grabbed = false;
	
	private bool spinPressed = false;
	
	private bool isStuntPerformed = false;
	
	#endregion
	
	#region Initialization 
	
	private void Awake()
	{
		instance = this ;
		// Only the flag is set here, and Start reads it, so the tutorial switches itself on for a
		// player who has never finished it.
		if(GameUnEvenBarStats.tutorialPlayed == 0)
		{
			Game.isTutorialOn =  1 ;
		}
	}
	
	private void Start()
	{
		// With the tutorial off, the object removes itself, so every other script's null check on
		// instance skips the tutorial hooks.
		if(Game.isTutorialOn == 0)
		{
			Destroy(gameObject);
			return;
		}
		else if(Game.isTutorialOn == 1)
		{
			RhythmicMediaPlayer.instance.TutorialIsOn();
		}
		// Spinning stays disabled until the spin step, and the collider stays off so no tap counts
		// before the first popup is ready.
		spinButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		timeHand.SetActive(false);
		spinHand.SetActive(false);
		clockHand.SetActive(false);
		landHand.SetActive(false);
		collider.enabled = false;
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(false);
		// (100,100,100) is the position every step uses to put the popup aside between messages.
		instructionStuffs.localPosition = new Vector3(100f,100f,100f);
		Invoke ("ShowWelcomeInstruction",1f);
	}
	
	#endregion
	
	#region Show Tutorial Messages
	
	internal void ShowWelcomeInstruction()
	{
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(0f,0f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Welcome to UnEven Bars.\nTap to continue!";
		// The delay stops a tap from counting during the 1 s scale-in.
		Invoke ("EnableCollider",1f);
	}
	
	internal void ShowGrabBarInstruction()
	{
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(-1.5f,1.5f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Swipe up to grab the bar.";
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(true);
	}
	
	internal void ShowStuntInstruction()
	{
		
		clockHand.SetActive(true);
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(1.8f,2.4f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Swipe up/down when clock\nhand is in light zone to\nperform stunts.";
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(true);
	}
	
	internal void ShowTimeInstruction()
	{
		SoundFxManager.instance.popupChangeSound.Play() ;
		timeHand.SetActive(true);
		instructionStuffs.localPosition = new Vector3(-2.5f,1.5f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "You have 30 seconds\nto perform stunts\nTap To Continue.";
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(false);
		Invoke ("EnableCollider",2f);
		PlayerFloor.instance.StopPlayer();
	}
	
	internal void ShowTutorialOffInstruction()
	{
		SoundFxManager.instance.popupChangeSound.Play() ;
		timeHand.SetActive(false);
		instructionStuffs.localPosition = new Vector3(0f,1f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Tutorial will now OFF.\n Tap to Restart.";
		Invoke ("EnableCollider",2f);
	}
	
	internal void ShowSpinInstruction()
	{
		spinButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		SoundFxManager.instance.popupChangeSound.Play() ;
		spinHand.SetActive(true);
		instructionStuffs.localPosition = new Vector3(3f,-0.7f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Tap here to Spin faster.\nTHE FASTER YOU SPIN, THE \nEASIER IT IS TO DO TRICKS.";
	}
	
	internal void ShowSwipeLeftRightInstruction()
	{
		
		SwipeDetectorUnEvenBar.instance.canSwipeLeftRight = true;
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(0f,-2.5f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Swipe Left or Right to\nswitch between the bars.";
		// Restarts the bar clock at 20 seconds so that low time arrives and the dismount steps
		// follow.
		BarTimeManager.instance.timeLeft = 20;
		BarTimeManager.instance.StartUpdatingTime () ;
	}

	#endregion
	
	#region Unity Events
	
	/// <summary>
	/// Called by GrabTheBar on every grab; the flag lets only the first one pause the clock and
	/// lock left-right swipes before the spin step.
	/// </summary>
	internal void OnBarGrabbed()
	{
		if(grabbed == true)
			return;
		BarTimeManager.instance.StopUpdatingTime () ;
		SwipeDetectorUnEvenBar.instance.canSwipeLeftRight = false;
		grabbed = true;
		instructionStuffs.localPosition = new Vector3(100f,100f,100f);
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(false);
		
		Invoke ("ShowSpinInstruction",3f);
	}
	
	/// <summary>
	/// Runs on every spin tap through the GUI; only the first one hides the hand and schedules the
	/// stunt step.
	/// </summary>
	internal void SpinButtonPressed()
	{
		if(spinPressed == true)
			return;
		
		spinPressed = true;
		spinHand.SetActive(false);
		instructionStuffs.localPosition = new Vector3(100f,100f,100f);
		Invoke ("ShowStuntInstruction",1f);
	}
	
	internal void StuntSwipePerformed()
	{
		if(isStuntPerformed == true)
			return;
		isStuntPerformed = true;
		clockHand.SetActive(false);
		
		
		instructionStuffs.localPosition = new Vector3(100f,100f,100f);
		Invoke ("ShowSwipeLeftRightInstruction",3f);
	}
	
	/// <summary>
	/// Stopping the clock keeps the player on the last seconds while reading how to dismount.
	/// </summary>
	internal void OnLast10SecondRightBar()
	{
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(0f,-2.5f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Swipe Right to dismount\nbefore time out.";
		BarTimeManager.instance.StopUpdatingTime() ;
		timeHand.SetActive(true);
	}
	
	internal void OnLast10SecondLeftBar()
	{
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(0f,-2.5f,0f);
		iTween.ScaleFrom(instructionStuffs.gameObject,Vector3.zero,1f);
		instructionText.text = "Swipe Right to switch bar\nand prepare to dismount.";
		BarTimeManager.instance.StopUpdatingTime() ;
	}
	
	internal void OnJumpedOffBar()
	{
		
		landHand.SetActive(true);
		// A time scale of 0 freezes the fall so the land instruction can be read before the floor
		// is reached.
		Time.timeScale  = 0;
		timeHand.SetActive(false);
		SoundFxManager.instance.popupChangeSound.Play() ;
		instructionStuffs.localPosition = new Vector3(-2.6f,-0.6f,0f);
		instructionText.text = "Press and hold land \nbutton to land.";
		BarTimeManager.instance.StopUpdatingTime() ;
	}
	
	internal void LandButtonPressed()
	{
		landHand.SetActive(false);
		instructionStuffs.localPosition = new Vector3(100f,100f,100f);
	}
	
	
	/// <summary>
	/// Invoked after each tap-to-continue popup so a tap only counts once the message is shown.
	/// </summary>
	private void EnableCollider()
	{
		collider.enabled = true;
	}
	
	/// <summary>
	/// Scheduled by GameIsFinished 2 s after landing during the tutorial; it does the same as the
	/// third tap.
	/// </summary>
	internal void RestartNow()
	{
		Game.isTutorialOn = 0 ;
		GameUnEvenBarStats.tutorialPlayed = 1 ;
		Game.SaveGameSettings () ;
		GameUIController.instance.RestartButtonClicked () ;
		
	}

	/// <summary>
	/// The first tap after the welcome shows the grab step; the second, on the time message, shows
	/// the closing message; the third ends the tutorial and restarts.
	/// </summary>
	private void OnMouseDown()
	{
		instructionIndex++ ;
		// The collider goes off on each tap and is enabled again only by EnableCollider, so rapid
		// taps cannot skip steps.
		collider.enabled = false;
		switch (instructionIndex)
		{
			case 1 :
		
				ShowGrabBarInstruction();
			break;
			case 2 :
				ShowTutorialOffInstruction();
			break;
			case 3 :
				Game.isTutorialOn = 0 ;
				GameUnEvenBarStats.tutorialPlayed = 1 ;
				Game.SaveGameSettings () ;
			  GameUIController.instance.RestartButtonClicked () ;
			break;
		}
		
	}
	
	#endregion
}
