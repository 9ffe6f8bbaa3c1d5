/*
 * Lists the players, staggers their slide-in, and reacts to a choice by storing the player index
 * and moving the camera to event selection. Start schedules item setup at 0.1 seconds and the
 * unlock-all check at 0.2 seconds. RefreshPlayerSelectionScreen reapplies both the unlock-all
 * button state and every item's lock.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectionScreenScript : MonoBehaviour {
	
	public static PlayerSelectionScreenScript instance;
	
	public GameObject unlockAllButton;
	public Transform title;
	
	public PlayerItem[] playerItemsArray;
	
	AudioSource buttonAudio;
	Vector3[] itemInitialPositions;
	
	public iTween.EaseType ease;
	
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		buttonAudio = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		Invoke("CheckForUnlockAllDisable",  .2f);
		Invoke("AddPlayerItems",  .1f);
	}
	
	public void CheckForUnlockAllDisable(){
		if(Game.IsAllPlayerUnlocked()){
			unlockAllButton.gameObject.SetActive(false);
			// With the unlock-all button gone, the title moves to local y 2.4.
			title.transform.localPosition = new Vector3(0, 2.4f, 0);
		}
	}
	
	void AddPlayerItems(){
		// Records each item's placed position so MoveScrollListToBeginning can tween the items
		// back to it; this must run before that coroutine.
		itemInitialPositions = new Vector3[6];
		for(int i = 0; i < playerItemsArray.Length; i++){
			playerItemsArray[i].ApplySettings(i);
			itemInitialPositions[i] = playerItemsArray[i].transform.position;
		}
	}
	
	/// <summary>
	/// Pushes every item 9 units right, then tweens each back over one second, starting them 0.1
	/// seconds apart, and finally starts the interstitial check.
	/// </summary>
	public IEnumerator MoveScrollListToBeginning(){
		for(int i = 0; i < playerItemsArray.Length; i++){
			playerItemsArray[i].transform.position += new Vector3(9, 0, 0);
		}
		iTween.Defaults.easeType = ease;
		for(int i = 0; i < playerItemsArray.Length; i++){
			iTween.MoveTo(playerItemsArray[i].gameObject, itemInitialPositions[i], 1);
			yield return new WaitForSeconds(0.1f);
		}		
        StartCoroutine("WaitToShowAd");
	}
	
	void BackButtonClicked(){
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen");
	}
	
	public void PlayerSelected(int index){
		// Input stays blocked during the 0.3 second delay before the camera moves.
		UIManager.instance.blockInput = true;
        Game.currentPlayerIndex = index;
		Invoke("PlayerClicked", 0.3f);
	}
	
	void PlayerClicked(){
		StartCoroutine(EventSelectionScreenScript.instance.BringItemsForward());
		MainMenuCameraMovement.instance.MoveCameraTo("Event Selection Screen");	
	}
	
	void UnlockAllButtonClicked(){
		iTween.PunchScale(unlockAllButton, new Vector3(0.1f, 0.1f, 0.1f), 1);
        #region Unibill
        Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.unLockAllPlayerInAppIdentifier), "");
        #endregion
	}
	
	internal void RefreshPlayerSelectionScreen(){
		CheckForUnlockAllDisable();
		for(int i = 0; i < playerItemsArray.Length; i++){
			playerItemsArray[i].SetButtonStates();
		}
	}
	
	IEnumerator WaitToShowAd(){
		yield return new WaitForSeconds(0.5f);
		// The ad is skipped only when isEverythingUnlocked is exactly 1.
		if(Game.isEverythingUnlocked != 1){
			TTCommon.Instance.ShowInterstitial("interstitial");
		}
	}
}
