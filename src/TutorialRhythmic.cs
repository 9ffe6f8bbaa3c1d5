/*
 * Runs the rhythmic-routine tutorial as a series of popups. Start turns the tutorial on if
 * GameRhythmicStats.tutorialPlayed is 0, and otherwise destroys this object unless the tutorial is
 * already on. Steps advance in two ways: through taps on this object's collider, counted in
 * OnMouseDown, and through gameplay callbacks such as PlayerStoppedAtIndicator and OnRightMove,
 * each guarded to fire once. Typical flow: welcome, tap to move, stop at the indicator, stunt, new
 * move, time limit, tutorial off, then a save and restart.
 */
using UnityEngine;

public class TutorialRhythmic : MonoBehaviour {

	public static TutorialRhythmic instance;
	
	public Transform instructionStuffs;
	public TextMesh instructionText;
	public TextMesh timeText;
	/// <summary>
	/// Counts collider taps: 1 shows tap-to-move, 2 shows tutorial-off and 3 finishes.
	/// </summary>
	private int instructionIndex;
	
	public GameObject stuntHand;
	public GameObject positionHand;
	public GameObject timeHand;
	public Transform stuntButtons;
	
	/// <summary>
	/// These flags make each gameplay callback act only the first time it is called.
	/// </summary>
	private bool rightMovePerformed=false;
	private bool stopped=false;
	private bool tapped=false;
	private bool isStopped=false;
	private bool isStuntPerformed=false;
	
	void Awake(){
		instance=this;
	}
	
	void Start () {
		
		if(GameRhythmicStats.tutorialPlayed==0){
			Game.isTutorialOn=1;
		}
	
		if(Game.isTutorialOn==0){
			Destroy(gameObject);
			return;
		}
		
		if(Game.isTutorialOn==1){
			RhythmicMediaPlayer.instance.TutorialIsOn();
		}
		
		// Drops the stunt buttons by 3 units; ShowStuntInstruction moves them back up by the same
		// amount.
		stuntButtons.transform.position-=new Vector3(0,3,0);

		stuntHand.SetActive(false);
		positionHand.SetActive(false);
		timeHand.SetActive(false);
		// The collider stays off so taps cannot advance a step until EnableCollider runs after
		// each popup's animation.
		collider.enabled=false;
		TouchScriptRhythmic.instance.gameObject.SetActive(false);
		// Places the popup far out of view; the same position is used to hide it in later steps.
		instructionStuffs.localPosition=new Vector3(100,100,100);
		
		Invoke("ShowWelcomeInstruction",1);
	}
	
	internal void ShowWelcomeInstruction(){
		SoundFxManager.instance.popupChangeSound.Play();
		instructionStuffs.localPosition=new Vector3(0,1,0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		instructionText.text="Welcome to \nRhythmic Routine.\nTap to continue !";
		Invoke("EnableCollider",1);
	}
	
	internal void ShowTapToMoveInstruction(){
		positionHand.SetActive(true);
		SoundFxManager.instance.popupChangeSound.Play();
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);

		instructionText.text="TAP ON THE FLOOR TO \nMOVE TO THIS SPOT.";
		TouchScriptRhythmic.instance.gameObject.SetActive(true);
	}
	
	internal void ShowStuntInstruction(){
		SoundFxManager.instance.popupChangeSound.Play();
		stuntHand.SetActive(true);
		iTween.MoveBy(stuntButtons.gameObject, new Vector3(0,3,0), 1);
		
		instructionStuffs.localPosition=new Vector3(2.7f,0.6f,0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		
		instructionText.text="TAP ON THE DISPLAYED \nMOVE BUTTON TO PERFORM \nTHAT TRICK!";
	}
	
	internal void ShowNewMoveInstruction(){
		SoundFxManager.instance.popupChangeSound.Play();
		stuntHand.SetActive(false);
		instructionStuffs.localPosition=new Vector3(2.7f,0.6f,0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		instructionText.text="A NEW MOVE WILL DISPLAY \nFOR YOU TO PERFORM.";
		// Chains to the time-limit popup four seconds later without waiting for a tap.
		Invoke("ShowTimeInstruction",4);
	}
	
	internal void ShowTimeInstruction(){
		SoundFxManager.instance.popupChangeSound.Play();
		stuntHand.SetActive(false);
		timeHand.SetActive(true);
		instructionStuffs.localPosition=new Vector3(-2.5f,1.5f,0);
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		instructionText.text="You have 30 seconds\nto perform stunts\nTap To Continue.";
		// Floor taps are switched off here so only the popup collider reacts.
		TouchScriptRhythmic.instance.gameObject.SetActive(false);
		Invoke("EnableCollider",2);
	}

	internal void ShowTutorialOffInstruction(){
		SoundFxManager.instance.popupChangeSound.Play();
		timeHand.SetActive(false);
		instructionStuffs.localPosition=new Vector3(0,1,0);
			iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		instructionText.text="Tutorial will now OFF.\n Tap to Restart.";
		Invoke("EnableCollider",2);
	}

	void EnableCollider(){
		collider.enabled=true;
	}
	
	void OnMouseDown(){
		instructionIndex++;
		// The collider is disabled on every tap, so a double tap cannot skip a step before the
		// next popup is ready.
		collider.enabled=false;
		if(instructionIndex==1){ShowTapToMoveInstruction();} 
		else if(instructionIndex==2){ShowTutorialOffInstruction();}
		else if(instructionIndex==3){
			// Clears the tutorial flag and persists tutorialPlayed before the restart, so the next
			// Start destroys this object.
			Game.isTutorialOn=0;
			GameRhythmicStats.tutorialPlayed=1;
			Game.SaveGameSettings();
			GameUIController.instance.RestartButtonClicked();
		}
	}
	
	
	//
	// PUBLIC METHODS
	//
	
	internal void OnWrongMove(){
		iTween.ScaleFrom(instructionStuffs.gameObject, Vector3.zero, 1);
		instructionText.text="Wrong Move.\nPlease perform stunt as\nindicated by the indicator.";
	}
	
	internal void OnRightMove(){
		if(rightMovePerformed){return;}
		rightMovePerformed=true;
		// Guarded so that repeated correct moves schedule the follow-up popup only once.
		Invoke("ShowNewMoveInstruction",1);
	}
	
	internal void PlayerStoppedAtIndicator(){
		if(stopped){return;}
		stopped=true;
		TouchScriptRhythmic.instance.gameObject.SetActive(false);
		positionHand.SetActive(false);
		// Floor touches and the position hand are turned off before the stunt buttons slide in.
		ShowStuntInstruction();
	}
	
	internal void ScreenTapped(){
		
		if(tapped){return;}
		// The routine timer stops while the tutorial explains.
		RhythmicTimeManager.instance.StopUpdatingTime();
		tapped=true;
		instructionStuffs.localPosition=new Vector3(100,100,100);
		Invoke("ShowPositionInstruction",3);
	}
	
	internal void StopButtonPressed(){
		if(isStopped){return;}
		isStopped=true;
		
		Invoke("ShowStuntInstruction",1);
	}

	internal void StuntButtonPressed(){
		if(isStuntPerformed){return;}
		// The popup is hidden at once, and the next instruction follows two seconds later.
		isStuntPerformed=true;
		stuntHand.SetActive(false);
		instructionStuffs.localPosition=new Vector3(100,100,100);
		Invoke("ShowNewMoveInstruction",2);
	}
}
