/*
 * Runs one beam-balance round: jumps, landings, falls and the end of play. Start resets the static
 * round state, takes the jump force for the current player (7 in the tutorial) and places the
 * player. OnSwipeUp leads to JumpNow, which scales force by BalanceMeter.balance and, by x
 * position, either dismounts from the saddle or hops on the beam. OnBeamCollision starts the timer
 * on the first contact and afterwards either rejects bad landings or passes the built-up
 * instability to BalanceMeter. Falls go through BadLanding or GetUp to a respawn two seconds
 * later.
 */
using UnityEngine;

public class BeamBalanceGameController : MonoBehaviour {

	public static BeamBalanceGameController instance;
	public Transform beamJumpPos;
	public Transform beamEndPos;
	public BalanceMeter balanceMeter;
	public BeamBalanceGUI beamBalanceGUI;
	
	private PlayerScript playerScript;
	private StuntScript stuntScript;
	private JumpScript jumpScript;
	private PackedSprite playerImage;
	private Rigidbody playerRigidBody;
	public PlayerState playerState;
	public enum PlayerState
	{
		Start,Jumping,FinishedJumping,Foul
	}
	public UIButton jumpButton;
	
	public static bool canDoTricks = true;
	private bool justJumped;
	
	/// <summary>
	/// Instability grows by 0.2 per beam hop and is capped at 0.6 on landing.
	/// </summary>
	public static float instability = 0.2f;
	private bool isPlayerInAir;
	public static bool hasJumpedOnBeam;
	public BoxCollider beamCollider;
	
	public float jumpingDelta = 1;
	public float maxJumpingForce = 9;
	
	private Vector3 playerInitialPos;
	public static int numberOfTricksInARow;
	public static bool isTimeUp;
	public Transform startPos;
	public Transform endPos;
	private bool justRebounded;
	void Awake()
	{
	instance = this;
	}
	void Start () {
		Game.gameState = Game.GameState.Playing;
		isTimeUp = false;
		numberOfTricksInARow = 0;
		instability = 0.2f;
		hasJumpedOnBeam = false;
		maxJumpingForce = GameVariables.playersJumpStrengthBeam[Game.currentPlayerIndex];
		if(Game.isTutorialOn == 1)
		{
		maxJumpingForce = 7;
		}
		SwipeDetector.instance.gameObject.SetActive(false);
		canDoTricks = true;
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		jumpScript = GameObject.Find("Player").GetComponent<JumpScript>();
		playerRigidBody = playerScript.rigidbody;
		playerImage = GamePrefabs.playerImage;
		playerInitialPos = playerScript.transform.position;
		stuntScript = playerScript.GetComponent<StuntScript>();
		// The player is moved to a fixed start point, after its previous position has been saved.
		playerScript.transform.position = new Vector3(2.5f,-2.85f,0);
	}
	
	internal void OnSwipeUp()
	{
		// justJumped blocks repeated jumps for 0.25 s after each jump.
		if(justJumped)
		return;
		Invoke("EnableToptracking",0.2f);
		if(!isPlayerInAir)
		{
			
			DoTrampolineJump();
			
			// The jump runs before this reset, so its force still uses the unsteady balance.
			// Afterwards the balance is saved and set to 1, which stops the drain while the player
			// is in the air.
			if(BalanceMeter.balance != 1)
			{
				balanceMeter.JumpPressedWhileInstable();
			}
			
		}
	}
	
	void EnableToptracking()
	{
		jumpScript.EnableToptracking();
	}
	
	internal void DoTrampolineJump()
	{
		float jumpingForce = maxJumpingForce;
		JumpNow(jumpingForce);
	}
	
