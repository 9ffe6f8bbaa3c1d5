/*
 * Runs the first-play tutorial for the Vault, BeamBalance and Trampoline events. Start turns the
 * tutorial on when the event's tutorialPlayed flag is 0, then shows the run hint or destroys this
 * object. The internal methods are stage handlers: the jump hint, then a swipe prompt that pauses
 * time, then (in Vault) a landing prompt that pauses again until the land button is released.
 * Trampoline and BeamBalance hand their swipe stages to TrampolineTutorial and
 * BeamBalanceTutorial.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour 
{
	internal static TutorialScript instance = null;
	
	public GameObject runHand;
	public GameObject jumpHand;
	public GameObject landHand;
	public GameObject swipeUpArrowSign;
	
	public GameObject instructionBack;
	public TextMesh instructionText;
	
	public GameObject tutorialBackImage;
	public GameObject tutorialText;
	
	internal static bool showPodiumOffPopup = false;
	
	void Awake()
	{
		// Every hint is hidden here, so nothing shows before Start decides whether the tutorial
		// runs.
		instance = this;
		
		runHand.gameObject.SetActive(false);
		jumpHand.gameObject.SetActive(false);
		landHand.gameObject.SetActive(false);
		swipeUpArrowSign.gameObject.SetActive(false);
		
		instructionBack.gameObject.SetActive(false);
		instructionText.text = string.Empty;
	}
	
	void Start () 
	{
		// Start only ever sets isTutorialOn to 1, so a value that is already 1 is kept.
		if(Game.gameType == Game.GameType.Vault && GameVaultStats.tutorialPlayed == 0)
		{
			Game.isTutorialOn = 1;
		}
		
		if(Game.gameType == Game.GameType.BeamBalance && GameBeamBalanceStats.tutorialPlayed == 0)
		{
			Game.isTutorialOn = 1;
		}
		
		if(Game.gameType == Game.GameType.Trampoline && GameTrampolineStats.tutorialPlayed == 0)
		{
			Game.isTutorialOn = 1;
		}
		
		if(Game.isTutorialOn==1)
		{
			if((Game.gameType == Game.GameType.Vault) || (Game.gameType == Game.GameType.BeamBalance))
				instructionText.text = "Keep tapping the run \nbutton to run faster!";
		}
		else
		{
			Destroy(gameObject);
		}
		
		// Destroy is deferred until the end of the frame, so this still runs after it; with the
		// tutorial off, it hides every hint and scales the panels to zero.
		DoTutorialSettings();
	}
	
	void DoTutorialSettings()
	{
		if(Game.isTutorialOn==1)
		{
			Game.isEndlessModeOn = false;
			
			instructionBack.gameObject.SetActive(true);
			runHand.gameObject.SetActive(true);
			
			tutorialBackImage.transform.localScale = new Vector3(1f, 1f, 1f);
			tutorialText.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			runHand.gameObject.SetActive(false);
			jumpHand.gameObject.SetActive(false);
			landHand.gameObject.SetActive(false);
			swipeUpArrowSign.gameObject.SetActive(false);
			
			tutorialBackImage.transform.localScale = new Vector3(0f, 0f, 0f);
			tutorialText.transform.localScale = new Vector3(0f, 0f, 0f);
		}

		// Vault is left out here; the other tutorial events also notify the media player.
		if(Game.isTutorialOn==1 && Game.gameType!=Game.GameType.Vault)
		{
			RhythmicMediaPlayer.instance.TutorialIsOn();
		}
		
	}
	
	internal void HideJumpButtons()
	{
		if(SpringBoardGUI.instance)
			SpringBoardGUI.instance.HideJumpButtons();
	}
	
	internal void EnableLandButton()
	{
		if(SpringBoardGUI.instance)
			SpringBoardGUI.instance.EnableLandButton();
	}
	
	internal void LandButtonMouseUp()
	{
		if(Game.isTutorialOn==1)
		{
			// This resumes the time that ActivateLandingHandIcon paused. The release reaches the
			// player whether or not the tutorial is on.
			Time.timeScale = 1f;
			landHand.gameObject.SetActive(false);
		}

		print("Released");
		PlayerScript.instance.LandButtonReleased();
	}
	
	internal void HideJumpHandIcon()
	{
		jumpHand.gameObject.SetActive(false);
		instructionBack.gameObject.SetActive(false);
		instructionText.text = string.Empty;
	}
	
	internal void ActivateSwipeUpIcon()
	{
		runHand.gameObject.SetActive(false);
		
		// Time is frozen until a swipe arrives, and the swipe detector switched off by
		// VaultGameController's Start is turned back on to receive it.
		Time.timeScale = 0f;
		SwipeDetector.instance.gameObject.SetActive(true);
		
		instructionText.transform.parent.localPosition = new Vector3(2f,1.4f,0f);
		swipeUpArrowSign.transform.eulerAngles = new Vector3(0f,0f,10f);
		
		if(Game.gameType == Game.GameType.Vault)
		{
			instructionBack.gameObject.SetActive(true);
			swipeUpArrowSign.gameObject.SetActive(true);
			
			instructionText.text = "When in the air swipe \nthe screen up/down, or \nleft/right for stunts !";
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
		}
		
		if(Game.gameType == Game.GameType.Trampoline)
		{
			TrampolineTutorial.instance.PlayerReachedTop();
		}

		if(Game.gameType == Game.GameType.BeamBalance)
		{
			BeamBalanceTutorial.instance.GetComponent<BeamBalanceTutorial>().PlayerReachedTop();
		}
	}
	
	internal void HasSwipedOnScreen()
	{
		// Outside the tutorial this does nothing.
		if(Game.isTutorialOn == 0)
			return;
		
		if(Game.gameType == Game.GameType.Vault)
		{
			// A Vault swipe counts only once the player has jumped from the saddle. It resumes
			// time, and the landing hint appears 1.2 s later.
			if(PlayerScript.instance.playerState != PlayerScript.PlayerState.HasJumpedFromSaddle)
				return;
			
			Time.timeScale = 1f;
			swipeUpArrowSign.gameObject.SetActive(false);
			Invoke("ActivateLandingHandIcon" , 1.2f);
		}
		
		if(Game.gameType == Game.GameType.Trampoline)
		{
			TrampolineTutorial.instance.HasSwipedOnScreen();
		}

		if(Game.gameType == Game.GameType.BeamBalance)
		{
			if(PlayerScript.instance.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle)
				BeamBalanceTutorial.instance.HasSwipedOnScreen();
		}
	}
	
	/// <summary>
	/// Shows the land button and pauses time again; LandButtonMouseUp resumes it, and SwipeDetector
	/// ignores swipes while landHand is active.
	/// </summary>
	void ActivateLandingHandIcon()
	{
		GameUIController.instance.landButton.gameObject.SetActive(true);
		
		instructionText.transform.parent.localPosition = new Vector3(-2.7f,-0.4f,0f);
		instructionText.text = "After you perform \nstunts hold the land \nbutton to land !";
		
		landHand.gameObject.SetActive(true);
		print("Time Scale");
		Time.timeScale = 0f;
	}
	
	internal void ActivateJumpHandIcon()
	{
		runHand.gameObject.SetActive(false);
		jumpHand.gameObject.SetActive(true);
		instructionBack.gameObject.SetActive(true);
		
		instructionText.transform.parent.localPosition = new Vector3(-2.7f,-0.4f,0f);
		
		// Only Vault and BeamBalance get jump text here; for other events the text is left
		// unchanged.
		if(Game.gameType == Game.GameType.Vault)
		{
			instructionText.text = "Tap one of the jump \nbuttons when in green \njump zone to jump !";
		}
		if(Game.gameType == Game.GameType.BeamBalance)
		{
			instructionText.text = "Tap the jump button \nwhen in the green \njump zone to jump !";
		}
		
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
	}
	
	/// <summary>
	/// Ends the tutorial by showing the toggle message and reusing runHand, moved and rotated, as
	/// its pointer.
	/// </summary>
	internal void ShowTurotialOnOFFInsturtion()
	{
		swipeUpArrowSign.gameObject.SetActive(false);
		instructionBack.gameObject.SetActive(true);
		instructionText.transform.parent.localPosition = new Vector3(-1.5f,1.5f,0f);
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
		
		instructionText.text = "Tutorial Finished !!! \nTap Tutorial Button to \nToggle Tutorial On/Off.";
		
		runHand.gameObject.gameObject.SetActive(true);
		runHand.transform.localPosition = new Vector3(-3.18f,2.2f,1f);
		runHand.transform.localEulerAngles = new Vector3(0f,0f,52f);
	}
}
