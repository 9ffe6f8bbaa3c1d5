/*
 * Acts as the tab bar for the store's six event categories. Each tab handler resets all tabs,
 * disables the chosen one as its selected look, and tells StoreScript to rebuild its items with
 * that event's prefab, store type and in-app type. StoreScript.instance tracks the shown tab in
 * currentStoreType and must already exist when Start opens the Bar tab.
 */
using UnityEngine;

public class StoreButtons : MonoBehaviour {
	
	public UIButton vaultButton;
	public UIButton trampolineButton;
	public UIButton beamBalanceButton;
	
    public UIButton floorButton;
	public UIButton rhythmicButton;
	public UIButton barButton;

	// Use this for initialization
	void Start () {
		// Opens the Bar tab first; if the store already shows Bar, the call does nothing.
		BarButtonClicked();
	}
	
	internal void VaultButtonClicked(){
		// Clicking the open tab again returns early, so the item list is not rebuilt.
		if(StoreScript.instance.currentStoreType == StoreType.Vault){
			return;
		}
		SendAllBack();
		vaultButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		StoreScript.instance.AddIAPSItems(StoreScript.instance.vaultStoreItemPrefab, StoreType.Vault, StoreScript.instance.vaultInAppType);
	}
	
	internal void TrampolineButtonClicked(){
		if(StoreScript.instance.currentStoreType == StoreType.Trampoline){
			return;
		}
		SendAllBack();
		trampolineButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		StoreScript.instance.AddIAPSItems(StoreScript.instance.trampolineStoreItemPrefab, StoreType.Trampoline, StoreScript.instance.trampolineInAppType);
	}
	
	internal void BeamBalanceButtonClicked(){
		if(StoreScript.instance.currentStoreType == StoreType.BeamBalance){
			return;
		}
		SendAllBack();
		beamBalanceButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		StoreScript.instance.AddIAPSItems(StoreScript.instance.beamBalanceStoreItemPrefab, StoreType.BeamBalance, StoreScript.instance.beamBalanceInAppType);
	}	
	internal void FloorButtonClicked(){
		if(StoreScript.instance.currentStoreType == StoreType.Floor){
			return;
		}
		SendAllBack();
		floorButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		StoreScript.instance.AddIAPSItems(StoreScript.instance.floorStoreItemPrefab, StoreType.Floor, StoreScript.instance.floorInAppType);
	}	
	internal void RhythmicButtonClicked(){
		if(StoreScript.instance.currentStoreType == StoreType.Rhythmic){
			return;
		}
		SendAllBack();
		rhythmicButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		StoreScript.instance.AddIAPSItems(StoreScript.instance.rhythmicStoreItemPrefab, StoreType.Rhythmic, StoreScript.instance.rhythmicInAppType);
	}
	
	internal void BarButtonClicked(){
        if (StoreScript.instance.currentStoreType == StoreType.Bar)
        {
			return;
		}
        SendAllBack();
        barButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        StoreScript.instance.AddIAPSItems(StoreScript.instance.barStoreItemPrefab, StoreType.Bar, StoreScript.instance.barInAppType);
	}
	
	/// <summary>
	/// Returns all six tabs to normal, so only the tab disabled right after this call stays marked
	/// as selected.
	/// </summary>
	void SendAllBack(){
		trampolineButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		beamBalanceButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		vaultButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		
        barButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        rhythmicButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        floorButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}
}
