/*
 * Routes in-app purchase results from Unibill into the game's static unlock flags and keeps one
 * object alive across scene loads. On Awake the first instance becomes the shared instance and
 * subscribes to purchase completion, and the object is kept through level loads; Start then waits
 * up to five seconds for Unibill to initialise before loading the main menu. Each completed
 * purchase sets the flag or flags that match its Unibill item ID, marks everything unlocked once
 * all 23 feature flags are 1, and asks whichever screens are loaded to redraw. The static
 * coroutine helpers run enumerators on the shared instance, so they depend on Awake having run
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Unibill;

public class GlobalObject : MonoBehaviour {

	/// <summary>
	/// Set only by the first Awake to run; any later copy leaves it unchanged.
	/// </summary>
	public static GlobalObject instance = null;
	
	#region AppPurchase

	bool firstRun = true;

	/// <summary>
	/// Unibill item IDs that HandlePurchaseCompleteEvent compares with PurchasedItem.Id. Each must
	/// match the reported ID exactly, because an ID that matches none of them sets no flag.
	/// </summary>
	public static string unLockAllPlayerInAppIdentifier = "com.selterex.elitegym.allpeople";
	public static string unLockAllInAppIdentifier = "com.selterex.elitegym.buyall";
	public static string vaultTricksInAppIdentifier = "com.selterex.elitegym.advvault";
	public static string kidsModeInAppIdentifier = "com.selterex.elitegym.vkids";
	public static string vaultSpeedBoostInAppIdentifier = "com.selterex.elitegym.vspeed";
	public static string vaultJumpBoostInAppIdentifier = "com.selterex.elitegym.vjump";
	
	public static string trampolineTricksInAppIdentifier = "com.selterex.elitegym.advtramp";
	public static string trampolinePerfectLandInAppIdentifier = "com.selterex.elitegym.perfecttramp";
	public static string trampolineBoostJumpInAppIdentifier = "com.selterex.elitegym.hjumptramp";
	public static string trampolineAutoCenterInAppIdentifier = "com.selterex.elitegym.autotramp";
	public static string trampolineEndlessPlayInAppIdentifier = "com.selterex.elitegym.endlesstramp";
	
	public static string beamBalanceTricksInAppIdentifier = "com.selterex.elitegym.advbalance";
	public static string beamBalancePerfectLandInAppIdentifier = "com.selterex.elitegym.perfectbeam";
	public static string beamBalanceBetterBalanceInAppIdentifier = "com.selterex.elitegym.betterbalance";
	public static string beamBalanceEndlessPlayInAppIdentifier = "com.selterex.elitegym.endlesbalance";
	
	public static string barTricksInAppIdentifier = "com.selterex.elitegym.advuneven";
	public static string barPerfectLandInAppIdentifier = "com.selterex.elitegym.perfectbars";
	public static string barAutoSpinInAppIdentifier = "com.selterex.elitegym.autospin";
	public static string barEndlessPlayInAppIdentifier = "com.selterex.elitegym.endlessbars";

	public static string floorTricksInAppIdentifier = "com.selterex.elitegym.advfloor";
	public static string floorPerfectStopInAppIdentifier = "com.selterex.elitegym.perfectstop";
	public static string floorEndlessModeInAppIdentifier = "com.selterex.elitegym.endlessfloor";
	
	public static string rhythmicTricksInAppIdentifier = "com.selterex.elitegym.advrhythm";
	public static string rhythmicEndlessModeInAppIdentifier = "com.selterex.elitegym.endlesrhythm";	
	public static string danceToYourMusicInAppIdentifier = "com.selterex.elitegym.music";
	
	#endregion

	#region Coroutine Helper functions
	
	/// <summary>
	/// Wraps the routine in an SGFCoroutine, starts its Run enumerator on the shared instance and
	/// stores the returned Coroutine handle on the wrapper. Returns null if no instance exists yet,
	/// so callers must check the result.
	/// </summary>
	public static SGFCoroutine StartWELRARIOCoroutine(IEnumerator routine)
	{
		if( instance != null )
		{
			SGFCoroutine coroutine = new SGFCoroutine(routine);
			coroutine.Coroutine = instance.StartCoroutine(coroutine.Run());
			return coroutine;
		}
		return null;
	}

	/// <summary>
	/// Same steps as the helper above but with a typed SGFCoroutine&lt;T&gt;; it dereferences
	/// instance directly, so call it only after Awake has set it.
	/// </summary>
	public static SGFCoroutine<T> StartWELRARIOCoroutine<T>(IEnumerator routine)
	{
		SGFCoroutine<T> coroutine = new SGFCoroutine<T>(routine);
		coroutine.Coroutine = instance.StartCoroutine(coroutine.Run());
		return coroutine;
	}

	#endregion
	
	void Awake(){		
		if(instance == null)
		{
			instance = this;
		}
		
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		// Keeps this object, and with it the purchase handler, alive through the scene change that
		// AutoLoadMainMenu triggers.
		DontDestroyOnLoad(gameObject);		
	}
	
	void Start () {
		StartCoroutine(AutoLoadMainMenu());
	}
	
	/// <summary>
	/// Loads the menu whether or not Unibill finished initialising, so the store may still be
	/// unready when the menu appears.
	/// </summary>
	IEnumerator AutoLoadMainMenu(){		
		if( !Unibiller.Initialised )
		{
			// Real time ignores timeScale. For example, starting at 1.2 s gives a deadline of 6.2
			// s; the loop yields one frame at a time until that deadline passes or Initialised
			// turns true.
			float time = Time.realtimeSinceStartup + 5.0f;
			while( Time.realtimeSinceStartup <= time
				&& !Unibiller.Initialised )
			{
				yield return null;
			}
		}		
		// The scene is loaded by name, so a scene with exactly this name must be in the build.
		Application.LoadLevel("Main Menu");		
		yield return null;
	}
	
	void OnApplicationPause (bool paused) {
	}
	
	public void MoreGames()
	{
		TTCommon.Instance.ShowAppShelf("moreApps");
	}

	private void HandlePurchaseCompleteEvent( PurchaseEvent purchaseEvent )
	{
		if (purchaseEvent.PurchasedItem == null)
		{
			// No purchase. This can occur when restoring from purchase history.
			return;
		}

		string purchasedItemID = purchaseEvent.PurchasedItem.Id; // Unibill ID, not Platform specific ID
		
		// Only one branch runs per event. The buy-all ID sets every flag through UnlockAll, and
		// each other ID sets a single flag to 1. An unknown ID sets nothing but still reaches the
		// all-unlocked check and the UI refresh below.
		if ( purchasedItemID == unLockAllInAppIdentifier )
			UnlockAll();
		else if( purchasedItemID == danceToYourMusicInAppIdentifier )
		{
			// Music play is unlocked at once by hiding the lock sign and restarting time updates
			// on whichever rhythmic or floor time manager is present in the current scene.
			Game.danceOnMusic = 1;
			
			if( RhythmicMediaPlayer.instance )
				RhythmicMediaPlayer.instance.lockSign.SetActive(false);
			
			if( RhythmicTimeManager.instance )
				RhythmicTimeManager.instance.StartUpdatingTime();
			
			if( FloorTimeManager.instance )
				FloorTimeManager.instance.StartUpdatingTime();
		}
		
		else if( purchasedItemID == unLockAllPlayerInAppIdentifier )
			Game.playerIAP = 1;
		
		else if( purchasedItemID == vaultTricksInAppIdentifier )
			GameVaultStats.advancedTricks = 1;
		
		else if( purchasedItemID == kidsModeInAppIdentifier )
			GameVaultStats.kidsMode = 1;
		
		else if( purchasedItemID == vaultSpeedBoostInAppIdentifier )
			GameVaultStats.boostSpeed = 1;
		
		else if( purchasedItemID == vaultJumpBoostInAppIdentifier )
			GameVaultStats.boostJump = 1;
		
		else if( purchasedItemID == trampolineTricksInAppIdentifier )
			GameTrampolineStats.advancedTricks = 1;
		
		else if( purchasedItemID == trampolinePerfectLandInAppIdentifier )
			GameTrampolineStats.perfectLanding = 1;
		
		else if( purchasedItemID == trampolineBoostJumpInAppIdentifier )
			GameTrampolineStats.boostJump = 1;
		
		else if( purchasedItemID == trampolineAutoCenterInAppIdentifier )
			GameTrampolineStats.autoCenter = 1;
		
		else if( purchasedItemID == trampolineEndlessPlayInAppIdentifier )
			GameTrampolineStats.endLessMode = 1;
		
		else if( purchasedItemID == beamBalanceTricksInAppIdentifier )
			GameBeamBalanceStats.advancedTricks = 1;
		
		else if( purchasedItemID == beamBalancePerfectLandInAppIdentifier )
			GameBeamBalanceStats.perfectLanding = 1;
		
		else if( purchasedItemID == beamBalanceBetterBalanceInAppIdentifier )
			GameBeamBalanceStats.betterBalance = 1;
		
		else if( purchasedItemID == beamBalanceEndlessPlayInAppIdentifier )
			GameBeamBalanceStats.endLessMode = 1;
		
		else if( purchasedItemID == barTricksInAppIdentifier )
			GameUnEvenBarStats.advancedTricks = 1;
		
		else if( purchasedItemID == barPerfectLandInAppIdentifier )
			GameUnEvenBarStats.perfectLanding = 1;
		
		else if( purchasedItemID == barAutoSpinInAppIdentifier )
			GameUnEvenBarStats.autoSpin = 1;
		
		else if( purchasedItemID == barEndlessPlayInAppIdentifier )
			GameUnEvenBarStats.endLessMode = 1;
		
		else if( purchasedItemID == floorTricksInAppIdentifier )
		{
			// Start is called again by hand so the floor button panel runs its setup with the new
			// flag; the null check skips this when the panel is not loaded.
			GameFloorStats.advancedTricks = 1;
			
			if(FloorStuntButtons.instance)
				FloorStuntButtons.instance.Start();
		}
		
		else if( purchasedItemID == floorPerfectStopInAppIdentifier )
			GameFloorStats.perfectStop = 1;
		
		else if( purchasedItemID == floorEndlessModeInAppIdentifier )
			GameFloorStats.endLessMode = 1;
		
		else if( purchasedItemID == rhythmicTricksInAppIdentifier )
		{
			GameRhythmicStats.advancedTricks = 1;
			
			if( RhythmicStuntButtons.instance )
				RhythmicStuntButtons.instance.Start();
		}
		
		else if( purchasedItemID == rhythmicEndlessModeInAppIdentifier )
			GameRhythmicStats.endLessMode = 1;
		
		// Check if everything's unlocked
		if(Game.playerIAP == 1 && GameVaultStats.advancedTricks == 1 && GameVaultStats.kidsMode == 1 && GameVaultStats.boostSpeed == 1 && GameVaultStats.boostJump == 1 && GameTrampolineStats.advancedTricks == 1 && GameTrampolineStats.perfectLanding == 1 && GameTrampolineStats.boostJump == 1 && GameTrampolineStats.autoCenter == 1 && GameTrampolineStats.endLessMode == 1 && GameBeamBalanceStats.advancedTricks == 1 && GameBeamBalanceStats.perfectLanding == 1 && GameBeamBalanceStats.betterBalance == 1 && GameBeamBalanceStats.endLessMode == 1 && GameUnEvenBarStats.advancedTricks == 1 && GameUnEvenBarStats.perfectLanding == 1 && GameUnEvenBarStats.autoSpin == 1 && GameUnEvenBarStats.endLessMode == 1 && GameFloorStats.advancedTricks == 1 && GameFloorStats.perfectStop == 1 && GameFloorStats.endLessMode == 1 && GameRhythmicStats.advancedTricks == 1 && GameRhythmicStats.endLessMode == 1)
			Game.isEverythingUnlocked = 1;
		
		// Refresh UI
		if(UIController.instance)
			UIController.instance.refreshUnlockAll();
		// Each screen is refreshed only if its static instance is set, so a purchase made while a
		// screen's scene is not loaded leaves that screen alone.
		if(ModeSelectionScreenScript.instance)
			ModeSelectionScreenScript.instance.PrepareScreen();
		if(StuntButtonsPanelScript.instance)
			StuntButtonsPanelScript.instance.Start();
		if(BarStuntButtons.instance)
			BarStuntButtons.instance.Start();
		if(StoreScript.instance)
			StoreScript.instance.RefreshStore();
		// Invoked as if the player pressed Continue, so an open purchase prompt moves on once the
		// item is bought.
		if(AskForPurchaseScreen.instance)
			AskForPurchaseScreen.instance.ContinueButtonClicked();
		// Start is re-run so the stats manager reads the flags just changed.
		if(GameStatsManager.instance)
			GameStatsManager.instance.Start();
	}
	
	/// <summary>
	/// Sets every feature flag, plus isEverythingUnlocked and danceOnMusic, to 1. The player
	/// selection screen is refreshed right after playerIAP is set, and the floor and rhythmic stunt
	/// panels right after their advanced-tricks flags, before the remaining flags change;
	/// HandlePurchaseCompleteEvent then runs its shared UI refresh.
	/// </summary>
	void UnlockAll(){
		Game.playerIAP = 1;
		
		if( PlayerSelectionScreenScript.instance )
			PlayerSelectionScreenScript.instance.RefreshPlayerSelectionScreen();
		
		GameVaultStats.advancedTricks = 1;
		GameVaultStats.kidsMode = 1;
		GameVaultStats.boostSpeed = 1;
		GameVaultStats.boostJump = 1;
		
		GameTrampolineStats.advancedTricks = 1;
		GameTrampolineStats.perfectLanding = 1;
		GameTrampolineStats.boostJump = 1;
		GameTrampolineStats.autoCenter = 1;
		GameTrampolineStats.endLessMode = 1;
		
		GameBeamBalanceStats.advancedTricks = 1;
		GameBeamBalanceStats.perfectLanding = 1;
		GameBeamBalanceStats.betterBalance = 1;
		GameBeamBalanceStats.endLessMode = 1;
		
		GameUnEvenBarStats.advancedTricks = 1;
		GameUnEvenBarStats.perfectLanding = 1;
		GameUnEvenBarStats.autoSpin = 1;
		GameUnEvenBarStats.endLessMode = 1;
		
		GameFloorStats.advancedTricks = 1;
		
		if( FloorStuntButtons.instance )
			FloorStuntButtons.instance.Start();
		
		GameFloorStats.perfectStop = 1;
		GameFloorStats.endLessMode = 1;
		
		GameRhythmicStats.advancedTricks = 1;
		
		if( RhythmicStuntButtons.instance )
			RhythmicStuntButtons.instance.Start();
		
		GameRhythmicStats.endLessMode = 1;
		
		Game.isEverythingUnlocked = 1;
		Game.danceOnMusic = 1;
	}
}

/// <summary>
/// Names each purchasable item with 24 values numbered from 0 in declaration order; its order
/// differs from that of the ID fields above, so a value cannot be matched to an ID by position.
/// </summary>
public enum InAppType{
	UnlockAllPlayers,
	
	TrampolineUnlockAllMoves,
	TrampolinePerfectLanding,
	TrampolineEndlessMode,
	TrampolineBoostJump,
	TrampolineAutoCenter,
	BeamBalanceUnlockAllMoves,
	BeamBalancePerfectLanding,
	BeamBalanceEndlessMode,
	BeamBalanceBetterBalance,
	VaultUnlockAllMoves,
	VaultBoostJump,
	VaultKidsMode,
	VaultSpeedBoost,
	RhythmicAdvancedTricks,
	RhythmicEndlessMode,
	BarAdvancedTricks,
	BarPerfectLanding,
	BarAutoSpin,
	BarEndlessMode,
	FloorAdvancedTricks,
	FloorPerfectStop,
	FloorEndlessMode,
	
	DanceMyMusic
}

/// <summary>
/// None is 0, which is the enum's default value; the other six values each name one apparatus.
/// </summary>
public enum StoreType{
	None,
	Vault,
	Trampoline,
	BeamBalance,
	Floor,
	Rhythmic,
	Bar
}
