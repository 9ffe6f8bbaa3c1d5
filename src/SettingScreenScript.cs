/*
 * Hides the restore button on start and, when it is clicked, asks Unibiller to restore earlier
 * purchases; back returns to the main screen.
 */
using UnityEngine;

public class SettingScreenScript : MonoBehaviour {
			
	public GameObject restoreButton;
    
	void Start () {
        restoreButton.SetActive(false);
	}
	
	void BackButtonClicked(){
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen");
	}
	void RestoreAllPurchasesClicked(){    
        #region Unibill
		Unibiller.restoreTransactions();
        #endregion
	}
}
