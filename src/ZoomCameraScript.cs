/*
 * Sets the orthographic camera's size from the player's speed or height, easing toward it at
 * zoomSpeed each frame. Vault and beam balance share the same rules, while trampoline zooms with
 * height alone.
 */
using UnityEngine;

public class ZoomCameraScript : MonoBehaviour {

	private Camera myCamera;

	public float zoomSpeed;
	public float zoomFactor;
	
	private void Start()
	{
		myCamera = this.camera;
		
	}
	
	private void Update ()
	{
		if(PlayerScript.instance == null)
		{
			return;
		}
		
		if(Game.gameType == Game.GameType.Vault)
		{
			if(PlayerScript.instance.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle)
			{
				float newSize = 0;
				
				if(PlayerScript.instance.transform.position.y > 0)
				{
					// In the air the size grows with speed: speed 10 and zoomFactor 2 give 5. At
					// or below ground it returns to 3.
					newSize = 3 + PlayerSpeedController.instance.currentSpeed * zoomFactor * 0.1f;
				}
				else
				{
					newSize = 3;
				}
				
				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize , newSize , zoomSpeed*Time.deltaTime);
			}
			else
			{
				// On the run-up, speed is capped at 10, so the size ranges from 3 to 4: speed 8
				// gives 3.8.
				float deltaY = Mathf.Min(10 , PlayerSpeedController.instance.currentSpeed);
				
				float newSize = 3 + (deltaY/ 10);
				
				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize , newSize , zoomSpeed*Time.deltaTime);
			}
		}
		else if(Game.gameType == Game.GameType.BeamBalance)
		{
			if(PlayerScript.instance.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle)
			{
				float newSize = 0;
				
				if(PlayerScript.instance.transform.position.y > 0)
				{
					newSize = 3 + PlayerSpeedController.instance.currentSpeed * zoomFactor * 0.1f;
				}
				else
				{
					newSize = 3;
				}
				
				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize , newSize , zoomSpeed*Time.deltaTime);
			}
			else
			{
				float deltaY = Mathf.Min(10 , PlayerSpeedController.instance.currentSpeed);
				
				float newSize = 3 + (deltaY/ 10);
				
				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize , newSize , zoomSpeed*Time.deltaTime);
			}
		}
		else if(Game.gameType == Game.GameType.Trampoline)
		{
			float newSize = 0;
			
			if(PlayerScript.instance.transform.position.y > -1.5f)
			{
				// Height above -1.5 widens the view at half rate: at y 4.5 the size is 6, and it
				// stops at 8 from y 8.5 up.
				newSize = 3 + ( PlayerScript.instance.transform.position.y + 1.5f ) * 0.5f ;
				newSize = Mathf.Min(8 , newSize);
				
			}
			else
			{
				newSize = 3;
			}
			
			myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize , newSize , zoomSpeed*Time.deltaTime);
		}
		
	}

	
}
