/*
 * Offers upgrades through two-button native alerts with Cancel and OK. OK is the action button in
 * each, so NativeAlertManager later invokes a method named StoreClicked on this component. Vault
 * rounds get the Kids Mode wording and other events get the Perfect Landing wording.
 */
using UnityEngine;

public class SalesScript : MonoBehaviour
{
	internal static SalesScript instance;
	
	void Awake ()
	{
		instance=this;
	}
	

	internal void ShowPerfectLandingIApPopup()
	{
		if(Game.gameType==Game.GameType.Vault)
		{
			NativeAlertManager.instance.ShowAlertWindowWithButtons("Problems Landing?", "Buy the Kids Mode and land perfectly every time!", "Cancel", "OK", "OK", "StoreClicked", this);
		}
		else
		{
			NativeAlertManager.instance.ShowAlertWindowWithButtons("Problems Landing?", "Buy Perfect Landing from the store and land perfectly every time!", "Cancel", "OK", "OK", "StoreClicked", this);
		}
		
	}

	internal void ShowEndlessIApPopup()
	{
		NativeAlertManager.instance.ShowAlertWindowWithButtons("'Endless Play ?", "Would you like to play with no time limit on the Balance Beam and unlimited jumps on the Trampoline? Buy Endless Mode now!", "Cancel", "OK", "OK", "StoreClicked", this);
	}
}
