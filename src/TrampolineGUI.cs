/*
 * HUD for the trampoline event. It sets the game type on Awake, finds the player and floor on
 * Start, refreshes the height bar every 0.1 seconds and shows or hides the jump and land buttons.
 * A jump click moves the game state from Start to Playing, but is only passed to the controller
 * while JumpHeightCollider reports the player in the jump region.
 */
using UnityEngine;

public class TrampolineGUI : MonoBehaviour {
	
	private PlayerScript playerScript;
	private PlayerSpeedController playerSpeedController;
	
	public UISlider heightBar;
	
	private Transform floorTransform;
	
	public UIButton jumpButton;
	public UIButton landButton;
	
	public GameObject infoText;
	
	public TextMesh scoreLabel;
	public TextMesh scoreText;
	
	void Awake(){
		// Set in Awake so that Start methods elsewhere already see Trampoline.
		Game.gameType=Game.GameType.Trampoline;
	}
	
	void Start(){
		StuntButtonsPanelScript.instance.rotateButton.gameObject.SetActive(false);
		playerScript=GameObject.Find("Player").GetComponent<PlayerScript>();
		playerSpeedController=playerScript.GetComponent<PlayerSpeedController>();
		floorTransform=GameObject.Find("Floor").transform;	
		
		scoreText.text="0";
		
		// Outside endless mode the land button starts hidden; EnableLandButton brings it back
		// later.
		if(Game.isEndlessModeOn){
			scoreLabel.text="Best";
		}
		else{
			DisableLandButton();
		}
		
		InvokeRepeating("UpdateGUI", 0,0.1f);
	}
	
	void UpdateGUI(){
		if(PlayerScript.instance){
			// Height is shown relative to 15 units: y = 7.5 gives 0.5, and a negative y gives 0.
			heightBar.Value=Mathf.Max(PlayerScript.instance.transform.position.y, 0)/15;
		}
	}
	
	internal void JumpButtonClicked(){
		if (TrampolineGameController.instance.isCrashed){return;}
		
		if(Game.gameState==Game.GameState.Start){
			// The state changes even if the jump is then rejected for being outside the region.
			Game.gameState=Game.GameState.Playing;
		}
		
		if(!TrampolineGameController.instance.isPlayerInJumpingRegion){
			return;
		}
		
		// Restores normal speed in case time was slowed before the jump.
		Time.timeScale=1;
		infoText.gameObject.gameObject.SetActive(false);
		
		SwipeDetector.instance.gameObject.SetActive(true);
		
		TrampolineGameController.instance.JumpButtonClicked();
	}
	
	
	internal void EnableLandButton(){
		// The button appears only outside the tutorial and when perfect landing is not owned. It
		// comes 0.25 seconds later with a punch animation and a sound.
		if(Game.isTutorialOn==0 && GameTrampolineStats.perfectLanding==0){
			Invoke("_EnableLandButton",0.25f);
		}
	}
	
	void _EnableLandButton(){
		landButton.gameObject.gameObject.SetActive(true);
		iTween.PunchScale(landButton.gameObject, new Vector3(0.6f,0.6f,0.6f), 1);
		SoundFxManager.instance.landButtonActiveSound.Play();
	}
	
	internal void DisableLandButton(){
		landButton.gameObject.gameObject.SetActive(false);
	}
	
	internal void HideJumpButton(){
		Invoke("_HideJumpButton",0.2f);
	}
	
	void _HideJumpButton(){
		jumpButton.gameObject.gameObject.SetActive(false);
	}
	
}
