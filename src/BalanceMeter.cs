/*
 * Tracks the player's balance on the beam as a value from 0 (fallen) to 1 (steady) and tilts the
 * player sprite's container to match. PlayerLandedOnBeam subtracts the landing's instability from
 * the last balance. It then starts a check every 0.1 s that drains balance until it reaches 1,
 * which plays the balanced animation, or 0, which causes a crash. BalanceButtonClicked pushes the
 * balance back up. balance and lastBalance are static, so the GUI bar and the game controller read
 * and reset them directly.
 */
using UnityEngine;

public class BalanceMeter : MonoBehaviour {

	public static float balance = 1;
	public static float lastBalance = 1;
	public static BalanceMeter instance;
	private PlayerScript playerScript;
	private StuntScript stuntScript;
	private JumpScript jumpScript;
	private PackedSprite playerImage;
	private Transform playerContainer;
	internal bool stabalizePressed;
	public float disBalancingSpeed = 0.02f;
	public float balancingSpeed = 0.02f;
	public float _balance;
	public BoxCollider beamCollider;
	public BeamBalanceGameController gameController;
	 float angleZ;
	float targetAngle;
	int direction = 1;
	void Awake()
	{
		instance = this;
	}
	void Start () {
		Invoke("CheckIfToDisplay",0.1f);
		balance = 1;
		lastBalance = 1;
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		jumpScript = GameObject.Find("Player").GetComponent<JumpScript>();
		playerImage = GamePrefabs.playerImage;
		playerContainer = playerImage.transform.parent;
		stuntScript = playerScript.GetComponent<StuntScript>();
	}

	void CheckIfToDisplay()
	{
		// With the betterBalance upgrade outside the tutorial, the meter is hidden by zero scale
		// while its object stays active.
		if(GameBeamBalanceStats.betterBalance == 1 && Game.isTutorialOn == 0)
		{
			transform.localScale = Vector3.zero;
		}
	}

	internal void PlayerLandedOnBeam(float val)
	{
		// For example, a lastBalance of 1 and an instability of 0.2 give 0.8. Under betterBalance
		// the value is forced to 1, so the first check reports balanced at once.
		balance = lastBalance - val;
		
		if(GameBeamBalanceStats.betterBalance == 1 && Game.isTutorialOn == 0)
		{
			balance = 1;
		}
		// This repeating check is cancelled once the player is balanced, has crashed or jumps
		// while unsteady.
		InvokeRepeating("CheckForStabilize",0,0.1f);
	}
	void PlayerStabalized()
	{
		
	}

	internal void PlayerCrashed()
	{
		beamCollider.enabled = false;
		playerImage.PlayAnim("Crash Landing");
		playerScript.hasCrashed = true;
		if(Game.isEndlessModeOn)
		{
			gameController.GetUp();
		}
		else
			gameController.BadLanding();
	}

	void FixedUpdate () {
		if(playerScript.hasCrashed)
		{
			playerContainer.localEulerAngles = new Vector3(0 , 0, 0);
			return;
		}
		if(playerImage.CurAnimIndex == 0)
		{
			playerContainer.localEulerAngles = new Vector3(0 , 0, 0);
			return;
		}
		_balance = balance;
		// Exactly 1 or 0 means no sway, so the angle snaps to level.
		if(balance == 1 || balance == 0)
		{
			angleZ = 0;
			targetAngle = 0;
		}
		else
		{
			
			// The direction flips once the angle is within 1 degree of its target, so the sprite
			// rocks side to side. For example, a balance of 0.6 swings between +18 and -18
			// degrees.
			if(Mathf.Abs(angleZ - targetAngle) < 1)
			{
			direction = -direction;
			}
			
			targetAngle = (45 * (1 - balance))*direction;
		}
		
		// Easing toward the target by a factor of 4·deltaTime gives a smooth swing instead of a
		// jump.
		angleZ = Mathf.Lerp(angleZ,targetAngle,4 * Time.deltaTime);
		
		playerContainer.localEulerAngles = new Vector3(0 , 0,angleZ);
    }
	
	internal void JumpPressedWhileInstable()
	{
		// The current balance is kept so that the next landing subtracts from it, and then the
		// drain stops while the player is airborne.
		lastBalance = balance;
		balance = 1;
		CancelInvoke("CheckForStabilize");
    }
	
	void CheckForStabilize()
	{
		if(playerScript.hasCrashed)
		return;
		// Each check removes disBalancingSpeed, which is 0.02 by default, or 0.2 per second. Left
		// alone, a balance of 0.6 reaches 0 after 30 checks, about 3 seconds.
		if(balance >= 1)
		{balance = 1;
		playerImage.PlayAnim("Balanced");
		CancelInvoke("CheckForStabilize");
			PlayerStabalized();
			if(Game.isTutorialOn == 1)
			{
			BeamBalanceTutorial.instance.PlayerStabilisedForTheFistTime();
			}
		}
		else
		{
			balance -=disBalancingSpeed ;
			lastBalance = balance;
			if(playerImage.CurAnimIndex != 0)
			{
				playerImage.PlayAnim("Balance");
			}
			if(balance <= 0)
			{
				balance = 0;
				CancelInvoke("CheckForStabilize");
				PlayerCrashed();
			}
		}
    }
	/// <summary>
	/// The result is clamped to 0..1, and lastBalance follows it so that the GUI bar reflects the
	/// change.
	/// </summary>
	void BalanceButtonClicked()
	{
		balance +=balancingSpeed;
		balance = Mathf.Clamp(balance,0,1);
		lastBalance = balance;
	}
}
