/*
 * Moves the player on the floor. A tap sets a target direction and full speed; each frame the
 * current direction eases toward that target, and the transform is translated and then clamped
 * inside the floor area from FloorArea.
 */
using UnityEngine;

public class PlayerMovementFloor : MonoBehaviour 
{
	public static PlayerMovementFloor instance;

	private Transform myTransform;

	private Vector2 targetPos = Vector2.zero;
	internal Vector2 currentDirection = Vector2.zero;
	internal Vector2 targetDirection = Vector2.zero;
	
	public float directionChangingSpeed = 2;
	
	public float currentSpeed;
	public float targetSpeed;
	
	public float speedBoostAmount = 1;
	public float acceleration = 5;
	public float deceleration = 2;
	
	public Transform imageContainer;
	
	public float maxSpeed = 5;
	
	internal bool justPressed;

	void Awake () 
	{
		instance = this;
		
		myTransform = transform;
	}
	
	void Start ()
	{
		imageContainer = transform.FindChild("Empty");
	}

	void UpdateRunningAnimation ()
	{
		if (Time.timeScale == 0) return;
		
		// The frame rate is 12 per unit of speed with a floor of 5, so speed 4 gives 48; replaying
		// passes the current frame position.
		float framerate = Mathf.Max(5, currentSpeed * 12);
		PlayerFloor.instance.playerImage.animations[0].framerate = framerate;

		int currentPosition = PlayerFloor.instance.playerImage.GetCurAnim().GetCurPosition();
		PlayerFloor.instance.playerImage.PlayAnim(0, currentPosition);
	}

	void Update ()
	{
		currentDirection = Vector2.Lerp(currentDirection, targetDirection, directionChangingSpeed * Time.deltaTime);
		myTransform.Translate(currentDirection * currentSpeed * Time.deltaTime);
		
		ClampPlayerPos();
	}
	
	void ClampPlayerPos ()
	{
		float x1 = FloorArea.instance.leftTopCornerPos.x;
		float y1 = FloorArea.instance.leftTopCornerPos.y;
		float x2 = FloorArea.instance.leftBottomCornerPos.x;
		float y2 = FloorArea.instance.leftBottomCornerPos.y;
		float y = myTransform.position.y;
		
		// Solves the line through the left top and left bottom corners for the current y. For
		// example, corners (8,3) and (6,-3) at y 0 give slope 3 and x 7, so x is clamped to [-7.8,
		// 7]. A vertical edge gives an infinite slope, which leaves x at x1.
		float m = (y2 - y1) / (x2 - x1);
		float x = (y - y1) / m + x1;
		
		float x3 = Mathf.Clamp(myTransform.position.x, -x - 0.8f, x);
		float y3 = Mathf.Clamp(myTransform.position.y, FloorArea.instance.rightBottomCornerPos.y, FloorArea.instance.leftTopCornerPos.y);
		
		myTransform.position = new Vector3(x3, y3, 0);
	}

	internal void OnScreenClick (Vector2 clickPos)
	{
		if (PlayerFloor.instance.isCrashed || PlayerFloor.instance.isDoingStunt) return;
		
		PlayerFloor.instance.playerImage.PlayAnim("Run");
		
		targetPos = clickPos;
		// Only the normalized direction steers the player, at maxSpeed, until speed is set to zero
		// elsewhere or the clamp holds the player in place.
		targetDirection = (clickPos - (Vector2)transform.position).normalized;
		currentSpeed = maxSpeed;
		
		// Facing is set by rotating the image container 0 or 180 degrees around Y.
		if (clickPos.x > myTransform.position.x)
		{
			imageContainer.localEulerAngles = new Vector3(0, 0, 0);
		}
		else
		{
			imageContainer.localEulerAngles = new Vector3(0, 180, 0);
		}
		
		Instantiate(FloorGUI.instance.touchIndicatorPrefab, clickPos, Quaternion.identity);
		SoundFxManager.instance.screenTapSound.Play();
	}
}
