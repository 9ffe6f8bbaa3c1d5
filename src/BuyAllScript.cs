/*
 * Starts an in-app purchase of the unlock-all item when the unlock-all button is clicked, and
 * registers that button with the store on Awake.
 */
using UnityEngine;

public class BuyAllScript : MonoBehaviour 
{
	public GameObject unlockAllButton;
	
	void Awake ()
	{
		// The store reads this button once everything is unlocked.
		StoreScript.BuyAllButton = unlockAllButton;
	}
	
	private void UnlockAllButtonClicked ()
	{
		// The punch plays on the button while the purchase starts, with the item looked up by the
		// identifier held in GlobalObject.
		iTween.PunchScale(unlockAllButton,new Vector3(0.1f, 0.1f, 0.1f),1);
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.unLockAllInAppIdentifier),string.Empty);
	}
	
	private void RemoveUnlockAllButton()
	{
	}

}
