using UnityEngine;

/// <summary>
/// First-play trampoline tutorial. It freezes time with Time.timeScale on each floor contact and at
/// the landing prompt.
/// </summary>
public class TrampolineTutorial : MonoBehaviour 
{
	public static TrampolineTutorial			instance;
	
	public UIButton								jumpButton;
	
	
	
	public GameObject							jumpHand;
	public GameObject							landHand;
	
	public GameObject							swipeUpArrowSign;
	
	public GameObject							instructionBack;
	public TextMesh								instructionText;
	
	
	
	
	bool										isTutorialFinished;
	
	int											jumpCounter;
	
	int											topReachedCounter;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		// The tutorial switches on only for a Trampoline round whose tutorialPlayed is still 0.
		if((Game.gameType == Game.GameType.Trampoline) && (GameTrampolineStats.tutorialPlayed == 0))
		{
			Game.isTutorialOn = 1;
		}
		
		if(Game.isTutorialOn == 0)
		{
			// Destroy takes effect after this frame, so the rest of Start still runs; each part
			// below checks isTutorialOn itself.
			Destroy(gameObject);
		}
		
		
		
		jumpHand.gameObject.SetActive(false);
		landHand.gameObject.SetActive(false);
		
		
		swipeUpArrowSign.gameObject.SetActive(false);
		
		
		instructionBack.gameObject.SetActive(false);
		instructionText.text = string.Empty;
		
		if(Game.isTutorialOn == 1)
		{
			ShowJumpHand();
		}
		
		if(Game.isTutorialOn == 1 && Game.gameType != Game.GameType.Trampoline)
		{
			RhythmicMediaPlayer.instance.TutorialIsOn();
		}
	}
	
	
	internal void HasSwipedOnScreen()
	{
		// tricks swipe only avaialble in tutorial
		if(Game.isTutorialOn == 0)
			return;
		
		
		// Unfreezes time after the freeze from HasTouchedFloor.
		Time.timeScale = 1;
		
		// hide swipe hand
		swipeUpArrowSign.gameObject.SetActive(false);
		
		
		// the tutorial has ended 
		SwipeDetector.instance.gameObject.SetActive(false);
		
		
		Debug.Log(jumpCounter);
		
		// jumpCounter comes from the last floor contact; the swipe after the second contact ends
		// the tutorial steps.
		if(jumpCounter == 2)
		{
			isTutorialFinished = true;
			
			// Invoke runs on scaled time, so the 1.1 s wait passes only while timeScale is 1.
			Invoke("ShowLandHand", 1.1f);
		}
	}
	
	internal void LandButtonClicked()
	{
		if(Game.isTutorialOn == 1 )
		{
			Time.timeScale = 1;
		}
	}
	
	
	
	internal void HasTouchedFloor(int jumpCount)
	{
		// Stored before the tutorial checks, so HasSwipedOnScreen sees the latest count in every
		// case.
		jumpCounter = jumpCount;
		
		if(Game.isTutorialOn == 0)
			return;
		
		if(isTutorialFinished)  // tutorial has finished now
			return;
		
		
		// stop time , and wait for next jump
		Debug.Log("Time Scale");
		// The game stays frozen until a swipe, the land button or a timeScale reset elsewhere
		// starts it again.
		Time.timeScale = 0;
		
		if(jumpCount < 3)
		{
			// it should show the jump hand again for next jump
			ShowJumpHand();
		}
	}
	
	internal void ShowLandHand()
	{
		if(Game.isTutorialOn == 0)
			return;
		
		GameUIController.instance.landButton.gameObject.SetActive(true);
		
		
		Debug.Log("Time Scale");
		Time.timeScale = 0;
		
		// show land hand
		landHand.gameObject.SetActive(true);
		
		// show back
		instructionBack.gameObject.SetActive(true);
		
		// change the instruction now
		instructionText.text = "Tap and Hold the \nLand Button to Land!";
		
		
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(.2f,.2f,.2f), 1);
	}
	
	
	// shows jump hand
	internal void ShowJumpHand()
	{
		if(Game.isTutorialOn == 0)
			return;
		
		
		
		// show the hand with key tapping
		jumpHand.gameObject.SetActive(true);
		
		
		// set normal state of jump button
		jumpButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		
		// show back
		instructionBack.gameObject.SetActive(true);
		
		// change the instruction now
		instructionText.text = "Tap on Jump Button \nwhen it's Green to Jump!";
		
		
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(.2f,.2f,.2f), 1);
	}
	
	
	// called when player reached top
	
	internal void PlayerReachedTop()
	{
		// Only the first three top visits change the text; later visits just show the swipe sign.
		instructionText.transform.parent.localPosition = new Vector3(2.1f, 1.5f, 0);
		
		topReachedCounter ++;
		
		
		// show the swipe up hand
		swipeUpArrowSign.gameObject.SetActive(true);
		
		
		if(topReachedCounter == 1)
		{
// show back
			instructionBack.gameObject.SetActive(true);
			
			
			// show the swipe up hand
			swipeUpArrowSign.gameObject.SetActive(true);
			
			// change the instruction now
			instructionText.text = "When in the air swipe \nthe screen up/down, or \nleft/right for stunts !";
			
			
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(.2f,.2f,.2f), 1);
		}
		
		
		if(topReachedCounter == 2)
		{// show back
			instructionBack.gameObject.SetActive(true);
			
			
			// change the instruction now
			instructionText.text = "Tilt device to make sure \nyou land in the center!";
			
			
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(.2f,.2f,.2f), 1);
		}
		
		
		if(topReachedCounter == 3)
		{
// show back
			instructionBack.gameObject.SetActive(true);
			
		
			// show the swipe up hand
			swipeUpArrowSign.gameObject.SetActive(true);
			
			// change the instruction now
			instructionText.text = "Watch out for Jump \nCounter at top left !";
			
			
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(.2f,.2f,.2f), 1);
		}
		
	}
	
	
	
}
