/*
 * Shows an in-app purchase offer panel that, on start, picks one of three offers from what the
 * player already owns and a random roll, then sets the matching buttons and picture. Start
 * animates the panel in, finds the two tagged buttons and calls DoInitialSetting, which sets
 * purchaseType. BuyButtonClicked later reads that same field to choose the item identifier passed
 * to Unibiller. ContinueButtonClicked reads the static buttonClickType, set elsewhere, to choose
 * between GameUIController's main-menu and restart paths.
 */
using UnityEngine;

public class AskForPurchaseScreen : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static AskForPurchaseScreen instance;
	private GameObject unlockAllTryNowBtn;
	private GameObject tryAllBtn;

	public GameObject lockButton;

	enum PurchaseType
	{
		Player,
		Tricks,
		UnlockAll	
	}

	/// <summary>
	/// Chosen once in DoInitialSetting; BuyButtonClicked depends on it, so DoInitialSetting must
	/// run before any buy click.
	/// </summary>
	PurchaseType purchaseType;

	public Renderer imageRenderer;

	public Texture2D unlockAllGymnasts;
	public Texture2D vaultTricks;
	public Texture2D beamBalanceTricks;
	public Texture2D TrampolineTricks;
	public Texture2D floorTricks;
	public Texture2D rhythmicTricks;
	public Texture2D unEvenBArTricks;
	public Texture2D unlockAll;

	/// <summary>
	/// Only the exact value "MainMenu" leads to the main menu; any other value makes
	/// ContinueButtonClicked restart instead.
	/// </summary>
	public static string buttonClickType="MainMenu";
	
	void Awake(){
		instance=this;
	}

	// Use this for initialization
	void Start () {
		// iTween.Defaults is shared by every tween that uses the defaults, so this ease type also
		// applies to later tweens. ScaleFrom grows the panel from twice its size down to its
		// current scale over one second.
		transform.position=new Vector3(-50,50,0);
		iTween.Defaults.easeType=iTween.EaseType.easeOutExpo;
		iTween.ScaleFrom(gameObject, new Vector3(2,2,2), 1);

		// DoInitialSetting switches renderers on both of these, so objects carrying both tags must
		// exist when Start runs.
		unlockAllTryNowBtn=GameObject.FindWithTag("UnlockAllTryNow");
		tryAllBtn=GameObject.FindWithTag("TryNow");
		DoInitialSetting();
	}

	void DoInitialSetting(){
		// With neither advanced tricks nor all players owned, a roll under 0.33 offers players and
		// the other rolls decide between tricks and unlock-all. Otherwise the offer is tricks
		// while tricks are still locked, and players once tricks are available.
		if(!GameStatsManager.isAdvancedTricksAvailable && ! Game.IsAllPlayerUnlocked()){
			if(Random.value<0.33f){
				purchaseType=PurchaseType.Player;
			}
			else if(Random.value<0.66f && Random.value>=0.33f){
				purchaseType=PurchaseType.Tricks;
			}
			else {
					purchaseType=PurchaseType.UnlockAll;
			}
		}
		else if (! GameStatsManager.isAdvancedTricksAvailable){
			purchaseType=PurchaseType.Tricks;
		}
		else{
			purchaseType=PurchaseType.Player;
		}

		// Shows only the TryNow button. The picture is chosen by the current event; if the event
		// matches none of these checks, the texture is left as it is.
		if(purchaseType==PurchaseType.Tricks){
			unlockAllTryNowBtn.renderer.enabled=false;
			lockButton.renderer.enabled=false;
			tryAllBtn.renderer.enabled=true;

			if(Game.gameType==Game.GameType.Vault){
				imageRenderer.material.mainTexture=vaultTricks;
			}
			if(Game.gameType==Game.GameType.UnEvenBar){
				imageRenderer.material.mainTexture=unEvenBArTricks;
			}
			if(Game.gameType==Game.GameType.Trampoline){
				imageRenderer.material.mainTexture=TrampolineTricks;
			}
			if(Game.gameType==Game.GameType.Rhythmic){
				imageRenderer.material.mainTexture=rhythmicTricks;
			}
			if(Game.gameType==Game.GameType.Floor){
				imageRenderer.material.mainTexture=floorTricks;
			}
			if(Game.gameType==Game.GameType.BeamBalance){
				imageRenderer.material.mainTexture=beamBalanceTricks;
			}
		
		}
		// Shows only the unlock-all TryNow button and keeps whatever picture the panel already
		// has.
		if(purchaseType==PurchaseType.Player){
			tryAllBtn.renderer.enabled=false;
			lockButton.renderer.enabled=false;
			unlockAllTryNowBtn.renderer.enabled=true;

		}
		// Shows the TryNow button together with the lock overlay and the unlock-all picture.
		if(purchaseType==PurchaseType.UnlockAll){
			tryAllBtn.renderer.enabled=true;
			unlockAllTryNowBtn.renderer.enabled=false;
			lockButton.renderer.enabled=true;
			imageRenderer.material.mainTexture=unlockAll;
		}

	}

	/// <summary>
	/// Player and Tricks have their own identifiers, and every other value falls through to the
	/// unlock-all item.
	/// </summary>
	void BuyButtonClicked(){
		if(purchaseType==PurchaseType.Player){
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.unLockAllPlayerInAppIdentifier), string.Empty );
		}
		else if(purchaseType==PurchaseType.Tricks)
		{
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GameStatsManager.tricksIAPIdentifier), string.Empty );
		}
		else
		{
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.unLockAllInAppIdentifier), string.Empty );
		}
	}
	
	internal void ContinueButtonClicked(){

		if(buttonClickType=="MainMenu"){
			MainMenuButtonClicked();
		}
		else{
			RestartButtonClicked();
		}
	}

	void MainMenuButtonClicked(){
		UIController.mainMenuCameraPosition=UIController.CameraPosition.MainScreen;
		GameUIController.instance.MainMenuButtonClicked();
	}
	
	void RestartButtonClicked(){
		GameUIController.instance.RestartButtonClicked();
	}

}
