/*
 * Drives the uneven-bar stunt panel: it removes the lock overlay once advanced tricks are owned,
 * starts the in-app purchase that unlocks them, and passes each of seven stunt buttons to the
 * player as an animation name unless the player has already dismounted.
 */
using UnityEngine;

public class BarStuntButtons : MonoBehaviour 
{
	public static BarStuntButtons instance;
	
	public GameObject			lockedStuffs;
	
	void Awake()
	{
		instance = this;
		
	}
	
	
	internal void Start()
	{
		// if advanced tricks has ben purchased already
		// then desotry lock stuff
		
		if(GameUnEvenBarStats.advancedTricks == 1)
		{
			Destroy(lockedStuffs);
		}
	}
	
	
	
	void UnlockStuntsButtonClicked()
	{
		UnlockAdvanceTricks();
	}
	
	
	void UnlockAdvanceTricks()
	{
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.barTricksInAppIdentifier), string.Empty);
	}
	
	void GoToStore()
	{
		GameUIController.instance.StoreClicked();
	}
	
	
	void Stunt1ButtonClicked()
	{
		StuntClicked("Stunt 1");
	}
	
	
	void Stunt2ButtonClicked()
	{
		StuntClicked("Stunt 2");
	}
	
	
	
	void Stunt3ButtonClicked()
	{
		StuntClicked("Stunt 3");
	}
	
	
	
	void Stunt4ButtonClicked()
	{
		StuntClicked("Stunt 4");
	}
	
	
	
	void Stunt5ButtonClicked()
	{
		StuntClicked("Stunt 5");
	}
	
	
	
	
	void Stunt6ButtonClicked()
	{
		StuntClicked("Stunt 6");
	}
	
	
	void Stunt7ButtonClicked()
	{
		StuntClicked("Stunt 7");
	}
	
	void StuntClicked(string name)
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Dismounted)
			return;
		
		
		PlayerUnEvenBar.instance.PlayAnimation(name);
	}
}
