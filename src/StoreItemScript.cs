/*
 * Drives one store list entry for a single in-app purchase type. StoreScript calls ApplySettings
 * after creating the entry to pick its picture and type. Refresh then reads static unlock flags (1
 * means bought). When the item is owned, Refresh shuts off the parent button's hit area, hides the
 * lock and switches the buy icon to animation 1. A click starts the matching store purchase. A
 * purchase-complete listener hides the store-wide buy-all button once everything is unlocked.
 */
using UnityEngine;

public class StoreItemScript : MonoBehaviour
{
	UIListButton myButton;
	PackedSprite buyIcon;
	public InAppType inAppType;
	
	public Renderer imageRenderer;
	/// <summary>
	/// Indexed by the item's position in the list, so it needs at least as many textures as the
	/// list has items.
	/// </summary>
	public Texture2D[] textuers;
	
	public GameObject lockImage;
	Vector3 lockInitialScale;
	
	void Awake ()
	{
		lockInitialScale = lockImage.transform.localScale;
		// The subscription is removed in OnDestroy, so entries destroyed when the list is rebuilt
		// stop receiving purchase events.
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnDestroy ()
	{
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Assumes the parent holds a UIListButton and has a child named "Buy" with a PackedSprite.
		// Refresh depends on both.
		myButton = transform.parent.GetComponent<UIListButton> ();
		buyIcon = transform.parent.FindChild ("Buy").GetComponent<PackedSprite> ();
		Refresh ();
	}
	
	internal void ApplySettings (int index,StoreType type,InAppType _inAppType)
	{
		// Changing the texture and type here does not refresh the lock state; that waits for
		// Refresh.
		imageRenderer.material.mainTexture = textuers [index];
		inAppType = _inAppType;
	}
	
	internal void Refresh ()
	{
		if (inAppType == InAppType.UnlockAllPlayers && Game.IsAllPlayerUnlocked ()) {
			lockImage.renderer.enabled = false;
			// A zero-size box collider can no longer be hit, so the owned item stops responding to
			// taps without being disabled.
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
		
		// An UnlockAllPlayers entry ends here once players are unlocked, so the per-event checks
		// below apply only when this branch is not taken.
		if (inAppType == InAppType.UnlockAllPlayers && Game.IsAllPlayerUnlocked ()) {
			if (myButton != null) {
				lockImage.renderer.enabled = false;
				myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
				buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
			}
			return;
		}
		
		// Each method below tests only its own event's purchase types plus DanceMyMusic. A given
		// type can match in at most one method, except DanceMyMusic, which is marked by all six
		// with the same result.
		SpringBoardIAPSetting ();
		TrampolineIAPSetting ();
		BeamBalanceIAPSetting ();
		FloorIAPSetting ();
		RhythmicIAPSetting ();
		BarIAPSetting ();
	}
	
	private void SpringBoardIAPSetting ()
	{
		bool isBought = false;
		
		// Each check pairs a purchase type with the static flag that records it, so a wrong
		// pairing would mark the wrong item bought.
		if (inAppType == InAppType.VaultUnlockAllMoves && GameVaultStats.advancedTricks == 1)
			isBought = true;
		if (inAppType == InAppType.VaultBoostJump && GameVaultStats.boostJump == 1)
			isBought = true;
		if (inAppType == InAppType.VaultKidsMode && GameVaultStats.kidsMode == 1)
			isBought = true;
		if (inAppType == InAppType.VaultSpeedBoost && GameVaultStats.boostSpeed == 1)
			isBought = true;
		if (inAppType == InAppType.DanceMyMusic && Game.danceOnMusic == 1)
			isBought = true;
		
		// Marking needs myButton, which is set in Start, so a Refresh before Start leaves the
		// entry unmarked.
		if (isBought && myButton != null) {
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			lockImage.renderer.enabled = false;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
	}
	
	private void BeamBalanceIAPSetting ()
	{
		bool isBought = false;
		
		if (inAppType == InAppType.BeamBalanceUnlockAllMoves && GameBeamBalanceStats.advancedTricks == 1)
			isBought = true;
		if (inAppType == InAppType.BeamBalancePerfectLanding && GameBeamBalanceStats.perfectLanding == 1)
			isBought = true;
		if (inAppType == InAppType.BeamBalanceEndlessMode && GameBeamBalanceStats.endLessMode == 1)
			isBought = true;
		if (inAppType == InAppType.BeamBalanceBetterBalance && GameBeamBalanceStats.betterBalance == 1)
			isBought = true;
		if (inAppType == InAppType.DanceMyMusic && Game.danceOnMusic == 1)
			isBought = true;
		
		if (isBought && myButton != null) {
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			lockImage.renderer.enabled = false;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
	}
	
	private void TrampolineIAPSetting ()
	{
		bool isBought = false;
		
		if (inAppType == InAppType.TrampolineUnlockAllMoves && GameTrampolineStats.advancedTricks == 1)
			isBought = true;
		if (inAppType == InAppType.TrampolinePerfectLanding && GameTrampolineStats.perfectLanding == 1)
			isBought = true;
		if (inAppType == InAppType.TrampolineEndlessMode && GameTrampolineStats.endLessMode == 1)
			isBought = true;
		if (inAppType == InAppType.TrampolineBoostJump && GameTrampolineStats.boostJump == 1)
			isBought = true;
		if (inAppType == InAppType.TrampolineAutoCenter && GameTrampolineStats.autoCenter == 1)
			isBought = true;
		if (inAppType == InAppType.DanceMyMusic && Game.danceOnMusic == 1)
			isBought = true;
		
		if (isBought && myButton != null) {
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			lockImage.renderer.enabled = false;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
	}
	
	private void BarIAPSetting ()
	{
		bool isBought = false;
		
		if (inAppType == InAppType.BarAdvancedTricks && GameUnEvenBarStats.advancedTricks == 1)
			isBought = true;
		if (inAppType == InAppType.BarPerfectLanding && GameUnEvenBarStats.perfectLanding == 1)
			isBought = true;
		if (inAppType == InAppType.BarAutoSpin && GameUnEvenBarStats.autoSpin == 1)
			isBought = true;
		if (inAppType == InAppType.BarEndlessMode && GameUnEvenBarStats.endLessMode == 1)
			isBought = true;
		if (inAppType == InAppType.DanceMyMusic && Game.danceOnMusic == 1)
			isBought = true;
		
		if (isBought && myButton != null) {
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			lockImage.renderer.enabled = false;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
	}
	
	private void FloorIAPSetting ()
	{
		bool isBought = false;
		
		if (inAppType == InAppType.FloorAdvancedTricks && GameFloorStats.advancedTricks == 1)
			isBought = true;
		if (inAppType == InAppType.FloorPerfectStop && GameFloorStats.perfectStop == 1)
			isBought = true;
		if (inAppType == InAppType.FloorEndlessMode && GameFloorStats.endLessMode == 1)
			isBought = true;
		if (inAppType == InAppType.DanceMyMusic && Game.danceOnMusic == 1)
			isBought = true;

		if (isBought && myButton != null) {
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			lockImage.renderer.enabled = false;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
	}
	
	private void RhythmicIAPSetting ()
	{
		bool isBought = false;
		
		if (inAppType == InAppType.RhythmicAdvancedTricks && GameRhythmicStats.advancedTricks == 1)
			isBought = true;
		if (inAppType == InAppType.RhythmicEndlessMode && GameRhythmicStats.endLessMode == 1)
			isBought = true;
		if (inAppType == InAppType.DanceMyMusic && Game.danceOnMusic == 1)
			isBought = true;

		if (isBought && myButton != null) {
			
			myButton.GetComponent<BoxCollider> ().size = Vector3.zero;
			lockImage.renderer.enabled = false;
			buyIcon.gameObject.GetComponent<PackedSprite> ().PlayAnim (1);
		}
	}		
	
	void BuyButtonClicked ()
	{
		// Each case maps the purchase type to its product identifier. A type with no case starts
		// no purchase, and the click is ignored.
		switch (inAppType) {
		case InAppType.UnlockAllPlayers:
			// Only the purchase is started here. The lock display changes when something later
			// calls Refresh after the purchase completes.
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.unLockAllPlayerInAppIdentifier),
				string.Empty);
			break;
		case InAppType.VaultUnlockAllMoves:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.vaultTricksInAppIdentifier),
				string.Empty);
			break;
		case InAppType.VaultKidsMode:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.kidsModeInAppIdentifier),
				string.Empty);
			break;
		case InAppType.VaultBoostJump:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.vaultJumpBoostInAppIdentifier),
				string.Empty);
			break;
		case InAppType.VaultSpeedBoost:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.vaultSpeedBoostInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BeamBalanceUnlockAllMoves:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.beamBalanceTricksInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BeamBalanceBetterBalance:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.beamBalanceBetterBalanceInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BeamBalancePerfectLanding:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.beamBalancePerfectLandInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BeamBalanceEndlessMode:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.beamBalanceEndlessPlayInAppIdentifier),
				string.Empty);
			break;
		case InAppType.TrampolineUnlockAllMoves:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.trampolineTricksInAppIdentifier),
				string.Empty);
			break;
		case InAppType.TrampolineAutoCenter:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.trampolineAutoCenterInAppIdentifier),
				string.Empty);
			break;
		case InAppType.TrampolineBoostJump:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.trampolineBoostJumpInAppIdentifier),
				string.Empty);
			break;
		case InAppType.TrampolineEndlessMode:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.trampolineEndlessPlayInAppIdentifier),
				string.Empty);
			break;
		case InAppType.TrampolinePerfectLanding:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.trampolinePerfectLandInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BarAdvancedTricks:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.barTricksInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BarPerfectLanding:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.barPerfectLandInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BarAutoSpin:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.barAutoSpinInAppIdentifier),
				string.Empty);
			break;
		case InAppType.BarEndlessMode:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.barEndlessPlayInAppIdentifier),
				string.Empty);
			break;
		case InAppType.FloorAdvancedTricks:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.floorTricksInAppIdentifier),
				string.Empty);
			break;
		case InAppType.FloorPerfectStop:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.floorPerfectStopInAppIdentifier),
				string.Empty);
			break;
		case InAppType.FloorEndlessMode:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.floorEndlessModeInAppIdentifier),
				string.Empty);
			break;
		case InAppType.RhythmicAdvancedTricks:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.rhythmicTricksInAppIdentifier),
				string.Empty);
			break;
		case InAppType.RhythmicEndlessMode:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.rhythmicEndlessModeInAppIdentifier),
				string.Empty);
			break;	
		case InAppType.DanceMyMusic:
			Unibiller.initiatePurchase (
				Unibiller.GetPurchasableItemById (GlobalObject.danceToYourMusicInAppIdentifier),
				string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// Every live entry receives every completed purchase. Each one hides the same static buy-all
	/// button, so the repeats have no further effect.
	/// </summary>
	private void HandlePurchaseCompleteEvent (Unibill.PurchaseEvent purchaseEvent)
	{
		// The condition checks the global everything-unlocked flag, not whether this entry's own
		// item was bought.
		if (purchaseEvent.PurchasedItem != null && Game.isEverythingUnlocked == 1) {
			StoreScript.BuyAllButton.renderer.enabled = false;
			StoreScript.BuyAllButton.collider.enabled = false;
		}
	}	
}
