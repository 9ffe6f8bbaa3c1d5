/*
 * Holds, in static fields, the stats of the selected event for the current round: that mode's
 * best-score array, the current player's best, the medal thresholds, whether advanced tricks are
 * bought, and their in-app purchase identifier. Start fills these from the stats class that
 * matches Game.gameType and counts the attempt. SaveGameStats then writes a new best through the
 * shared array and saves it. Reset, called before a restart, clears the attempt count and restores
 * the time scale. Because the fields are static, they keep their values across scene loads.
 */
using UnityEngine;

public class GameStatsManager : MonoBehaviour
{
	
	public static GameStatsManager instance;
	
	public static string tricksIAPIdentifier = string.Empty;
	
	/// <summary>
	/// Refers to the mode's own array rather than a copy, so writes made here change that mode's
	/// stats.
	/// </summary>
	public static float[] playersBestScore;
	/// <summary>
	/// Read once in Start; SaveGameStats does not update it, so it keeps the best score from before
	/// this round.
	/// </summary>
	public static float currentPlayerBestScore;
	
	/// <summary>
	/// Counts Start calls since the last Reset; GamePlayGUI shows its ad only when this is 1.
	/// </summary>
	public static int numberOfAttempts;
	public static int currentRetryNumber;
	
	public static int scoreToGetBronze;
	public static int scoreToGetSilver;
	public static int scoreToGetGold;
	
	public static bool isAdvancedTricksAvailable;
	
	void Awake ()
	{
		instance=this;
		Game.gameState=Game.GameState.Start;
	}
	
	internal static void Reset ()
	{
		Time.timeScale=1;
		
		numberOfAttempts=0;
	}
		
	internal void Start()
	{
		isAdvancedTricksAvailable=false;
		// Reset sets this to 0 before a restart reloads the scene, so the reloaded round counts as
		// attempt 1 again.
		numberOfAttempts++;
		
		// At most one of these blocks matches. For a type that none of them covers, the other
		// fields keep their values from an earlier round, and isAdvancedTricksAvailable stays
		// false.
		if(Game.gameType==Game.GameType.Vault)
		{
			playersBestScore=GameVaultStats.playersBestScore;
			// Game.currentPlayerIndex must fall within the mode's array.
			currentPlayerBestScore=GameVaultStats.playersBestScore[Game.currentPlayerIndex];
			
			scoreToGetBronze=GameVariables.vaultBronzeScore;
			scoreToGetSilver=GameVariables.vaultSilverScore;
			scoreToGetGold=GameVariables.vaultGoldScore;
			
			if(GameVaultStats.advancedTricks==1)
			{
				isAdvancedTricksAvailable=true;
			}
			tricksIAPIdentifier=GlobalObject.vaultTricksInAppIdentifier;
		}
		
		if(Game.gameType==Game.GameType.Trampoline)
		{
			playersBestScore=GameTrampolineStats.playersBestScore;
			currentPlayerBestScore=GameTrampolineStats.playersBestScore[Game.currentPlayerIndex];
			
			scoreToGetBronze=GameVariables.trampolineBronzeScore;
			scoreToGetSilver=GameVariables.trampolineSilverScore;
			scoreToGetGold=GameVariables.trampolineGoldScore;
			
			if(GameTrampolineStats.advancedTricks==1)
			{
				isAdvancedTricksAvailable=true;
			}
			tricksIAPIdentifier=GlobalObject.trampolineTricksInAppIdentifier;
		}
		
		if(Game.gameType==Game.GameType.BeamBalance)
		{
			playersBestScore=GameBeamBalanceStats.playersBestScore;
			currentPlayerBestScore=GameBeamBalanceStats.playersBestScore[Game.currentPlayerIndex];
			
			scoreToGetBronze=GameVariables.beamBalanceBronzeScore;
			scoreToGetSilver=GameVariables.beamBalanceSilverScore;
			scoreToGetGold=GameVariables.beamBalanceGoldScore;
			
			if(GameBeamBalanceStats.advancedTricks==1)
			{
				isAdvancedTricksAvailable=true;
			}
			tricksIAPIdentifier=GlobalObject.beamBalanceTricksInAppIdentifier;
		}
		
		if(Game.gameType==Game.GameType.Floor)
		{
			playersBestScore=GameFloorStats.playersBestScore;
			currentPlayerBestScore=GameFloorStats.playersBestScore[Game.currentPlayerIndex];
			
			scoreToGetBronze=GameVariables.floorBronzeScore;
			scoreToGetSilver=GameVariables.floorSilverScore;
			scoreToGetGold=GameVariables.floorGoldScore;
			
			if(GameFloorStats.advancedTricks==1)
			{
				isAdvancedTricksAvailable=true;
			}
			tricksIAPIdentifier=GlobalObject.floorTricksInAppIdentifier;
		}
		
		if(Game.gameType==Game.GameType.Rhythmic)
		{
			playersBestScore=GameRhythmicStats.playersBestScore;
			currentPlayerBestScore=GameRhythmicStats.playersBestScore[Game.currentPlayerIndex];
			
			scoreToGetBronze=GameVariables.rhythmicBronzeScore;
			scoreToGetSilver=GameVariables.rhythmicSilverScore;
			scoreToGetGold=GameVariables.rhythmicGoldScore;
			
			if(GameRhythmicStats.advancedTricks==1)
			{
				isAdvancedTricksAvailable=true;
			}
			tricksIAPIdentifier=GlobalObject.rhythmicTricksInAppIdentifier;
		}
		
		if(Game.gameType==Game.GameType.UnEvenBar)
		{
			playersBestScore=GameUnEvenBarStats.playersBestScore;
			currentPlayerBestScore=GameUnEvenBarStats.playersBestScore[Game.currentPlayerIndex];
			
			scoreToGetBronze=GameVariables.unEvenBarBronzeScore;
			scoreToGetSilver=GameVariables.unEvenBarSilverScore;
			scoreToGetGold=GameVariables.unEvenBarGoldScore;
			
			if(GameUnEvenBarStats.advancedTricks==1)
			{
				isAdvancedTricksAvailable=true;
			}
			tricksIAPIdentifier=GlobalObject.barTricksInAppIdentifier;
		}
		
		
		
	}
	
	internal static void SaveGameStats (float currentScore)
	{
		int currentPlayer=Game.currentPlayerIndex;
		
		// Keeps the higher score: with a best of 12.5, a score of 10 leaves 12.5 and a score of 15
		// stores 15. Start must have run first, because playersBestScore is only assigned there.
		playersBestScore[currentPlayer]=Mathf.Max(playersBestScore[currentPlayer], currentScore);
		// Saved at once, or the next scene's LoadGameSettings would read the old best back.
		Game.SaveGameSettings();
	}
	
	
	
}
