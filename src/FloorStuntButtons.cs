/*
 * Hosts the stunt control panel. It removes the two unlock-button objects when advanced tricks are
 * already owned, and forwards stop and stunt presses to the player, and to the tutorial when one
 * exists. It also starts the in-app purchase for advanced tricks.
 */
using UnityEngine;

public class FloorStuntButtons : MonoBehaviour 
{
	public static FloorStuntButtons instance;
	
	public GameObject unlockButtonStuffs1;
	public GameObject unlockButtonStuffs2;
	
	void Awake ()
	{
		instance = this;
	}
	
	internal void Start ()
	{
		if (GameFloorStats.advancedTricks == 1)
		{
			Destroy(unlockButtonStuffs1);
			Destroy(unlockButtonStuffs2);
		}
	}
	
	void StopButtonClicked ()
	{
		if (TutorialFloor.instance)
		{
			TutorialFloor.instance.StopButtonPressed();
		}

		PlayerFloor.instance.StopPlayer();
	}
	
	void Stunt1Pressed ()
	{
	}
	
	internal void StuntButtonPressed (string name)
	{
		if (PlayerFloor.instance.isCrashed) return;
		if (PlayerMovementFloor.instance.currentSpeed == 0) return;
		if (TutorialFloor.instance)
		{
			TutorialFloor.instance.StuntButtonPressed();
		}

		PlayerFloor.instance.PlayAnimation(name);
	}
	
	void UnlockStuntsButtonClicked ()
	{
		UnlockAdvanceTricks();
	}


	void UnlockAdvanceTricks ()
	{
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById (GlobalObject.floorTricksInAppIdentifier),"");
	}
	
}
