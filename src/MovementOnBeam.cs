/*
 * Lets device tilt walk the player along the beam and picks the matching balance or walk pose.
 * FixedUpdate acts only once the player is on the beam, still grounded, not crashed, and while
 * tricks are off. The static shouldWork flag can stop it from outside.
 */
using UnityEngine;

public class MovementOnBeam : MonoBehaviour
{
	
	public static bool shouldWork = true;
	
	public float speed = 2;
	private Transform targetTransform;
	private PlayerScript playerScript;
	
	private Transform playerImageTransform;
	
	private PackedSprite playerImage;
	
	internal float minimumAngle;
	private float maximumAngle = 90;
	private float currentAngle;
	
	private float tiltValue;
	private float targetAngle;
	
	private void Start ()
	{
		// The lookup is deferred 0.1 seconds; until it runs, FixedUpdate exits on the null target.
		Invoke("Start1" , 0.1f);
		shouldWork = true;
    }
	
	private void Start1 ()
	{
		targetTransform = GameObject.FindGameObjectWithTag("Player").transform;
		playerScript = targetTransform.GetComponent<PlayerScript>();
		
		playerImageTransform = GamePrefabs.playerImage.transform;
		
		playerImage = GamePrefabs.playerImage;
    }
	
	
	private void FixedUpdate()
	{
		if( false == shouldWork )
		{
			return;
		}
		if(null == targetTransform)
		{
			return;
		}
		if( false == BeamBalanceGameController.hasJumpedOnBeam )
		{
			return;
		}
		if( 
		   playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle ||
		   playerScript.hasCrashed 
		)
		{
			return;
		} 
		
		
		
		tiltValue = Input.acceleration.x;
		
		// Tilt beyond 0.2 either way becomes a full -1 or 1, so walking speed doesn't depend on
		// how far the device leans.
		if(Mathf.Abs(tiltValue) >= 0.2f)
		{
			tiltValue = Mathf.Sign(tiltValue);
		}
		
		if( false == BeamBalanceGameController.canDoTricks )
		{
			if(Mathf.Abs(tiltValue) >= 0.2f)
			{
				// Positive tilt moves the player toward negative x: with speed 2 and a 0.02 step,
				// one step moves 0.04. Only the low end is clamped, at -36.9.
				targetTransform.position -= new Vector3(  tiltValue * speed * Time.deltaTime ,  0  ,  0  );
				
				if(targetTransform.position.x < -36.9f)
				{
					targetTransform.position = new Vector3(-36.9f , targetTransform.position.y , targetTransform.position.z);
				}
			}
		}
		else
		{
			return;
		}
		
		
		// balance
		if(Mathf.Abs(tiltValue) < 0.2f)
		{
			if(BalanceMeter.balance == 1)
			{
				playerImage.PlayAnim("Balanced");
			}
			else
			{
				playerImage.PlayAnim("Balance");
			}
			
			playerImageTransform.localPosition = new Vector3( playerImageTransform.localPosition.x , 1.15f ,  0);
		}
		
		// tilting left
		else if(tiltValue <= 0)
		{
			playerImageTransform.localEulerAngles = new Vector3(1*0 , 1*180 , 0);
			
			
			// Switches to animation 0 at 25 fps, starting from the frame index the current
			// animation had reached. If animation 0 is already playing, nothing changes.
			if(playerImage.CurAnimIndex != 0)
			{
				playerImage.animations[0].framerate = 25f;
				int frame = playerImage.GetCurAnim().GetCurPosition();
				playerImage.PlayAnim(0 , frame);
				
				playerImageTransform.localPosition = new Vector3( playerImageTransform.localPosition.x , 0.9f ,  0);
			}
		}
		// tilting right
		else
		{
			playerImageTransform.localEulerAngles = new Vector3(0 , 0 , 0);
			
			
			if(playerImage.CurAnimIndex != 0)
			{
				playerImage.animations[0].framerate = 25f;
				int frame = playerImage.GetCurAnim().GetCurPosition();
				playerImage.PlayAnim(0 , frame);
				
				playerImageTransform.localPosition = new Vector3( playerImageTransform.localPosition.x , 0.9f ,  0);
			}
		}
		
	}
	
	
}
