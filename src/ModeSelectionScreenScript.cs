/*
 * Drives the screen for choosing how to play the selected event. PrepareScreen sets the event
 * image, the lock overlay and which mode and upgrade buttons show, reading the shared
 * Game.gameType and per-event stats. Button handlers then either start a store purchase through
 * Unibiller, or set the Game mode flags and load the event's scene after a short delay. The lock
 * overlay's active state is the shared lock flag: PrepareScreen writes it, and the kids and
 * endless handlers read it to choose buying over playing. BringItemsForward animates the controls
 * in when the camera arrives here.
 */
using UnityEngine;
using System.Collections;

public class ModeSelectionScreenScript : MonoBehaviour {
	/// <summary>
	/// Set in Awake so other screens can reach this one; it holds the most recently woken instance.
	/// </summary>
	public static ModeSelectionScreenScript instance;
	
	public PackedSprite eventImage;
	/// <summary>
	/// Its active state doubles as the lock flag for the current mode button; see
	/// KidsModeButtonClicked and EndlessButtonClicked.
	/// </summary>
	public GameObject lockImage;
	public GameObject competitionButton;
	public GameObject endlessStuffs;
	public GameObject endlessButton;
	public GameObject kidsModeButton;
	public GameObject awesomeMovesButton;
    public GameObject lockButton;
    public GameObject tryItButton;
	