	void JumpNow(float force)
	{
		if(Game.gameState != Game.GameState.Playing)
		{
		return;	
		}
		print("Jumped");
		playerRigidBody.velocity = Vector3.zero;
		// When justRebounded is set, the trampoline animation is skipped once and the flag
		// cleared.
		if(justRebounded)
		{
			justRebounded = false;
		}
		else
		{
			stuntScript.PlayTrampolineJumpAnimation();
		}
		print("Force : " + force);
		
		canDoTricks = true;
		// Force ranges from half to full strength. For example, with a maximum of 9 and a balance
		// of 0.6, the force is 9 × 0.8 = 7.2.
		force = maxJumpingForce * (0.5f + BalanceMeter.balance * 0.5f);
		bool jumpedFromSaddle = false;
		// The saddle zone is any x strictly between beamEndPos and beamJumpPos.
		if(playerScript.transform.position.x < beamJumpPos.position.x)
		{
			if(playerScript.transform.position.x > beamEndPos.position.x)
			{
			//player has jumped from saddle
				Vector3 force1 = new Vector3(-0.3f,0.65f,0);
				playerScript.playerState = PlayerScript.PlayerState.HasJumpedFromSaddle;
				// The impulse follows (-0.3, 0.65) scaled by force, so a force of 7.2 gives
				// (-2.16, 4.68).
				playerRigidBody.AddForce(force1 * force,ForceMode.Impulse);
				SoundFxManager.instance.saddleSound.Play();
				StuntButtonsPanelScript.instance.twistFlipButton.gameObject.SetActive(true);
				StuntButtonsPanelScript.instance.rotateButton.gameObject.SetActive(false);
				playerImage.transform.localEulerAngles = new Vector3(0,0,0);
				// The countdown stops so that time cannot expire during the dismount.
				BBTimeManager.instance.StopUpdatingTime();
				if(Game.isTutorialOn == 0)
				{
					beamBalanceGUI.EnableLandButton();
				}
				else if(Game.isTutorialOn == 1)
				{
					SwipeDetector.instance.gameObject.SetActive(false);
				}
				jumpedFromSaddle = true;
			}
		}
		
		if(!jumpedFromSaddle)
		{
	        // The sprite's y rotation picks the sideways push: 0 sends the player left, anything
	        // else sends it right. VelocityChange ignores mass.
	        if (playerImage.transform.localEulerAngles.y == 0)
			{
				playerRigidBody.AddForce(new Vector3(-0.5f,force,0),ForceMode.VelocityChange);
			}
			else
			{
				playerRigidBody.AddForce(new Vector3(0.5f,force,0),ForceMode.VelocityChange);
			}
	        // Every beam hop adds 0.2 instability, which the next landing passes to the balance
	        // meter.
	        instability += 0.2f;
		}
        isPlayerInAir = true;
		justJumped = true;
		Invoke("FalsenJustJumped",0.25f);
		if(Game.isTutorialOn == 1)
		{
			jumpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	
	internal void BadLanding()
	{
		playerImage.PlayAnim("Crash Landing");
		playerScript.hasCrashed = true;
		beamCollider.enabled = false;
		SwipeDetector.instance.gameObject.SetActive(false);
		Game.gameState = Game.GameState.Start;
		SoundFxManager.instance.levelFailSound.Play();

		Invoke("_GetUp",2);
	}
	
	/// <summary>
	/// Runs the same steps as BadLanding and is the endless-mode route for a fall.
	/// </summary>
	internal void GetUp()
	{
		beamCollider.enabled = false;
		playerImage.PlayAnim("Crash Landing");
		playerScript.hasCrashed = true;
		SwipeDetector.instance.gameObject.SetActive(false);
		Game.gameState = Game.GameState.Start;
		SoundFxManager.instance.levelFailSound.Play();
		Invoke("_GetUp",2);
	}
	
	internal void _GetUp()
	{
		// Execution score is reduced, balance is reset, and the player respawns at (-32, -0.5) in
		// free fall with the trick streak cleared.
		BeamBalanceScoreManager.instance.OnFall();
		BalanceMeter.balance = 1;
		BalanceMeter.lastBalance = 1;
		playerScript.hasCrashed = false;
		beamCollider.enabled = true;
		Game.gameState = Game.GameState.Playing;
		SwipeDetector.instance.gameObject.SetActive(true);
		playerScript.transform.position = new Vector3(-32,-0.5f,0);
		playerImage.PlayAnim("Free Fall");

		numberOfTricksInARow = 0;
	}
	
	
	internal void OnFloorCollision()
	{
		// Floor contact after a saddle dismount goes to VaultGameController; otherwise it counts
		// as a fall.
		if(PlayerScript.instance.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle)
		{
			VaultGameController.instance.OnFloorCollision();
		}
		else if(Game.isEndlessModeOn)
		{
			GetUp();
		}
		else
		BalanceMeter.instance.PlayerCrashed();
	}
	
	bool firstTimeCollision = true;
	internal void OnBeamCollision()
	{
		// The first beam contact only brings the stunt buttons forward and starts the timer, with
		// no balance check.
		if(firstTimeCollision)
		{
		StuntButtonsPanelScript.instance.BringForwardStuntButtons(0.5f);
			firstTimeCollision = false;
			if(Game.isTutorialOn == 1)
			{
			BeamBalanceTutorial.instance.PlayerFirstLandedOnBeam();
			}
			BBTimeManager.instance.StartUpdatingTime();
		}
		else
		{
		// A landing with x above startPos or below endPos is off the beam and counts as a fall.
		if(playerScript.transform.position.x > startPos.position.x ||playerScript.transform.position.x < endPos.position.x)
		{
		print("bbbbbbbbbbbbbb");
			if(Game.isEndlessModeOn)
			{
				GetUp();
			}
			else
			BadLanding();
			return;
		}
		if(playerImage.IsAnimating())
		{
		// Landing while any animation other than index 10 or 11 is playing counts as a bad
		// landing.
		if(playerImage.CurAnimIndex != 10 && playerImage.CurAnimIndex != 11)
		{
			if(Game.isEndlessModeOn)
			{
				GetUp();
			}
			else
			BadLanding();
			return;
		}
		}
		isPlayerInAir = false;
		if(Game.gameState == Game.GameState.Playing)
		{
		SoundFxManager.instance.springBoardSound.Play();
		// For example, one hop gives 0.2 instability, so a lastBalance of 1 lands at 0.8. The
		// value then resets to 0 for the next hop.
		instability = Mathf.Min(0.6f,instability);
		balanceMeter.PlayerLandedOnBeam(instability);
		
		instability = 0;
		}
		// Tricks stay disabled on the beam until the next jump sets the flag again.
		canDoTricks = false;
        	
		}
	}
	
	void FalsenJustJumped()
	{
	justJumped = false;
	}
	void FalsenJustRebounded()
	{
	justRebounded = false;
	}
	
	internal void GameIsFinished()
	{
		Game.gameState = Game.GameState.Finish;
		// Only a finished round clears the penalty. GameIsOver leaves the penalty untouched.
		BeamBalanceScoreManager.instance.OnLandSuccess();
		HideGamePlayButtons();
		SoundFxManager.instance.levelClearSound.Play();
		// The score screen appears 2 seconds later, through Invoke on GamePlayGUI.
		GamePlayGUI.instance.Invoke("ShowScoreScreen",2f);
	}
	
	internal void GameIsOver()
	{
		Game.gameState = Game.GameState.GameOver;
		HideGamePlayButtons();
		SwipeDetector.instance.gameObject.SetActive(false);
		SoundFxManager.instance.levelFailSound.Play();
		GamePlayGUI.instance.Invoke("ShowScoreScreen",2f);
	}
	
	internal void HideGamePlayButtons()
	{
		BeamBalanceGUI.instance.handJumpButton.gameObject.SetActive(false);
		BeamBalanceGUI.instance.runButton.gameObject.SetActive(false);
		BeamBalanceGUI.instance.normalJumpButton.gameObject.SetActive(false);
		StuntButtonsPanelScript.instance.SendBackStuntButtons();
	}
}
