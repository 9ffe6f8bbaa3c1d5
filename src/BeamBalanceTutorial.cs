/*
 * Drives the beam-balance tutorial's hand icons and instruction text. Many steps pause the game by
 * setting Time.timeScale to 0 until the player acts. The first landing shows the balance prompt,
 * and the first stabilising shows the tilt prompt, then six seconds later the swipe-to-jump
 * prompt. The first jump restores beam movement, and the timer calls the time-out and final
 * prompts at ten and five seconds. Floor contact, swipes and the land prompt handle the jump and
 * land hints, with one-shot flags stopping some steps from repeating.
 */
using UnityEngine;

public class BeamBalanceTutorial : MonoBehaviour {
	
	public static BeamBalanceTutorial instance;
	public GameObject runHand;
	public GameObject jumpHand;
	public GameObject landHand;
	public GameObject swipeUpArrowSign;
	public GameObject instructionBack;
	public TextMesh instructionText;
	public Renderer arrow;
	private bool isTutorialFinished;
	private int jumpCounter;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		jumpHand.SetActive(false);
		landHand.SetActive(false);
		swipeUpArrowSign.SetActive(false);
	}
	
	internal void HasSwipedOnScreen()
	{
		// Outside the tutorial, this returns unless isTutorialFinished is already set.
		if(Game.isTutorialOn == 0 && !isTutorialFinished)
		{
			return;
		}
		Time.timeScale = 1;
		swipeUpArrowSign.SetActive(false);
		isTutorialFinished = true;
		// The land hint follows 1.2 s later, and landHandShown stops it from showing twice.
		Invoke("ShowLandHand",1.2f);
	}
	
	internal void LandButtonClicked()
	{
		if(Game.isTutorialOn == 1)
		{
		Time.timeScale = 1;
		}
	}
	
	internal void HasTouchedFloor(int jumpCount)
	{
		// The count is stored before the tutorial checks, so it updates outside the tutorial too.
		jumpCounter = jumpCount;
		if(Game.isTutorialOn == 0)
		{
			return;
		}
		if(isTutorialFinished)
		{
			return;
		}
		print("Time Scale");
		// The game pauses on each floor touch, but the jump hand only shows while jumpCount is
		// below 3.
		Time.timeScale = 0f;	
		if(jumpCount < 3)
		{
		ShowJumpHand();
		}
	}
	bool landHandShown;
	internal void ShowLandHand()
	{
		if(landHandShown)
		{
		return;	
		}
		if(Game.isTutorialOn == 0)
		{
			return;
		}
		landHandShown = true;
		// GameUIController's land button is switched on before the game pauses.
		GameUIController.instance.landButton.gameObject.SetActive(true);
		print("Time Scale");
		Time.timeScale = 0f;
		landHand.SetActive(true);		
		instructionBack.SetActive(true);
		instructionText.text = "Tap and Hold the \nLand Button to Land!";
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
	}
	internal void ShowJumpHand()
	{
		if(Game.isTutorialOn == 0)
		{
			return;
		}
		
		jumpHand.SetActive(true);
		instructionBack.SetActive(true);
		instructionText.text = "Tap on Jump Button \nwhen it's Green to Jump!";
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
	}

	int topReachedCounter;
	internal void PlayerReachedTop()
	{
		// The counter and arrow update on every call, but the instruction text changes only on the
		// first.
		topReachedCounter++;
		swipeUpArrowSign.SetActive(true);
		if(topReachedCounter == 1)
		{
			swipeUpArrowSign.SetActive(true);
			instructionText.text = "When in the air swipe \nthe screen up/down, or \nleft/right for stunts !";
			iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
		}
	}
	
	internal void PlayerFirstLandedOnBeam()
	{
		// Swiping is off during the balance lesson until ShowJumpAndSwipeInstruction turns it back
		// on.
		SwipeDetector.instance.gameObject.SetActive(false);
		runHand.SetActive(true);
		instructionBack.SetActive(true);
		instructionText.transform.parent.localPosition = new Vector3(2.1f,1.4f,0);
		runHand.transform.localPosition = new Vector3(3.1f,-1.2f,0);
		runHand.transform.localEulerAngles = new Vector3(0,0,260);
		instructionText.text = "Keep tapping the \nbalance button to \nbalance the player !";
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
	}
	
	bool stabilisedForFirstTime;
	internal void PlayerStabilisedForTheFistTime()
	{
		// This is a one-shot guard. The six-second Invoke runs on scaled time, so a pause delays
		// it.
		if(stabilisedForFirstTime)
		return;
		stabilisedForFirstTime = true;
		runHand.SetActive(false);
		instructionText.transform.parent.localPosition = new Vector3(2.3f,1.6f,0);
		instructionText.text = "Tilt the device to \nmove player left/right \n on the beam !";
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
		Invoke("ShowJumpAndSwipeInstruction",6f);
	}
	
	internal void ShowJumpAndSwipeInstruction()
	{
		// Beam movement is switched off until JumpedForFirstTime. The game pauses with the sprite
		// forced into Balanced at height 1.15.
		MovementOnBeam.shouldWork = false;
		SwipeDetector.instance.gameObject.SetActive(true);
		swipeUpArrowSign.SetActive(true);
		Time.timeScale = 0;
		GamePrefabs.playerImage.PlayAnim("Balanced");
		GamePrefabs.playerImage.transform.localPosition = new Vector3(GamePrefabs.playerImage.transform.localPosition.x,1.15f,0);
		instructionText.transform.parent.localPosition = new Vector3(2.3f,1.6f,0);
		instructionText.text = "Swipe up to jump \nand perform stunts !";
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
	}
	
	internal void JumpedForFirstTime()
	{
	// Beam movement resumes and the swipe arrow is hidden once the first jump is made.
	MovementOnBeam.shouldWork = true;
	swipeUpArrowSign.SetActive(false);	
	}
	
	internal void ShowTimeOutInstruction()
	{
		arrow.enabled = true;
		instructionText.text = "Jump Off the beam \nbefore running out \nof time !";
		runHand.SetActive(true);
		runHand.transform.localPosition = new Vector3(1.2f,2.4f,0);
		// The hand is moved and rotated to point at the time display.
		runHand.transform.localEulerAngles = new Vector3(0,0,-300);
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
	}
	
	internal void FinalInstruction()
	{
	instructionText.text = "Move to the final \njump area and perform \na stunt to jump off!";
		runHand.SetActive(false);
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1f);
	}
}
