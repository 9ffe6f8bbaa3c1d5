/*
 * Moves its object along with the player's run. After a short delay it takes the player and its
 * speed controller. Then, on each frame outside the finished state and once the player has left
 * Idle, it translates right at the player's current speed and eases y toward -1.5.
 */
using UnityEngine;

public class SmoothFollowScript : MonoBehaviour {

	private PlayerSpeedController playerSpeedController;
	
	public float smoothTime = 0.3F;
	public Transform targetTransform;
	private Transform thisTransform;
	private Vector2 velocity;
	
	private float playerOffSet = 2;
	
	public float followSpeed = 10;

	private bool useSecondPart;
	
	private bool isStartEnabling;

	private Vector3 targetPos;

	private float xPos;
	private float yPos;

	private void Start()
	{
		thisTransform = transform;

		// Until this runs the target is null, and LateUpdate exits early.
		Invoke("SetTargetTransform" , 0.01f);
	}

	internal void SetPosition ()
	{
		thisTransform.position = new Vector3( 1.5f , 0, 10);

	}

	private void SetTargetTransform()
	{
		targetTransform = PlayerScript.instance.gameObject.transform;
		playerSpeedController = targetTransform.GetComponent<PlayerSpeedController>();
	}
	
	private void Update ()
	{
		if(Game.gameState == Game.GameState.Finish)
		{
			return;
		}
		
		if(!PlayerScript.instance)
		{
			return;
		}
		if(PlayerScript.instance.playerState == PlayerScript.PlayerState.Idle)
		{
			return;
		}
		
		
		thisTransform.Translate( Vector3.right * playerSpeedController.currentSpeed * Time.deltaTime );

		// SmoothDamp settles on -1.5 over about 0.2 seconds; velocity.y carries the damping state
		// between frames.
		float newPosY = Mathf.SmoothDamp( thisTransform.position.y , -1.5f , ref velocity.y , 0.2f );

		thisTransform.position = new Vector3( thisTransform.position.x , newPosY , thisTransform.position.z );
    }

	private void EnableSecondPart()
	{
		useSecondPart = true;
    }
	
	private void LateUpdate()
	{
		if(!PlayerScript.instance)
		{
			return;
		}
		if(PlayerScript.instance.playerState == PlayerScript.PlayerState.Idle)
		{
			return;
		}

		if(useSecondPart)
		{
			return;
		}

		if(null == targetTransform)
		{
			return;
		} 

		xPos = targetTransform.position.x - playerOffSet;
		
	}
}
