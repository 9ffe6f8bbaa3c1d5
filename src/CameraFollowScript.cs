/*
 * Keeps a camera trailing the player sideways and vertically. Update picks a horizontal lead,
 * playerOffSet, from the game mode and player state. LateUpdate runs after movement and eases the
 * camera toward the player, shifted by that lead.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour {
	
	private Camera myCamera;
	
	private Transform myTransform;
	public Transform targetTransform;
	
	
	public float followSpeed;
	public float minY;
	public float maxy = 6;
	
	private PlayerScript playerScript;
	private PlayerSpeedController playerSpeedController;
	
	
	private Vector3 targetPos;
	
	private float xPos;
	private float yPos;
	
	
	private float playerOffSet;

	
	private void Start ()
	{
		myCamera = this.camera;

		myTransform = this.transform;

		// Finds the player by object name; PlayerScript renames its own object to Player in its
		// Start.
		targetTransform = GameObject.Find("Player").transform;

		playerScript = targetTransform.GetComponent<PlayerScript>();

		playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
	}
	
	private void Update ()
	{
		if(!targetTransform)
		{ 
			return;
		}

		if(Game.gameType == Game.GameType.Vault)
		{
			if( 
				playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle ||
				playerScript.isFoul
			)  
			{
				// Once the player is in the air or has fouled, the lead decays toward zero so the
				// camera centres on them.
				playerOffSet = Mathf.Lerp(playerOffSet , 0 , 2*Time.deltaTime);
			}
			else if(targetTransform.position.y > 0)
			{
				// Above ground the lead shrinks with height and is held between 0 and 3: at y 0.5
				// it is 1.5.
				playerOffSet = 2 - targetTransform.position.y;
				playerOffSet = Mathf.Clamp(playerOffSet , 0 , 3);
			}
			else
			{
				// On or below the ground the lead grows with zoom: an orthographic size of 3.5
				// gives 3.
				playerOffSet = 2.5f + (myCamera.orthographicSize - 3);
			}
		}
		else if(Game.gameType == Game.GameType.BeamBalance)
		{
			if( 
			   playerScript.isFoul   || 
			   BeamBalanceGameController.hasJumpedOnBeam 
			) 
			{
				playerOffSet = Mathf.Lerp(playerOffSet , 0 , 2*Time.deltaTime);
			}
			else if(targetTransform.position.y > 0)
			{
				playerOffSet = 2 - targetTransform.position.y;
				playerOffSet = Mathf.Clamp(playerOffSet , 0 , 3);
			}
			else
			{
				playerOffSet = 2.5f + (myCamera.orthographicSize - 3);
			}
		}
	}
	
	private void LateUpdate ()
	{
		if(!targetTransform)
		{
			return;
		}
		
		xPos = targetTransform.position.x - playerOffSet;
		
		// The camera's x never goes past 0 and its y never drops below 0.
		xPos = Mathf.Min(0 , xPos );
		
		yPos = Mathf.Max(0 , targetTransform.position.y);
		
		targetPos =  new Vector3( xPos , yPos , myTransform.position.z);
		
		myTransform.position = Vector3.Lerp( myTransform.position , targetPos , followSpeed*Time.deltaTime);
	}
}
