/*
 * Sets up a vault round and settles how it ends. Start marks the game as playing, hides the land
 * button in kids mode, turns off swipe input and places the player. OnFloorCollision then judges
 * the landing. GameIsFinished and GameIsOver set the final state, hide the controls, play a sound
 * and open the score screen 2 s later, and they hand off to BeamBalanceGameController when a
 * BeamBalance score manager exists.
 */
using UnityEngine;

public class VaultGameController : MonoBehaviour {
	
	public static VaultGameController instance;
	
	Transform saddleTransform;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		Game.gameState = Game.GameState.Playing;
		
		if( (Game.gameType==Game.GameType.Vault) && GameVaultStats.kidsMode == 1 && Game.isKidsModeOn )
		{
			SpringBoardGUI.instance.landButton.controlIsEnabled = false;
			SpringBoardGUI.instance.landButton.gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
		
		// Swipes stay off until something turns them back on, such as
		// TutorialScript.ActivateSwipeUpIcon.
		SwipeDetector.instance.gameObject.SetActive(false);
		
		GameObject.Find("Player").transform.position = new Vector3(2.5f, -2.85f, 0f);
		saddleTransform = GameObject.Find("Saddle").transform;
		
	}
	
	internal void OnFloorCollision()
	{
		// Floor contact before the player has jumped from the saddle is ignored.
		if(PlayerScript.instance.playerState != PlayerScript.PlayerState.HasJumpedFromSaddle)
			return;
		
		// The checks run in this order: a BeamBalance perfect landing and kids mode always
		// succeed; otherwise an animation that is still playing, or an unpressed land button,
		// gives a crash; anything else is a clean landing.
		if(Game.gameType==Game.GameType.BeamBalance && GameBeamBalanceStats.perfectLanding==1)
		{
			PlayerScript.instance.landPressed = true;
			PlayerScript.instance.hasLandedSuccessfully = true;
			AnimationCommander.instance.PlayLandingAnimation();
			GameIsFinished();
		}
		else if(Game.isKidsModeOn && GameVaultStats.kidsMode == 1)
		{
			PlayerScript.instance.landPressed = true;
			PlayerScript.instance.hasLandedSuccessfully = true;
			AnimationCommander.instance.PlayLandingAnimation();
			GameIsFinished();
		}
		else if(PlayerScript.instance.playerImage.IsAnimating() || PlayerScript.instance.landPressed == false)
		{
			PlayerScript.instance.playerImage.PlayAnim("Crash Landing");
			PlayerScript.instance.hasCrashed = true;
			
			// Whichever score manager exists records the failure. For BeamBalance, that
			// controller's GameIsOver runs instead of this one's.
			if(VaultScoreManager.instance)
			{
				VaultScoreManager.instance.OnLandFailure();
				GameIsOver();
			}
			
			if(BeamBalanceScoreManager.instance)
			{
				BeamBalanceScoreManager.instance.OnLandFailure();
				BeamBalanceGameController.instance.GameIsOver();
			}
		}
		else
		{
			PlayerScript.instance.hasLandedSuccessfully = true;
			AnimationCommander.instance.PlayLandingAnimation();
			
			GameIsFinished();
		}
	}
	
	internal void GameIsFinished()
	{
		// BeamBalance rounds end through their own controller, and the Vault scoring below is
		// skipped.
		if(BeamBalanceScoreManager.instance)
		{
			BeamBalanceGameController.instance.GameIsFinished();
			return;
		}
		
		Game.gameState = Game.GameState.Finish;
		
		VaultScoreManager.instance.OnLandSuccess();
		
		HideGamePlayButtons();
		SoundFxManager.instance.levelClearSound.Play();
		// ShowScoreScreen is called by name on GamePlayGUI after 2 s.
		GamePlayGUI.instance.Invoke("ShowScoreScreen" , 2f);
	}
	
	internal void GameIsOver()
	{
		Game.gameState = Game.GameState.GameOver;
		
		HideGamePlayButtons();
		SoundFxManager.instance.levelFailSound.Play();
		GamePlayGUI.instance.Invoke("ShowScoreScreen" , 2f);
	}
	
	internal void HideGamePlayButtons()
	{
		SpringBoardGUI.instance.handJumpButton.gameObject.SetActive(false);
		SpringBoardGUI.instance.runButton.gameObject.SetActive(false);
		SpringBoardGUI.instance.normalJumpButton.gameObject.SetActive(false);
		
		StuntButtonsPanelScript.instance.SendBackStuntButtons();
	}
}
