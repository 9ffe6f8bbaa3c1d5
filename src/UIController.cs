/*
 * Runs the main menu. Awake loads settings and subscribes to purchase events. Start configures the
 * screen. On the first Start after launch it shows an interstitial; on later starts it restores
 * the saved camera position. Buttons move the menu camera, start purchases, or toggle a test flag
 * and reload the scene. The unlock-all button and shop button are hidden once everything is
 * unlocked, both at start and when a purchase completes.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
	public static UIController instance;
	public enum CameraPosition
	{
		None,
		MainScreen,
		ShopScreen,
		ShopScreenUpgrade,
		ShopScreenCoin
	}
	
	public static CameraPosition mainMenuCameraPosition;
	
	
	public GameObject unlockAllButton;
	public GameObject resetContainer;
	
	public GameObject playButton;
	public GameObject shopButton;
	public GameObject moreGamesButton;
	
	void Awake ()
	{
		instance = this;
		Game.LoadGameSettings ();
		
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnDestroy ()
	{
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}
	
	public void refreshUnlockAll ()
	{
		if (Game.isEverythingUnlocked == 1) {
			unlockAllButton.renderer.enabled = false;
			unlockAllButton.collider.enabled = false;
			shopButton.SetActive (false);
		}
	}
	/// <summary>
	/// Being static, this survives scene reloads. The session-start interstitial and camera reset
	/// therefore happen only on the first Start in the process.
	/// </summary>
	static bool isStarting = true;
	// Use this for initialization
	void Start ()
	{
		if (Game.isReadyForAppStore) {
			// Shrinking the reset container to zero scale hides it while the store-ready flag is
			// set.
			resetContainer.transform.localScale = Vector3.zero;
		}   
		
		
		refreshUnlockAll ();
		
		GameStatsManager.Reset ();
		
		// The GUI camera is forced to a 1.5 aspect ratio whatever the screen's actual shape.
		GameObject.Find ("GUI Camera").camera.aspect = 1.5f;
		
		
		
		if (isStarting) {
			isStarting = false;
			TTCommon.Instance.ShowInterstitial ("sessionStart");
			MainMenuCameraMovement.GUICameraTransform.position = new Vector3 (0, 0, MainMenuCameraMovement.GUICameraTransform.position.z);
			
		} else
			CheckForCameraPosition ();
		
		
		// Restore runs once per install, because the flag is saved right after the call.
		if (ValPlayerPrefs.GetInt ("First Boot", 0) == 0) {
			Unibiller.restoreTransactions ();
			
			ValPlayerPrefs.SetInt ("First Boot", 1);
			ValPlayerPrefs.Save ();
		}
		
	}
	
	internal void ShowRestorePopup ()
	{
		if (Game.isRestorePurchasePopupShown == 0) {
			Prime31.EtceteraAndroid.showAlert ("Restore Purchases", 
			                                   "Please remember to restore purchases from the option menu if you are updating the game and anything was previously purchased from the store.", 
			                                   "Close");    
		}
		// The flag is set even when the alert was not shown, so the popup appears at most once.
		Game.isRestorePurchasePopupShown = 1;
		PlayerPrefs.SetInt ("Restore Popup Shown", 1);
	}
	
	void CheckForCameraPosition ()
	{
		// None leaves the camera where it is. ShopScreenUpgrade and ShopScreenCoin match no
		// branch, so they also leave it unchanged.
		if (mainMenuCameraPosition == CameraPosition.None) {
			
		} else if (mainMenuCameraPosition == CameraPosition.MainScreen) {
			MainMenuCameraMovement.GUICameraTransform.position = new Vector3 (0, 0, MainMenuCameraMovement.GUICameraTransform.position.z);
		} else if (mainMenuCameraPosition == CameraPosition.ShopScreen) {
			MainMenuCameraMovement.instance.MoveCameraTo ("Store Screen");
		}
	}
	
	void PlayButtonClicked ()
	{
		UIManager.instance.blockInput = true;
		// Input is blocked first so no second tap lands during the 0.3 s delay before the camera
		// moves.
		Invoke ("_PlayButtonClicked", 0.3f);
	}

	void _PlayButtonClicked ()
	{
		StartCoroutine (PlayerSelectionScreenScript.instance.MoveScrollListToBeginning ());
		MainMenuCameraMovement.instance.MoveCameraTo ("Player Select Screen");
	}
	
	void ShopButtonClicked ()
	{
		UIManager.instance.blockInput = true;
		Invoke ("_ShopButtonClicked", 0.5f);
	}
	void _ShopButtonClicked ()
	{
		MainMenuCameraMovement.instance.MoveCameraTo ("Store Screen");
	}
	
	void SettingsButtonClicked ()
	{
		MainMenuCameraMovement.instance.MoveCameraTo ("Settings Screen");
	}
	
	void UnlockAllButtonClicked ()
	{
		iTween.PunchScale (unlockAllButton, new Vector3 (0.1f, 0.1f, 0.1f), 1);
		Unibiller.initiatePurchase (
			Unibiller.GetPurchasableItemById (GlobalObject.unLockAllInAppIdentifier),
			string.Empty);
	}
	
	void MoreGamesButtonClicked ()
	{
	}
	
	void FreeAppButtonClicked ()
	{
	}
	
	void PrivacyButtonClicked ()
	{
		// With no connection, an alert is shown and no page is opened.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Prime31.EtceteraAndroid.showAlert ("Sorry!", "Please check your internet connection and try again.", "OK");
			return;
		}
		Application.OpenURL ("http://www.tabtale.com/privacy-policy/");
	}
	
	void TestModeButtonClicked ()
	{
		// Reloading the scene makes Start run again, so the reset container is hidden or left
		// visible by the new flag value.
		Game.isReadyForAppStore = !Game.isReadyForAppStore;
		Application.LoadLevel (Application.loadedLevel);
	}
	
	private void HandlePurchaseCompleteEvent (Unibill.PurchaseEvent purchaseEvent)
	{
		// The buttons are hidden only once the global everything-unlocked flag is set. Other
		// purchases leave them visible.
		if (purchaseEvent.PurchasedItem != null && Game.isEverythingUnlocked == 1) {
			unlockAllButton.renderer.enabled = false;
			unlockAllButton.collider.enabled = false;
			shopButton.SetActive (false);
		}
	}

}
