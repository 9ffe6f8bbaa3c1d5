/*
 * Moves the player toward the point the user tapped and keeps her inside the floor area.
 * OnScreenClick sets a target, direction and speed and switches the `move` flag on. Update then
 * translates her each frame until she is within 0.3 units of the target. At that point it zeroes
 * the motion, drops the run animation and tells the tutorial if she stopped on the indicator.
 * Every moving frame ends with a clamp to the floor's slanted left edge and its top and bottom.
 */
using UnityEngine;

public class PlayerMovementRhythmic : MonoBehaviour 
{
	public static PlayerMovementRhythmic instance;
	
	//Transform we are moving
	private Transform myTransform;

	/// <summary>
	/// World-space point the player runs to, set only by OnScreenClick.
	/// </summary>
	private Vector2 targetPos = Vector2.zero;
	internal Vector2 currentDirection = Vector2.zero;
	internal Vector2 targetDirection = Vector2.zero;

	public float directionChangingSpeed = 2.0f;
	public float currentSpeed;
	public float targetSpeed;
	public float speedBoostAmount = 1.0f;
	public float acceleration = 5;
	public float deceleration = 2;
	public float maxSpeed = 5;

	public Transform imageContainer;

	internal bool justPressed = false;

    /// <summary>
    /// Gates Update: true from a tap until the player arrives near targetPos.
    /// </summary>
    private bool move;

	void Awake () 
	{
		instance = this;
		myTransform = transform;
	}

	void Start () 
	{
		imageContainer = transform.FindChild("Empty");
	}

    void UpdateRunningAnimation()
    {
        if (Time.timeScale == 0)
            return;

        // The frame rate follows the speed, with a floor of 5; for example a speed of 5 gives 60
        // frames per second.
        float animationSpeed = Mathf.Max(5, currentSpeed * 12);
        PlayerRhythmic.instance.playerImage.animations[0].framerate = animationSpeed;

        int runningAnimationCurrentFrame = PlayerRhythmic.instance.playerImage.GetCurAnim().GetCurPosition();
        // Restarting animation 0 at the frame it is already on applies the new frame rate without
        // jumping back to frame 0.
        PlayerRhythmic.instance.playerImage.PlayAnim(0, runningAnimationCurrentFrame);
    }

	// Update is called once per frame
	void Update () 
	{
        if (!move)
            return;

		// The direction is taken straight from the target with no blending, so
		// directionChangingSpeed has no effect here.
		currentDirection = targetDirection;
        myTransform.Translate(currentDirection * currentSpeed * Time.deltaTime);

		// A 0.3-unit arrival radius stops the player even when one frame's step would carry her
		// past the exact point.
		if (Vector2.Distance(transform.position, targetPos) < 0.3f)
        {
            move = false;
			currentDirection = Vector3.zero;
			targetDirection = Vector3.zero;
			currentSpeed = 0;
			targetSpeed = 0;

			print(PlayerRhythmic.instance.playerImage.GetCurAnim().name);
			// Only the run animation is reverted, so a stunt that is still playing keeps going
			// after she arrives.
			if(PlayerRhythmic.instance.playerImage.GetCurAnim().name == "Run")
			{
            	PlayerRhythmic.instance.playerImage.RevertToStatic();
			}

			if(TutorialRhythmic.instance && PositionIndicator.instance.isPlayerOnIndicator)
			{
				TutorialRhythmic.instance.PlayerStoppedAtIndicator();
			}
        }
        // The clamp runs only on frames where she moves, because Update returns early once `move`
        // is false.
        ClampPlayerPos();
	}

	void ClampPlayerPos()
	{
        float leftTopX = FloorArea.instance.leftTopCornerPos.x;
		float leftTopY = FloorArea.instance.leftTopCornerPos.y;
		float leftBottomX = FloorArea.instance.leftBottomCornerPos.x;
		float leftBottomY = FloorArea.instance.leftBottomCornerPos.y;

		float playerYPos = myTransform.position.y;

		// Slope of the floor's left edge. The two corners must differ in x and in y, or this value
		// or the division below divides by zero.
		float slope = (leftBottomY - leftTopY)/(leftBottomX - leftTopX);
		// Solves the left-edge line for the player's current y, giving the edge's x at her height.
		float xCorrespondingToLeftTopY = (playerYPos - leftTopY)/slope + leftTopX;

		// That edge x is mirrored for the other bound, with an extra 0.8 of margin on the negative
		// side.
		float playerClampedXPos = Mathf.Clamp(myTransform.position.x, -xCorrespondingToLeftTopY - 0.8f, xCorrespondingToLeftTopY);
		float playerClampedYPos = Mathf.Clamp(myTransform.position.y, FloorArea.instance.rightBottomCornerPos.y, FloorArea.instance.leftTopCornerPos.y);

        transform.position = new Vector3(playerClampedXPos, playerClampedYPos, 0);
	}

    internal void OnScreenClick(Vector2 clickPos)
    {
		// Taps are ignored while she is crashed or mid-stunt.
		if(PlayerRhythmic.instance.isCrashed || PlayerRhythmic.instance.isDoingStunt)
			return;

		move = true;
        PlayerRhythmic.instance.playerImage.PlayAnim("Run");

        if (clickPos.x > transform.position.x)
        {
			// The tap point is shifted by (-0.5, +1) so the sprite, not its pivot, ends up at the
			// touch.
			targetPos = clickPos + new Vector2(-0.5f, 1.0f);
        }
        else
        {
			targetPos = clickPos + new Vector2(-0.5f, 1.0f);
        }
		// Kept below the floor's top edge, where ClampPlayerPos lets her reach it.
		targetPos.y = Mathf.Min(targetPos.y, FloorArea.instance.leftTopCornerPos.y);

		// Direction is fixed once here; she moves in a straight line at maxSpeed until she
		// arrives.
		targetDirection = (targetPos - (Vector2)transform.position).normalized;
		currentSpeed = maxSpeed;

		if(targetPos.x > myTransform.position.x)
		{
			// A 0° or 180° turn of the image container about Y faces the sprite toward the target.
			imageContainer.localEulerAngles = new Vector3(0, 0, 0);
		}
		else
		{
			imageContainer.localEulerAngles = new Vector3(0, 180f, 0);

		}

		Instantiate (RhythmicGUI.instance.touchIndicatorPrefab, clickPos, Quaternion.identity);
		SoundFxManager.instance.screenTapSound.Play();
    }
}
