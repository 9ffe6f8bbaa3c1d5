/*
 * Manages the panel of stunt buttons. At Start, for Vault, Trampoline and BeamBalance, it works
 * out whether advanced tricks are bought and which purchase identifier unlocks them. While they
 * are locked, the lock button shows and every stunt click starts that purchase through Unibiller.
 * Once they are unlocked, each click calls the matching AnimationCommander stunt. The panel can be
 * hidden by scaling it to zero and brought back by a tween to its starting position.
 */
using UnityEngine;

public class StuntButtonsPanelScript : MonoBehaviour
{

	public static StuntButtonsPanelScript instance = null;
	
	public static bool isAdvanceTricksAvailable;
	
	
	public UIButton[] stuntButtons;
	public GameObject stuntsLockButton;
	
	public GameObject rotateButton;
	public GameObject twistFlipButton;

	/// <summary>
	/// Captured before the offsets applied in Start, so the bring-forward tween returns the panel
	/// to its scene position.
	/// </summary>
	Vector3 initialPos;

	string advancedTricksIAPIdentifier=string.Empty;
	
	void Awake ()
	{
		instance=this;
	}
	internal void Start ()
	{
		initialPos=transform.position;
		// The flag is static, so it is cleared each round before the mode's stats decide it again.
		// Other modes leave it false and the identifier empty.
		isAdvanceTricksAvailable=false;

		if(Game.isTutorialOn==1)
		{
			// The tutorial shifts the panel 2.2 to the left. With advanced tricks in Vault or
			// BeamBalance, a second shift follows, so x 5 becomes 0.6.
			transform.position-=new Vector3(2.2f, 0, 0);
		}
		if(Game.gameType==Game.GameType.Vault)
		{
		
			
			advancedTricksIAPIdentifier=GlobalObject.vaultTricksInAppIdentifier;
			
			if(GameVaultStats.advancedTricks==1)
			{
				isAdvanceTricksAvailable=true;
			}
			
		}
		
		if(Game.gameType==Game.GameType.Trampoline)
		{
			advancedTricksIAPIdentifier=GlobalObject.trampolineTricksInAppIdentifier;
			
			if( GameTrampolineStats.advancedTricks==1)
			{
				isAdvanceTricksAvailable=true;
			}
			
		}
		
		if(Game.gameType==Game.GameType.BeamBalance)
		{
			advancedTricksIAPIdentifier=GlobalObject.beamBalanceTricksInAppIdentifier;
			
			if(GameBeamBalanceStats.advancedTricks==1)
			{
				isAdvanceTricksAvailable=true;
			}
			
		}
		

		if(!isAdvanceTricksAvailable)
		{
			stuntsLockButton.gameObject.SetActive(true);
			DisableStuntButtons();
		}
		else
		{
			stuntsLockButton.gameObject.SetActive(false);
			
			if(Game.gameType==Game.GameType.Vault || Game.gameType==Game.GameType.BeamBalance)
			{
				transform.position-=new Vector3(2.2f, 0, 0);
				print("Send Back");
			}
		}
	}

	void RotateButtonClicked ()
	{
		// Every stunt handler follows this pattern: when locked it starts the purchase, and when
		// unlocked it performs the stunt.
		if(!isAdvanceTricksAvailable)
		{
			UnlockStuntsButtonClicked();
		}
		else
		{
			AnimationCommander.instance.PerformRotateStunt();
		}
	}
	
	void TuckFlipButtonClicked ()
	{
		if(!isAdvanceTricksAvailable)
		{
			UnlockStuntsButtonClicked();
		}
		else
		{
			AnimationCommander.instance.PerformTuckFlipStunt();
		}
	}
	
	void TwistFlipButtonClicked ()
	{
		if(!isAdvanceTricksAvailable)
		{
			UnlockStuntsButtonClicked();
		}
		else
		{
			AnimationCommander.instance.PerformTwistFlipStunt();
		}
	}
	
	void StretchFlipButtonClicked ()
	{
		if(!isAdvanceTricksAvailable)
		{
			UnlockStuntsButtonClicked();
		}
		else
		{
			AnimationCommander.instance.PerformStretchFlipStunt();
		}
	}
	
	void WideLegFlipButtonClicked ()
	{
		if(!isAdvanceTricksAvailable)
		{
			UnlockStuntsButtonClicked();
		}
		else
		{
			AnimationCommander.instance.PerformWideLegFlipStunt();
		}
	}
	
	
	void UnlockStuntsButtonClicked()
	{
		UnlockAdvanceTricks();
		
	}
	
	
	void UnlockAdvanceTricks()
	{
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(advancedTricksIAPIdentifier), string.Empty);
		
	}
	
	void GoToStore ()
	{
		GameUIController.instance.StoreClicked();
	}
	
	internal void DisableStuntButtons ()
	{
		for(int index=0; index<stuntButtons.Length; index++)
		{
		}
	}
	
	internal void EnableStuntButtons ()
	{
		for(int index=0; index<stuntButtons.Length; index++)
		{
			stuntButtons[index].SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}
	
	internal void SendBackStuntButtons ()
	{
		// Hides the panel by scaling it to zero.
		transform.localScale=Vector3.zero;
	}
	
	internal void BringForwardStuntButtons (float delay)
	{
		// During the tutorial, the panel is not moved back.
		if(Game.isTutorialOn==1)
		{
			return;
		}
		
		Invoke("_BringForwardStuntButtons", delay);
	}
	
	void _BringForwardStuntButtons ()
	{

		// Tweens over 0.5 s back to initialPos, which undoes the 2.2 shifts made in Start.
		iTween.MoveTo(gameObject, initialPos, 0.5f);
	}
}
