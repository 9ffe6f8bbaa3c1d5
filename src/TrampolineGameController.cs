using UnityEngine;

/// <summary>
/// Drives one trampoline round: jump timing, rebounds, landing checks and the end of the round.
/// Most other scripts reach it through the static instance.
/// </summary>
public class TrampolineGameController : MonoBehaviour
{
	/// <summary>
	/// Set from GameVariables in Awake; Start overrides it for the tutorial (3) and endless mode
	/// (50000).
	/// </summary>
	internal int		targetJumpCount ; 
	
	public TrampolineGUI				trampolineGUI;
	public GameObject					jumpGreenObject;
	
	private PlayerScript 				playerScript;
	private StuntScript 				stuntScript;
	private JumpScript					jumpScript;
	
	private PackedSprite 				playerImage;
	private Rigidbody 					playerRigidBody;
	private Transform 					floorTransform;
	
	public PlayerState playerState = PlayerState.Start;
	
	public UIButton						jumpButton;
	
	bool 								justJumped = false;
	
	public float						jumpingDelta 	 = 1f; 
	
	public float						maxJumpingForce = 9; 
	
	bool 								isPlayerInAir=false;
	
	public float 						lastJumpingForce = 0;
	
	bool 								hasCrashed			= false;
	
	/// <summary>
	/// Static, so it outlives the scene; Start resets it to zero for each round.
	/// </summary>
	public static int 					numberOfJumpDone	=  0;
	 	
	public static int 					numberOfFaults 		= 0;
	int									numberOfFaultsAllowed = 200;
	
	public TextMesh 					jumpTextCount;

	public static TrampolineGameController instance = null;
	
	public static bool canDoTricks = false;
	
	public Vector3						playerInitialPos;
	
	public static int					numberOfTricksInARow;
	
	public GameObject					gridStretched;
	
	bool								playerShouldJump;
	
	float 								playerHeightAtButtonPressed;
	
	
	internal bool						isPlayerInJumpingRegion = true;
	
	public Transform					startPos;
	public Transform					endPos;
	
	public GameObject					grid;
	
	bool								justRebounded;
	
	internal bool						isCrashed = false;
	
	float								hasBeenJumpingForce;
	
	/// <summary>
	/// Runs before any Start, so other scripts can use instance and targetJumpCount from their own
	/// Start.
	/// </summary>
	void Awake()
	{
		instance 				= this;
		targetJumpCount 		= GameVariables.trampolineTargetJump ; 
	}
	
	void Start () 
	{
		// Kept kinematic until the first JumpNow, so the player does not fall or rotate before the
		// round begins.
		GameObject.Find("Player").rigidbody.isKinematic = true;
		
		numberOfTricksInARow  = 0;
		
		maxJumpingForce = GameVariables.playersJumpStrength[Game.currentPlayerIndex];
		
		// in case user bought jump boost, maxJumpForce will be max in array
		if(GameTrampolineStats.boostJump == 1)
		{
			maxJumpingForce 	= GameVariables.GetMax(GameVariables.playersJumpStrength);
			
			print(maxJumpingForce);
		}
		
		
		// if its tutorial then target jump is 3
		if(Game.isTutorialOn == 1)
		{
			// Tutorial jumps start from a fixed force of 7, whatever the player's strength or
			// boost.
			maxJumpingForce = 7;
			
			targetJumpCount = 3;
		}
		
		// if its endless mode then start taking arbitrary big number for jump and false
		if(Game.isEndlessModeOn)
		{
			// Large enough that the jump target and fault limit are never reached in endless mode.
			targetJumpCount 		= 50000;
			numberOfFaultsAllowed 	= 50000;
		}
		
		canDoTricks = false;
		numberOfJumpDone = 0;
		numberOfFaults = 0;
		
		SwipeDetector.instance.gameObject.SetActive(false);
		
		// first get the player script
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		
		
		jumpScript = GameObject.Find("Player").GetComponent<JumpScript>();
		
		playerRigidBody = playerScript.rigidbody;
		
		playerImage = GamePrefabs.playerImage;
		
		playerScript.transform.position = new Vector3(0,-2.1f,0);
		
		playerInitialPos = playerScript.transform.position;
		
		stuntScript = playerScript.GetComponent<StuntScript>();
		
		floorTransform = GameObject.Find("Floor").transform;
		
		jumpTextCount.text = "Jump : "+numberOfJumpDone.ToString()+"/"+targetJumpCount.ToString();
		
		if(Game.isEndlessModeOn)
		{
			jumpTextCount.text = "Stunts : "+numberOfTricksInARow.ToString();
			jumpTextCount.transform.localScale = Vector3.zero;
		}
		
		// Polls every 0.1 s; it only writes text in endless mode, where the counter is scaled to
		// zero anyway.
		InvokeRepeating("UpdateStuntInARow", 0f, 0.1f);	
	}
	