	/// <summary>
	/// One texture per event for the upgrade button; AwesomeMovesSetup picks the one matching
	/// Game.gameType.
	/// </summary>
	public Texture2D awesomeMovesBalance;
	public Texture2D awesomeMovesVault;
	public Texture2D awesomeMovesTrampoline;
	public Texture2D awesomeMovesRhythmic;
	public Texture2D awesomeMovesFloor;
	public Texture2D awesomeMovesUneven;

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// Clears endless mode whenever this screen starts, so a mode chosen earlier does not carry
		// into a competition run.
		Game.isEndlessModeOn = false;
	}
	
	/// <summary>
	/// Shows the upgrade button, its lock and try-it art, and enables its collider, only when the
	/// current event's advancedTricks is 0. It never hides anything, so RemoveAwesomeButton must
	/// run after it to clear a button left visible by another event.
	/// </summary>
	void AwesomeMovesSetup(){
		if(Game.gameType == Game.GameType.BeamBalance){
			if(GameBeamBalanceStats.advancedTricks == 0){
				awesomeMovesButton.renderer.enabled = true;
				lockButton.renderer.enabled = true;
				tryItButton.renderer.enabled = true;
				awesomeMovesButton.collider.enabled = true;
				awesomeMovesButton.renderer.material.mainTexture = awesomeMovesBalance;
			}
		}else if(Game.gameType == Game.GameType.Vault){
			if(GameVaultStats.advancedTricks == 0){
				awesomeMovesButton.renderer.enabled = true;
				lockButton.renderer.enabled = true;
				tryItButton.renderer.enabled = true;
				awesomeMovesButton.collider.enabled = true;
				awesomeMovesButton.renderer.material.mainTexture = awesomeMovesVault;
			}
		}else if(Game.gameType == Game.GameType.Trampoline){
			if(GameTrampolineStats.advancedTricks == 0){
				awesomeMovesButton.renderer.enabled = true;
				lockButton.renderer.enabled = true;
				tryItButton.renderer.enabled = true;
				awesomeMovesButton.collider.enabled = true;
				awesomeMovesButton.renderer.material.mainTexture = awesomeMovesTrampoline;
			}
		}else if(Game.gameType == Game.GameType.Rhythmic){
			if(GameRhythmicStats.advancedTricks == 0){
				awesomeMovesButton.renderer.enabled = true;
				lockButton.renderer.enabled = true;
				tryItButton.renderer.enabled = true;
				awesomeMovesButton.collider.enabled = true;
				awesomeMovesButton.renderer.material.mainTexture = awesomeMovesRhythmic;
			}
		}
		else if(Game.gameType == Game.GameType.Floor){
			if(GameFloorStats.advancedTricks == 0){
				awesomeMovesButton.renderer.enabled = true;
				lockButton.renderer.enabled = true;
				tryItButton.renderer.enabled = true;
				awesomeMovesButton.collider.enabled = true;
				awesomeMovesButton.renderer.material.mainTexture = awesomeMovesFloor;
			}
		}else if(Game.gameType == Game.GameType.UnEvenBar){
			if(GameUnEvenBarStats.advancedTricks == 0){
				awesomeMovesButton.renderer.enabled = true;
				lockButton.renderer.enabled = true;
				tryItButton.renderer.enabled = true;
				awesomeMovesButton.collider.enabled = true;
				awesomeMovesButton.renderer.material.mainTexture = awesomeMovesUneven;
			}
		}
	}
	/// <summary>
	/// Starts the store purchase for the current event's tricks item; the punch gives click
	/// feedback and does not wait for the purchase to finish.
	/// </summary>
	void AwesomeMovesPurchaseClick(){
		// Punches the scale by 0.2 on each axis over one second as click feedback.
		iTween.PunchScale(awesomeMovesButton, new Vector3(0.2f, 0.2f, 0.2f), 1);
        if (Game.gameType == Game.GameType.BeamBalance)
        {
            #region Unibill
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.beamBalanceTricksInAppIdentifier), "");
            #endregion
		}else if(Game.gameType == Game.GameType.Vault){
            #region Unibill
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.vaultTricksInAppIdentifier), "");
            #endregion
		}else if(Game.gameType == Game.GameType.Trampoline){
            #region Unibill
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.trampolineTricksInAppIdentifier), "");
			#endregion
		}else if(Game.gameType == Game.GameType.Rhythmic){
            #region Unibill
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.rhythmicTricksInAppIdentifier), "");
			#endregion
		}
		else if(Game.gameType == Game.GameType.Floor){
            #region Unibill
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.floorTricksInAppIdentifier), "");
			#endregion
		}else if(Game.gameType == Game.GameType.UnEvenBar){
            #region Unibill
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.barTricksInAppIdentifier), "");
			#endregion
		}
	}
	
	/// <summary>
	/// Hides the upgrade button and disables its collider when the current event's advancedTricks
	/// is 1. Example: after Vault showed the button (value 0), switching to Trampoline with value 1
	/// makes AwesomeMovesSetup do nothing, and this call hides it. Values other than 0 or 1 leave
	/// the button as it was.
	/// </summary>
	public void RemoveAwesomeButton(){
		if(Game.gameType == Game.GameType.Vault){
			if(GameVaultStats.advancedTricks == 1){
				awesomeMovesButton.renderer.enabled = false;
				lockButton.renderer.enabled = false;
                tryItButton.renderer.enabled = false;
				awesomeMovesButton.collider.enabled = false;
			}
		}else if(Game.gameType == Game.GameType.BeamBalance){
			if(GameBeamBalanceStats.advancedTricks == 1){
				awesomeMovesButton.renderer.enabled = false;
				lockButton.renderer.enabled = false;
                tryItButton.renderer.enabled = false;
				awesomeMovesButton.collider.enabled = false;
			}
		}else if(Game.gameType == Game.GameType.Trampoline){
			if(GameTrampolineStats.advancedTricks == 1){
				awesomeMovesButton.renderer.enabled = false;
				lockButton.renderer.enabled = false;
                tryItButton.renderer.enabled = false;
				awesomeMovesButton.collider.enabled = false;
			}
		}else if(Game.gameType == Game.GameType.Floor){
			if(GameFloorStats.advancedTricks == 1){
				awesomeMovesButton.renderer.enabled = false;
				lockButton.renderer.enabled = false;
                tryItButton.renderer.enabled = false;
				awesomeMovesButton.collider.enabled = false;
			}
		}else if(Game.gameType == Game.GameType.Rhythmic){
			if(GameRhythmicStats.advancedTricks == 1){
				awesomeMovesButton.renderer.enabled = false;
				lockButton.renderer.enabled = false;
                tryItButton.renderer.enabled = false;
				awesomeMovesButton.collider.enabled = false;
			}
		}else if(Game.gameType == Game.GameType.UnEvenBar){
			if(GameUnEvenBarStats.advancedTricks == 1){
				awesomeMovesButton.renderer.enabled = false;
				lockButton.renderer.enabled = false;
                tryItButton.renderer.enabled = false;
				awesomeMovesButton.collider.enabled = false;
			}
		}
        
	}
	
	/// <summary>
	/// Starts the event screen's entry animation before moving the camera back there, so its items
	/// slide in as the view arrives.
	/// </summary>
	void BackButtonClicked(){
        StartCoroutine(EventSelectionScreenScript.instance.BringItemsForward());
		MainMenuCameraMovement.instance.MoveCameraTo("Event Selection Screen");
	}
	
	/// <summary>
	/// Makes each control slide in over 1.5 seconds from a point 3 units off to its current
	/// position: the event image from the left, the buttons from the right.
	/// </summary>
	internal IEnumerator BringItemsForward(){
		// Sets iTween's global default ease, so later tweens that rely on the defaults also
		// spring.
		iTween.Defaults.easeType = iTween.EaseType.spring;
        iTween.MoveFrom(eventImage.gameObject, eventImage.transform.position - new Vector3(3, 0, 0), 1.5f);
        iTween.MoveFrom(competitionButton.gameObject, competitionButton.transform.position + new Vector3(3, 0, 0), 1.5f);        
        iTween.MoveFrom(endlessStuffs.gameObject, endlessStuffs.transform.position + new Vector3(3, 0, 0), 1.5f); 
        iTween.MoveFrom(awesomeMovesButton.gameObject, awesomeMovesButton.transform.position + new Vector3(3, 0, 0), 1.5f);
        yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Must run each time the event changes, since it rebuilds the whole lock and button state from
	/// Game.gameType.
	/// </summary>
	internal void PrepareScreen(){
		// The event image's animation is looked up by the GameType value as text, so animation
		// names must match the enum names.
		eventImage.PlayAnim((Game.gameType).ToString());
		// Locked by default; only a matching unlock below clears it.
		lockImage.SetActive(true);		
		// Vault offers kids mode instead of endless, so its lock follows the kidsMode stat. Every
		// other event shows the endless button, and its lock follows endLessMode in the checks
		// below.
		if(Game.gameType == Game.GameType.Vault){
			if(GameVaultStats.kidsMode == 1){
				lockImage.SetActive(false);
				kidsModeButton.SetActive(true);
				endlessButton.SetActive(false);
			}else{
                lockImage.SetActive(true);
				kidsModeButton.SetActive(true);
				endlessButton.SetActive(false);
			}
		}else{
			kidsModeButton.SetActive(false);
			endlessButton.SetActive(true);
		}
		
		if(Game.gameType == Game.GameType.Trampoline){
			if(GameTrampolineStats.endLessMode == 1){
				lockImage.SetActive(false);
			}
		}
		if(Game.gameType == Game.GameType.BeamBalance){
			if(GameBeamBalanceStats.endLessMode == 1){
				lockImage.SetActive(false);
			}
		}
		
		if(Game.gameType == Game.GameType.Floor){
			if(GameFloorStats.endLessMode == 1){
				lockImage.SetActive(false);
			}
		}
		if(Game.gameType == Game.GameType.Rhythmic){
			if(GameRhythmicStats.endLessMode == 1){
				lockImage.SetActive(false);
			}
		}
		
		if(Game.gameType == Game.GameType.UnEvenBar){
			if(GameUnEvenBarStats.endLessMode == 1){
				lockImage.SetActive(false);
			}
		}
		#region Unibill
        // Setup runs before removal, so the button ends up visible for 0 and hidden for 1.
        AwesomeMovesSetup();
        RemoveAwesomeButton();
        #endregion
	}
	
	/// <summary>
	/// A locked button starts the purchase and returns; an unlocked one sets kids mode and loads
	/// the scene after half a second.
	/// </summary>
	void KidsModeButtonClicked(){
		iTween.PunchScale(kidsModeButton, new Vector3(0.2f, 0.2f, 0.2f), 1);
		if(lockImage.activeSelf){
			PurchaseKidsMode();
			return;
		}
		// Shows the native activity indicator while the delayed scene load is pending.
		EtceteraBinding.showActivityView();
		Game.isKidsModeOn = true;
		// Invoked by name, so LoadGamePlay must keep this exact name.
		Invoke("LoadGamePlay",  0.5f);
	}
	/// <summary>
	/// Only starts the purchase; the lock changes only when PrepareScreen next runs and reads
	/// kidsMode as 1.
	/// </summary>
	void PurchaseKidsMode(){
        #region Unibill
        Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.kidsModeInAppIdentifier), ""); 
        #endregion
	}
	
	/// <summary>
	/// Same lock check as kids mode, but it sets the endless flag before the delayed load.
	/// </summary>
	void EndlessButtonClicked(){
		iTween.PunchScale(endlessButton, new Vector3(0.2f, 0.2f, 0.2f), 1);
		if(lockImage.activeSelf){
			PurchaseEndlessMode();
			return;
		}
		EtceteraBinding.showActivityView();
		Game.isEndlessModeOn = true;
		Invoke("LoadGamePlay",  0.5f);
	}
	/// <summary>
	/// Picks the endless-mode store item for the current event and returns right after starting the
	/// purchase.
	/// </summary>
	void PurchaseEndlessMode(){
        #region Unibill
        if (Game.gameType == Game.GameType.BeamBalance)
        {
            // Purchase endless mode from Store with itemName
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.beamBalanceEndlessPlayInAppIdentifier), "");
            return;
        }
        else if (Game.gameType == Game.GameType.Trampoline)
        {
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.trampolineEndlessPlayInAppIdentifier), "");
            return;
        }
        else if (Game.gameType == Game.GameType.Floor)
        {
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.floorEndlessModeInAppIdentifier), "");
            return;
        }
        else if (Game.gameType == Game.GameType.Rhythmic)
        {
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.rhythmicEndlessModeInAppIdentifier), "");
            return;
        }
        else if (Game.gameType == Game.GameType.UnEvenBar)
        {
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.barEndlessPlayInAppIdentifier), "");
            return;
        }
        #endregion
	}
	
	/// <summary>
	/// Blocks UI input and clears both mode flags so the loaded scene runs a standard competition.
	/// </summary>
	void CompetitionButtonClicked(){
		UIManager.instance.blockInput = true;
		Game.isKidsModeOn = false;
		Game.isEndlessModeOn = false;
		iTween.PunchScale(competitionButton, new Vector3 (0.2f, 0.2f, 0.2f), 1);
		EtceteraBinding.showActivityView();
		Invoke("LoadGamePlay",  0.5f);
	}
	
	/// <summary>
	/// Maps the event to its scene name; Vault loads the scene named Spring Board. If gameType
	/// matches none of these, no scene loads.
	/// </summary>
	void LoadGamePlay(){
		if(Game.gameType == Game.GameType.Vault){
            Application.LoadLevel("Spring Board");
		}else if(Game.gameType == Game.GameType.Trampoline){
            Application.LoadLevel("Trampoline");
		}else if(Game.gameType == Game.GameType.BeamBalance){
            Application.LoadLevel("Beam Balance");
		}else if(Game.gameType == Game.GameType.Floor){
            Application.LoadLevel("Floor");
		}else if(Game.gameType == Game.GameType.UnEvenBar){
            Application.LoadLevel("UnEven Bar");
		}else if(Game.gameType == Game.GameType.Rhythmic){
            Application.LoadLevel("Rhythmic");
		}
	}
}
