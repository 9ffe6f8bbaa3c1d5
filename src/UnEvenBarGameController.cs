/*
 * Spawns the chosen player and turns swipes into actions based on the player's state. From
 * Starting, a left or up swipe grabs the bar; on the bars, left and right swipes switch sides and
 * up swipes perform stunts; in Dismounting, a right swipe waits for the right spin angle before
 * jumping off. GameIsFinished ends play, hides input and, after 2 s, either restarts the tutorial
 * or shows the score screen.
 */
using UnityEngine;

public class UnEvenBarGameController : MonoBehaviour 
{
	#region Static Properties

	public static UnEvenBarGameController instance ;
	
	#endregion
	
	#region Public Variables
	
	public GameObject[] players ;
	
	public  static PackedSprite playerImage;
	
	#endregion
	
	#region Initialization
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start () 
	{
		// Gravity is set to 4 units per second squared downward, which slows the dismount flight
		// and fall.
		Physics.gravity = new Vector3 (0f,-4f,0f);
		// Game.currentPlayerIndex must be within the players array.
		GameObject player =(GameObject) Instantiate(players[Game.currentPlayerIndex],Vector3.zero , Quaternion.identity);
		playerImage = player.transform.FindChild ("Empty").FindChild("Image").GetComponent<PackedSprite>();
		player.transform.position = new Vector3(-3f,-1.2f,0f);
		player.name = "Player";
	}
	
	#endregion
	
	#region Touch Events
	internal void LeftSwiped()
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Dismounting)
			return;
		else if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Starting)
		{
			PlayerUnEvenBar.instance.GrabTheBar () ;
			return ;
		}
		// Switching from the right bar is allowed only with more than 10 s left, since after that
		// the right bar is where the dismount begins; a left swipe on the left bar does nothing.
		if(BarTimeManager.instance.timeLeft > 10)
		{
			if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.OnRightBar)
			{
				SwitchBars.instance.SwitchBar () ;
			}
		}
	}
	
	/// <summary>
	/// In Dismounting the swipe is held, not dropped: the detector is turned off and this method
	/// invokes itself every 0.1 s until the spin angle z is strictly between 0 and 90. Example: at
	/// 120° it retries, and at 45° it jumps, stops the clock and shows the land button.
	/// </summary>
	internal void RightSwiped()
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Dismounting)
		{
			SwipeDetectorUnEvenBar.instance.gameObject.SetActive(false);
			if(PlayerSpin.instance.transform.localEulerAngles.z > 0)
			{
				if(PlayerSpin.instance.transform.localEulerAngles.z < 90)
				{
					PlayerUnEvenBar.instance.JumpOffTheBar () ;
					PlayerUnEvenBar.instance.playerState = PlayerUnEvenBar.PlayerState.Dismounted;
					BarTimeManager.instance.StopUpdatingTime () ;
					UnEvenBarGUI.instance.ShowLandingButton () ;
					return ;
				}
			}
			Invoke ("RightSwiped",0.1f);
			return;
		}
		else if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.OnLeftBar)
		{
			SwitchBars.instance.SwitchBar () ;
		}
	}
	
	internal void UpSwiped()
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Dismounting)
			return;
		else if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Starting)
		{
			PlayerUnEvenBar.instance.GrabTheBar () ;
			return ;
		}
		// Each stunt swipe picks one of two clips at even odds; PlayAnimation ignores it while a
		// stunt is already playing, but the tutorial is still told.
		if(Random.value < 0.5f)
		{
			PlayerUnEvenBar.instance.PlayAnimation ("Stunt 1") ;
		}
		else 
		{
			PlayerUnEvenBar.instance.PlayAnimation ("Stunt 2") ;
		}
		
		if(TutorialUnEvenBar.instance != null)
		{
			TutorialUnEvenBar.instance.StuntSwipePerformed () ;
		}
	}
	
	/// <summary>
	/// Same as UpSwiped, except that from Starting it does nothing.
	/// </summary>
	internal void DownSwiped()
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Dismounting)
			return;
		else if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Starting)
		{
			return ;
		}
		if(Random.value < 0.5f)
		{
			PlayerUnEvenBar.instance.PlayAnimation ("Stunt 1") ;
		}
		else 
		{
			PlayerUnEvenBar.instance.PlayAnimation ("Stunt 2") ;
		}
		if(TutorialUnEvenBar.instance != null)
		{
			TutorialUnEvenBar.instance.StuntSwipePerformed () ;
		}
	}
	
	#endregion
	
	#region Custom Methods
	
	internal void GameIsFinished()
	{
		Game.gameState = Game.GameState.Finish;
		HideGamePlayButtons () ;
		if(Game.isTutorialOn == 1)
		{
			// In the tutorial the score screen is skipped and the level restarts with the tutorial
			// off.
			TutorialUnEvenBar.instance.Invoke ("RestartNow",2f);
		}
		else 
		{
			GamePlayGUI.instance.Invoke ("ShowScoreScreen",2f) ;
		}
	}
	
	internal void HideGamePlayButtons()
	{
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(false);
		BarStuntButtons.instance.gameObject.SetActive(false);
	}
	#endregion
}
