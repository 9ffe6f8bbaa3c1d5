/*
 * Drives the run-up from taps. IncreaseSpeed raises targetSpeed. Update eases currentSpeed toward
 * it, lets targetSpeed decay once the justPressed hold ends, and moves the player. A 0.2 second
 * timer keeps the running animation's frame rate in step with speed.
 */
using UnityEngine;

public class PlayerSpeedController : MonoBehaviour {

	public static PlayerSpeedController instance;

	private PlayerScript playerScript;

	public float currentSpeed;
	public float targetSpeed;
	
	public float increasingSpeed = 2;
	public float decreasingSpeed = 1;
	
	public float speedDecreaseDelay = 0.4f;
	
	internal bool justPressed;

	private Transform myTransform;
	
	private PackedSprite playerImage;
	
	public float testingConstantSpeed = 0;

    private void Awake ()
	{
		instance = this;
	}
	
	private void Start ()
	{	
		myTransform = transform;
		
		playerScript = GetComponent<PlayerScript>();

		currentSpeed = 0;
		targetSpeed = 0;
		
		InvokeRepeating("UpdateRunningAnimation" , 0 , 0.2f );
		
		playerImage = GamePrefabs.playerImage;
		playerImage.animations[0].framerate = 0;
		playerImage.StopAnim();

	}
	
	private void UpdateRunningAnimation()
	{
		if(playerScript.playerState != PlayerScript.PlayerState.Running)
		{
			return;
		}
		
		if(Time.timeScale == 0)
		{
			return;
		}
		
		// Below a speed of 1 the run counts as stopped: speed snaps to 0 and the animation halts.
		if(currentSpeed < 1)
		{
			currentSpeed = 0;
			playerImage.animations[0].framerate = 0;
			playerImage.StopAnim();

			return ; 
		}
		
		
		// The frame rate is four times the target speed, with a floor of 5: a target of 3 gives
		// 12.
		float runningFarame =  Mathf.Max(5 , targetSpeed*4);
		
		playerImage.animations[0].framerate = runningFarame;
		int frame = playerImage.GetCurAnim().GetCurPosition();
		
		playerImage.PlayAnim(0 , frame);
	}
    
	private void Update ()
	{
		if(GameUIController.instance.isGoingToMainMenu)
		{
			return;
        }

		if( playerScript.playerState != PlayerScript.PlayerState.Running )
		{
			return;
		}
		
		currentSpeed = Mathf.Lerp( currentSpeed , targetSpeed , increasingSpeed * Time.deltaTime);

		if(false == justPressed)
		{
			if(playerScript.isFoul)
			{
				// After a foul the decay rate scales with currentSpeed, so a fast runner brakes
				// harder.
				targetSpeed = Mathf.Lerp( targetSpeed , 0 , decreasingSpeed * currentSpeed *Time.deltaTime);
			}
			else 
			{
				targetSpeed = Mathf.Lerp( targetSpeed , 0 , decreasingSpeed *Time.deltaTime);
			}
		}
		
		// Translate moves in local space, so the run direction follows the body's rotation.
		myTransform.Translate( Vector3.left * currentSpeed * Time.deltaTime );
	}
	
	internal void IncreaseSpeed()
	{
		if(playerScript.isFoul)
		{
			return;
		}
		
		if( playerScript.playerState != PlayerScript.PlayerState.Idle &&  playerScript.playerState != PlayerScript.PlayerState.Running )
		{
			return;
		}
		
		if( playerScript.playerState == PlayerScript.PlayerState.Idle )
		{
			playerScript.playerState = PlayerScript.PlayerState.Running;
		}

		// A positive testingConstantSpeed overrides all tap logic and fixes the speed; its default
		// of 0 leaves this path off.
		if(testingConstantSpeed > 0)
		{
			justPressed = true;
			targetSpeed = testingConstantSpeed;
			currentSpeed = targetSpeed;

			return;
		}
		
		if( GameVaultStats.kidsMode == 1 && Game.isKidsModeOn == true )
		{
			justPressed = true;
			targetSpeed = GameVariables.kidsModeSpeed;
			currentSpeed = targetSpeed;
			return;
		}
		
		
		// Each tap adds 2, capped at PlayerScript's maxSpeed; with maxSpeed 10, five taps reach
		// the cap. currentSpeed is raised to at least 2 so the first tap moves the player at once.
		targetSpeed += 2;
		targetSpeed = Mathf.Clamp(  targetSpeed , 0 , playerScript.maxSpeed);
		
		currentSpeed = Mathf.Max(2 , currentSpeed);
        
		justPressed = true;
		
		// Each tap restarts the hold, so decay starts only speedDecreaseDelay seconds after the
		// last tap.
		CancelInvoke("ToggleJustPressed");
		Invoke("ToggleJustPressed" , speedDecreaseDelay);
	}
	
	private void ToggleJustPressed()
	{
		justPressed = false;
	}
}