	// player's stunt iin a row is shown updated on jump count booard
	// only applicable in endless mode
	void UpdateStuntInARow()
	{
		if(Game.isEndlessModeOn)
		{
			jumpTextCount.text = "Stunts : "+numberOfTricksInARow.ToString();
		}
	}
	
	
	// called when jump button is clicked
	internal void JumpButtonClicked()
	{
		// if just jumped then return
		if(justJumped)
		{
			return;
		}
		
		
		// Height above the floor with a 1-unit offset; a negative result is clamped to 0.
		float playerHeight = playerScript.transform.position.y - floorTransform.position.y - 1;
		
		if(playerHeight < 0) {playerHeight = 0;}
		
		
		// for height calculation stop toptracking
		Invoke("EnableToptracking", 0.2f);
		
		
		
		// if the player is in falling condition, then prepare for jump
		// so that it can jump in next frame
		if(playerRigidBody.velocity.y < 0)
		{
			// if Tutorial then user can press as many jumps as he wants
			if(Game.isTutorialOn == 1)
			{
				isPlayerInAir = false;
				DoTrampolineJump();			
			}
			else
			{
				playerShouldJump = true;
			}
		}	
		else 
		{
			isPlayerInAir = false;
			DoTrampolineJump();
			// if player has not fallen down already
		}
		
		
		
		// Score is fed the height relative to the start position at the moment of the press, not
		// the jump's peak.
		TrampolineScoreManager.instance.OnJump(playerScript.transform.position.y - playerInitialPos.y);
	}
	
	
	void EnableToptracking()
	{
		jumpScript.EnableToptracking();	
	}
	
	
	// it can be called anywhere in behaviour where player should jump from trampoline
	internal void DoTrampolineJump()
	{
		// Thirty percent of the previous force carries over, e.g. max 9 and last 10 gives 9 + 3 =
		// 12.
		float jumpStrength = maxJumpingForce + lastJumpingForce * 0.3f;
		
		// strength reduces by the horizontal distance of player
		
		float strecth = 1 - Mathf.Abs(playerScript.transform.position.x) / startPos.position.x * 0.5f;
		
		jumpStrength = jumpStrength * strecth;
		
		JumpNow(jumpStrength, true);
	}
	
	
	void JumpNow(float force, bool actualJump)
	{
		// The justJumped guard here also blocks rebounds for 0.25 s after a real jump.
		if(Game.gameState != Game.GameState.Playing) // if game is over then do not jump
			return;
		
		if(justJumped) // player can only jump once
			return;
		
		
		// player is kinematic untill he starts to jump, so that he does not rotate when joint is attached
		playerRigidBody.isKinematic = false;
		
		// make new Velocity = zero and apply force
		playerRigidBody.velocity = Vector3.zero;
		
		
		// A rebound that arrives within 0.2 s of the previous rebound uses the stored
		// hasBeenJumpingForce and is not counted as a jump.
		if(justRebounded)
		{
			print("Just Rebounded");
			
			force = hasBeenJumpingForce;
			
			justRebounded = false;
		}
		else
		{
			numberOfJumpDone++;
			
			if(!Game.isEndlessModeOn)
			{
				jumpTextCount.text  = "Jump : "+numberOfJumpDone.ToString()+"/"+targetJumpCount.ToString();
			}
			
			// now player shoyld jump and got strecthed
			stuntScript.PlayTrampolineJumpAnimation();
			
			// if user has achived the target number of jump success fully
			// show him green jump button and hide this jump button
			
			if(numberOfJumpDone >= targetJumpCount)
			{
				jumpGreenObject.renderer.enabled = false;
				trampolineGUI.HideJumpButton();
				trampolineGUI.EnableLandButton();
			}
		}
		
		
		
		// player can do tricks now as he has jumped
		canDoTricks = true;
		
		
		// now apply forece in both x and y direction
		
		float Sx = - playerScript.transform.position.x / startPos.position.x;
		
		
		// Caps run in order: 14, then the tutorial override, then twice maxJumpingForce, then 15.
		// The tutorial value can only be cut by the last two.
		force = Mathf.Min( force , 14);// make force lower than 15 always
		
				
		if(Game.isTutorialOn == 1)
		{
			// In the tutorial force grows by one per jump: 7, 8, 9 for jumps 1 to 3.
			force = maxJumpingForce + (numberOfJumpDone - 1);
		}
		
		force = Mathf.Min( maxJumpingForce * 2, force);
		
		force = Mathf.Min(15, force);
		
		// VelocityChange ignores mass; velocity was zeroed just above, so this sets the launch
		// speed exactly.
		playerRigidBody.AddForce(new Vector3(Sx ,force,0),ForceMode.VelocityChange);
		
		lastJumpingForce = force; // last jumping force is stored
		
		ShowGridAnimation();
		
		isPlayerInAir = true;
		
		if(actualJump)
		{
			// set justjumped do flase after a while
			justJumped = true;	
			
			Invoke("FalsenJustJumped", .25f);
		}
		
		
		if(Game.isTutorialOn == 1)
		{
			// In the tutorial the button stays disabled until TrampolineTutorial.ShowJumpHand
			// re-enables it.
			jumpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		
	
	}
	
	
	
	////////////////////////////
	/// Game Logic
	////////////////////////////
	
	
	void GetUp()
	{
		Game.gameState = Game.GameState.Playing;
		isCrashed = false;
		
		playerScript.transform.position = playerInitialPos;
		
		playerImage.RevertToStatic();
		
		numberOfTricksInARow = 0;
	}
	
	 
	/// <summary>
	/// Crash outside the jump area: records a penalty, shows the crash for 2 s, then GetUp resets
	/// the player and Playing state.
	/// </summary>
	void BadLanding()
	{
		TrampolineScoreManager.instance.OnLandFailure();
		
		print("Crash");
		playerImage.PlayAnim("Crash Landing");
		
		isCrashed = true;
		
		canDoTricks 				= false;
		
		SwipeDetector.instance.gameObject.SetActive(false);
		
		lastJumpingForce = 0;
		
		// Moving out of Playing makes JumpNow refuse any jumps until GetUp runs.
		Game.gameState = Game.GameState.Start;
		
		// play sound effect
		SoundFxManager.instance.levelFailSound.Play();
		
		// this for the crash animation to show atleast
		Invoke("GetUp", 2);
	}
	
	
	internal void ShowGridAnimation()
	{
		
		grid.SetActive(false);
		gridStretched.SetActive(true);
		
		// The stretched grid shows for 0.2 s while the punch tween runs for 0.4 s.
		Invoke("ShowNormalGrid", 0.2f);
		
		iTween.PunchScale( gridStretched, new Vector3(0.02f, 0.02f, 0.02f) , 0.4f);
	}
	
	
	void ShowNormalGrid()
	{
		grid.SetActive(true);
		gridStretched.SetActive(false);
	}
	
	
	
	
	/// <summary>
	/// Floor contact decides whether the player crashes, lands and finishes, or bounces again.
	/// </summary>
	internal void OnFloorCollision()
	{
		// first check player Position
		
		if(grid == null) {grid = GameObject.Find("Grid"); return;}
		
		// if player is not in proper jumping area then consider him crashed
		if(playerScript.transform.position.x > startPos.position.x || playerScript.transform.position.x < endPos.position.x)
		{
			BadLanding();
			
			return;
		}
		
		
		// Landing during any animation except indexes 10 and 11 counts as a crash.
		if(playerImage.IsAnimating() && playerImage.CurAnimIndex != 10 && playerImage.CurAnimIndex != 11)
		{
			BadLanding();
			
			return;
		}
		
		
		// if its endless mode, then play landing directly 
		if(Game.isEndlessModeOn)
		{
			if(playerScript.landPressed)
			{
				// player has stopped rotating so, he has landed
				playerScript.hasLandedSuccessfully = true;
				
				
				// he should playe landing animation now
				playerImage.PlayAnim("Landing");
				
				float offSetFromCenter = Mathf.Abs(playerScript.transform.position.x) ;
				
				canDoTricks = false;
				
				GameIsFinished();
				
				return;
			}
		}
		
		
		
		// as player has fallen now we check if he has crashed or is still in air
		
		
		// we ckeck it if the player has actually completed the target jumps
		if(numberOfJumpDone >= targetJumpCount)
		{

			// With the perfect-landing purchase, reaching the target always lands successfully,
			// whether or not land was pressed.
			if(GameTrampolineStats.perfectLanding == 1)
			{
				playerScript.landPressed = true;
				
				playerScript.hasLandedSuccessfully = true;
				
				playerImage.PlayAnim("Landing");
				
				float offSetFromCenter = Mathf.Abs(playerScript.transform.position.x) ;
				
				canDoTricks = false;
				
				GameIsFinished();
				
				return;
			}
			

			
			// if land is presses then the player will have a perfect Landing
			if(playerScript.landPressed)
			{
				// player has stopped rotating so, he has landed
				playerScript.hasLandedSuccessfully = true;
				
				// he should playe landing animation now
				playerImage.PlayAnim("Landing");
				
				float offSetFromCenter = Mathf.Abs(playerScript.transform.position.x) ;
				
				canDoTricks = false;
				
				GameIsFinished();
				
				return;
			}
			// if player pressed tricks, this is crash case
			else
			{
				canDoTricks = false;
				
				// player has stopped rotating so, he has landed
				// but its crash case
				print("Crash");
				playerImage.PlayAnim("Crash Landing");
			    playerScript.hasCrashed = true;				
				GameIsOver();
			}
		}
		// if player has not completed the target jump then player is still stunting and continuing
		// no need to do anything here
		
		
		
		// if however jump Force is too low
		if(!playerShouldJump)
		{
			// this lastjumping force will be used for tricks later
			lastJumpingForce = lastJumpingForce * 0.5f ;
		}
		
		
		
		// player is not in air any more
		isPlayerInAir = false;
		
		
		// which means player was actually jumping
		if(lastJumpingForce > 2)
		{
			// if tutorial then pause
			if(Game.isTutorialOn == 1)
			{
				TrampolineTutorial.instance.HasTouchedFloor(numberOfJumpDone);
			}
				
			else
			{
				// show grid animation
				ShowGridAnimation();
					
				if(playerShouldJump)
				{
					playerShouldJump = false;
					
					// next jump shou have a bit more force
					float jumpForce = lastJumpingForce + lastJumpingForce*0.2f;
					
					// do trampoline jump now
					JumpNow(jumpForce, true);	
				}
				// if player should not jump, rebound
				else
				{
					// Stored rebound force is 2.4 times the last force, e.g. 5 gives 12, used if
					// the next contact comes within 0.2 s.
					hasBeenJumpingForce = lastJumpingForce*2 + lastJumpingForce*2*0.2f;
					
					// actualJump is false, so justJumped stays unset and the rebound does not
					// block the next press.
					JumpNow(lastJumpingForce, false);	
					
					justRebounded = true;
					
					Invoke("FalsenJustRebounded", 0.2f);
				}
			}
		
		}
		
		// if player was not jumping then that would be a case where player presed jump after
		// its rigidbody velocity is zero, as he had already been stunting(rigidbody kinematic=false)
		// let him jump again
		else
		{
			numberOfTricksInARow = 0;
			
			// which is fault of player and he may fall in wrong foot or may 
			// land sitting on floor. no need to even play falliung animation
			// if he fails to jump
			if(Game.gameState == Game.GameState.Playing )
			{
				playerImage.RevertToStatic();
			}
			
			canDoTricks = false;
			
			// if he has no force then just crash and return
			
			return;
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
	
	/// <summary>
	/// Successful finish; the score screen opens after a 2 s delay.
	/// </summary>
	internal void GameIsFinished()
	{
		Game.gameState = Game.GameState.Finish;
		
		TrampolineScoreManager.instance.OnLandSuccess();
		
		// hide buttons held in hand
		HideGamePlayButtons();
		
		// play sound effect
		SoundFxManager.instance.levelClearSound.Play();
		
		// after some seconds, show score screen
		GamePlayGUI.instance.Invoke("ShowScoreScreen",2f);
	}
	
	internal void GameIsOver()
	{
		// change the gamestate to gameover
		Game.gameState = Game.GameState.GameOver;
		
		// hide cloase and Tricks button
		HideGamePlayButtons();
		
		// play sound effect
		SoundFxManager.instance.levelFailSound.Play();
		
		// after some seconds, show score screen
		GamePlayGUI.instance.Invoke("ShowScoreScreen",2f);
	}
	
	// hides keys and buttons from hand off player
	internal void HideGamePlayButtons()
	{
		StuntButtonsPanelScript.instance.SendBackStuntButtons();
	}
	
		
	public enum PlayerState
	{
		Start,
		Jumping,
		FinishedJumping,
		Foul
	}
}
