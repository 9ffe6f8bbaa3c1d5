/*
 * Sets up and refreshes the beam-balance on-screen controls. Awake sets the game type, widens and
 * shifts the "Jumping Area" in kids mode, and labels the attempt number. Start hides the land and
 * jump buttons, swaps in the rotate stunt button, and redraws the balance bar every 0.1 s. Button
 * handlers forward to the speed controller, the player script or BeamBalanceGameController.
 * EnableLandButton and DisableLandButton switch the land control in and out around a saddle
 * dismount.
 */
using UnityEngine;

public class BeamBalanceGUI : MonoBehaviour {

	public static BeamBalanceGUI instance;
	public BeamBalanceGameController gameController;
	private PlayerScript playerScript;
	
	private PlayerSpeedController playerSpeedController;
	public UISlider balanceBar;
	public UIButton runButton;
	public UIButton jumpButton;
	public UIButton handJumpButton;
	public UIButton normalJumpButton;
	public UIButton landButton;
	public TextMesh timeText;
	public TextMesh scoreText;
	public TextMesh scoreLabel;
	public GameObject swipeUpText;
	public TextMesh attemptText;
	void Awake()
	{
		instance = this;
		Game.gameType = Game.GameType.BeamBalance;
		
		if(Game.isKidsModeOn && GameVaultStats.kidsMode == 1)
		{
			// The area's width is scaled by 1.5 while its height and depth stay unchanged.
			GameObject.Find("Jumping Area").transform.localScale = new Vector3(GameObject.Find("Jumping Area").transform.localScale.x * 1.5f,GameObject.Find("Jumping Area").transform.localScale.y,GameObject.Find("Jumping Area").transform.localScale.z);
			// The area is shifted 2 units to the right.
			GameObject.Find("Jumping Area").transform.localPosition = new Vector3(GameObject.Find("Jumping Area").transform.localPosition.x + 2f,GameObject.Find("Jumping Area").transform.localPosition.y,GameObject.Find("Jumping Area").transform.localPosition.z);
		}
		if(GameStatsManager.numberOfAttempts == 0)
		{
			attemptText.text = "First Attempt";
		}
		else if(GameStatsManager.numberOfAttempts == 1)
		{
			attemptText.text = "Second Attempt";
		}
		else
		{
			// Any count of two or more attempts shows this label.
			attemptText.text = "Third Attempt";
		}
	}
	void Start () {
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
		landButton.gameObject.SetActive(false);
		jumpButton.gameObject.SetActive(false);
		// After a 0.1 s delay, the land button is moved far off screen and scaled to zero if
		// perfectLanding is owned outside the tutorial, rather than being deactivated.
		Invoke("CheckForLaneButton",0.1f);
		StuntButtonsPanelScript.instance.twistFlipButton.gameObject.SetActive(false);
		StuntButtonsPanelScript.instance.rotateButton.gameObject.SetActive(true);
		scoreText.text = "0";
		if(Game.isTutorialOn == 0)
		{
		swipeUpText.gameObject.SetActive(false);
		}
		InvokeRepeating("UpdateGUI",0,0.1f);
	}
	
	void CheckForLaneButton()
	{
		if(GameBeamBalanceStats.perfectLanding == 1 && Game.isTutorialOn == 0)
		{
			landButton.transform.position = new Vector3(1000,1000,1000);
			landButton.transform.localScale = Vector3.zero;
		}
	}
	void UpdateGUI()
	{if(PlayerScript.instance)
{	
		// The bar shows imbalance rather than balance, so a lastBalance of 0.7 fills it to 0.3.
		balanceBar.Value = 1 - BalanceMeter.lastBalance;
}
	}
	internal void RunButtonClicked()
	{
		playerSpeedController.IncreaseSpeed();
	}
	
	internal void HandJumpButtonClicked()
	{
		if(Game.isTutorialOn == 1)
		{
			// The tutorial pauses with timeScale 0, so the hand jump first resumes time and the
			// player.
			Time.timeScale = 1;
			playerScript.Continue();
		TutorialScript.instance.HideJumpHandIcon();
		}
		// The hand jump only happens inside the jump area.
		if(JumpScript.instance.isInsideJumpArea())
		{
			playerScript.DoHandJump();
		}
	}
	
	internal void SwipedUPForJump()
	{
		// The first-jump tutorial step fires only if the swipe came while the game was paused.
		if(Game.isTutorialOn == 1 && Time.timeScale == 0)
		{
		BeamBalanceTutorial.instance.JumpedForFirstTime();
		}
		// Time is resumed and swiping re-enabled before the jump is forwarded.
		Time.timeScale = 1;
		SwipeDetector.instance.gameObject.SetActive(true);
		
		gameController.OnSwipeUp();
	}
	 
	internal void EnableLandButton()
	{
		handJumpButton.gameObject.gameObject.SetActive(false);
		normalJumpButton.gameObject.gameObject.SetActive(false);
		landButton.gameObject.gameObject.SetActive(true);
		iTween.PunchScale(landButton.gameObject,new Vector3(0.6f,0.6f,0.6f),1f);
		SoundFxManager.instance.landButtonActiveSound.Play();
	}
	
	internal void DisableLandButton()
	{
		// The button stops taking input and is hidden, but its object stays active.
		landButton.controlIsEnabled = false;
		landButton.gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
	
	internal void PlayerJumpedOnBeam()
	{
		runButton.gameObject.gameObject.SetActive(false);
		handJumpButton.gameObject.gameObject.SetActive(false);
	}
}
