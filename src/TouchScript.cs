/*
 * Turns a tap on this collider into a world-space point for the player to run toward. If the state
 * is still Start, it first starts the game, the countdown and the tutorial step. The mouse path
 * clears isTouched so the position comes from Input.mousePosition; otherwise the passed touch's
 * position is used.
 */
using UnityEngine;

public class TouchScript : MonoBehaviour 
{
	public static TouchScript instance;
	
	bool isTouched = true;
	
	Vector2 startPos;
	
	PlayerSpeedController playerSpeedController;
	
	Vector3 cameraMouseDownPos;
	
	void Awake ()
	{
		instance = this;
	}
	
	void OnMouseDown ()
	{
		isTouched = false;
		OnMouseDown(new Touch());
	}
	
	internal void OnMouseDown (Touch touch)
	{
		if (Game.gameState == Game.GameState.Start)
		{
			FloorGameController.instance.StartGame();
			FloorTimeManager.instance.StartUpdatingTime();
			if (TutorialFloor.instance)
			{
				TutorialFloor.instance.ScreenTapped();
			}
		}
		
		if (isTouched)
		{
			startPos = Camera.main.ScreenToWorldPoint(touch.position);
		}
		else
		{
			startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		
		cameraMouseDownPos = Camera.main.transform.position;
		
		PlayerMovementFloor.instance.OnScreenClick(startPos);
	}
}
