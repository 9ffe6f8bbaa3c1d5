/*
 * Moves the camera each frame toward the player's position plus an offset, clamped to a rectangle.
 * Once the game state is Finish, it instead pans the camera to the origin and eases the
 * orthographic size toward 6. The player is looked up by name 0.2 seconds after Start, so
 * LateUpdate does nothing until then.
 */
using UnityEngine;

public class CameraFollowFloor : MonoBehaviour 
{
	Camera myCamera;
	Transform myTransform;

	public Transform targetTransform;
	public float followSpeed;
	public float minX, maxX, minY, maxY;
	Vector3 targetPos;
	public Vector2 offset = Vector2.zero;
	float xPos;
	float yPos;
	
	void Start () 
	{
		myCamera = camera;
		myTransform = transform;
		// The delay lets FloorGameController.Start create the object and rename it Player before
		// GameObject.Find runs.
		Invoke("_Start", 0.2f);
	}
	
	void _Start ()
	{
		targetTransform = GameObject.Find("Player").transform;
	}
	
	void Update1 ()
	{	
	}
	
	void LateUpdate ()
	{
		if (!myTransform || !targetTransform) return;
		
		xPos = targetTransform.position.x + offset.x;
		yPos = targetTransform.position.y + offset.y;
		
		// Only the camera centre is bounded, not the target; for example, a target x of 9 with
		// maxX 5 leaves the camera at 5.
		xPos = Mathf.Clamp(xPos, minX, maxX);
		yPos = Mathf.Clamp (yPos, minY, maxY);
		
		if (Game.gameState == Game.GameState.Finish)
		{
			targetPos = new Vector3(0, 0, myTransform.position.z);
			myTransform.position = Vector3.Lerp(myTransform.position, targetPos, 2*Time.deltaTime);
			myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, 6, 2 * Time.deltaTime);
		}
		else
		{
			targetPos = new Vector3(xPos, yPos, myTransform.position.z);
			myTransform.position = Vector3.Lerp(myTransform.position, targetPos, followSpeed*Time.deltaTime);
		}
	}
}
