/*
 * Forwards the stunt and stop buttons to the player and starts the advanced-tricks purchase. When
 * advanced tricks are already owned, Start destroys the two lock overlays.
 */
using UnityEngine;

public class RhythmicStuntButtons : MonoBehaviour 
{
    public static RhythmicStuntButtons instance;

    public GameObject unlockButtonStuffs1;
    public GameObject unlockButtonStuffs2;
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	internal void Start () 
	{
		// Reads the saved PlayerPrefs value through the property getter, so a purchase stored
		// before this scene counts here.
		if(GameRhythmicStats.advancedTricks == 1)
		{
			Destroy(unlockButtonStuffs1);
			Destroy(unlockButtonStuffs2);
		}
	}
	
	void StopButtonClicked()
	{
		PlayerRhythmic.instance.StopPlayer();
	}

    internal void StuntButtonPressed(string name)
    {
		// Presses during a crash, and after time runs out, when isCrashed is also set, are dropped
		// before any scoring.
		if(PlayerRhythmic.instance.isCrashed)
			return;
			
        PlayerRhythmic.instance.PlayAnimation(name);
    }
	
	void UnlockStuntsButtonClicked()
	{
		UnlockAdvanceTricks();
	}
	
	void UnlockAdvanceTricks()
	{
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.rhythmicTricksInAppIdentifier), string.Empty);
	}
}
