/*
 * Shows one selectable player with a lock overlay. Player 0 is always open and the rest open when
 * Game.playerIAP is 1; clicking either selects the player or starts the unlock-all purchase.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour {
	
	public int playerIndex;
	public static Camera guiCamera;
	
	public GameObject lockImage;
	private Vector3 lockInitialScale;
	public PackedSprite playerImage;
	public PackedSprite myName;
	// Use this for initialization
    void Awake()
    {
        // Captures the editor scale before any hiding, since hiding scales the lock to zero and
        // SetButtonStates restores this value.
        lockInitialScale = lockImage.transform.localScale;
    }
	void Start () {
	}
	
	internal void ApplySettings(int _itemIndex){
		playerIndex = _itemIndex;
        playerImage.PlayAnim(playerIndex);
		SetButtonStates();
	}
	
	internal void SetButtonStates(){
		if(playerIndex == 0){
			lockImage.transform.localScale = new Vector3(0, 0, 0);
		}else{
			if(Game.playerIAP == 1){
				lockImage.transform.localScale = new Vector3(0, 0, 0);
			}else{
				lockImage.transform.localScale = lockInitialScale;
			}
		}
	}
	
	void PlayerClicked(){
		if(playerIndex == 0){
			PlayerSelectionScreenScript.instance.PlayerSelected(0);
		}else{
            #region Unibill
			if(Game.playerIAP == 1){
				PlayerSelectionScreenScript.instance.PlayerSelected(playerIndex);
			}else{
				Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.unLockAllPlayerInAppIdentifier), "");
				
			}
            #endregion
		}
	}
}
