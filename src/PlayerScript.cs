/*
 * Holds the player's state and flags and routes input and collisions. Jump calls go to JumpScript,
 * and the land buttons set landPressed and tilt the body. Floor or beam collisions are forwarded
 * to the controller of the current game mode, but only while play is on and the player hasn't
 * crashed.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	internal static PlayerScript instance;
	
	
	public enum PlayerState
	{
		Idle ,
		Running ,
		JumpPressed , 
		HasJumpedFromSaddle		
	}
	
	public PlayerState playerState;
	
	

	private JumpScript jumpScript;

	public float maxSpeed = 10;

	
	internal bool landPressed;

	internal bool hasLandedSuccessfully;

	internal bool hasCrashed;

	internal bool isFoul;
	
	private void Awake ()
	{
		instance = this;
		jumpScript = GetComponent<JumpScript>();
	}
	
	
	private void Start()
	{
		name = "Player";
		
		
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
		
		
		SetVariable();
	}
	
	
	
	internal void SetVariable()
	{
		// Each player index has its own top speed. With boost on, every player gets the highest
		// speed in the table.
		maxSpeed = GameVariables.playersMaxSpeed[ Game.currentPlayerIndex ];
		
		if(GameVaultStats.boostSpeed == 1)
		{
			print("Boost Speed");
			maxSpeed = GameVariables.GetMax(GameVariables.playersMaxSpeed);
		}
		
	}
	
	internal void DoHandJump()
	{
		// Ignored while a jump is already pending, so repeated taps don't restart it.
		if(playerState == PlayerState.JumpPressed)
		{
			return;
		}
		
		jumpScript.InitiateJump(true);
    }

	internal void DoNormalJump()
	{
		if(playerState == PlayerState.JumpPressed )
		{
			return ;
		}
		
		jumpScript.InitiateJump(false);
	}

	internal void LandButtonPressed ()
	{
		landPressed = true;
		transform.eulerAngles = new Vector3( 0 , 0 , -10);
		
	}
	
	internal void LandButtonReleased ()
	{
		// After a successful landing the release is ignored, so landPressed and the -10 degree
		// tilt stay.
		if(hasLandedSuccessfully)
		{
			return;
		}
		landPressed = false;
		transform.eulerAngles = new Vector3( 0 , 0 , 0);

	}
	


	private void OnCollisionEnter ( Collision other)
	{
		if(Game.gameState != Game.GameState.Playing)
		{
			return;
		} 
		
		if(hasCrashed)
		{
			return;
		}
		
		if(other.gameObject.name == "Floor")
		{
			if(Game.gameType == Game.GameType.Vault)
			{
				VaultGameController.instance.OnFloorCollision();
			}
			if(Game.gameType == Game.GameType.Trampoline)
			{
				TrampolineGameController.instance.OnFloorCollision();
            }
			if(Game.gameType == Game.GameType.BeamBalance)
			{
				BeamBalanceGameController.instance.OnFloorCollision();
            }
		}
		
		// Beam contact is forwarded in any game mode, unlike floor contact.
		if(other.gameObject.name == "Beam")
		{
			BeamBalanceGameController.instance.OnBeamCollision();
		}
	}

	internal void Paused() {
		
		playerImage.PauseAnim();
	}

	internal void Continue() {
		playerImage.UnpauseAnim();	
	
	}
	
	
	internal PackedSprite playerImage;
}
