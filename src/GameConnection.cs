/*
 * Pauses and resumes the gameplay objects during the pause screen: it hides or shows the swipe
 * detector and pauses or resumes the player image animations. Each singleton is checked first, so
 * a scene that lacks any of them still works.
 */
using UnityEngine;

public class GameConnection : MonoBehaviour
{
	
	public static GameConnection instance;
	
	void Awake ()
	{
		instance=this;
	}
	
	internal void OnGamePause()
	{
		if(SwipeDetector.instance)
		{
			SwipeDetector.instance.gameObject.SetActive(false);
		}
		
		if(PlayerScript.instance)
		{
			PlayerScript.instance.playerImage.PauseAnim();
		}
		
		if(PlayerFloor.instance)
		{
			PlayerFloor.instance.playerImage.PauseAnim();
		}
	}
	
	internal void OnGameContinue()
	{
		if(SwipeDetector.instance)
		{
			SwipeDetector.instance.gameObject.SetActive(true);
		}
		
		if(PlayerScript.instance)
		{
			PlayerScript.instance.playerImage.UnpauseAnim();
		}
		
		if(PlayerFloor.instance)
		{
			PlayerFloor.instance.playerImage.UnpauseAnim();
		}
	}
	
	

}
