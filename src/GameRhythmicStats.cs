/*
 * Keeps the rhythmic mode's saved progress in static fields backed by PlayerPrefs. The three
 * unlock counters read the stored value on every get, using the cached field as the default, and
 * write through and save on every non-zero set. The tutorial flag and the per-player best scores
 * sit in plain statics. Reset clears those two, LoadGameSettings fills them from PlayerPrefs, and
 * SaveGameSettings writes them back.
 */
using UnityEngine;

public class GameRhythmicStats : MonoBehaviour 
{
	/// <summary>
	/// Cache only: the getter below replaces it with the stored value whenever the key exists.
	/// </summary>
	static int _advancedTricks = 0;
	public static int advancedTricks
	{
		set
		{
			// Zero is ignored, so this setter can never turn a stored flag back to 0; only
			// non-zero values reach PlayerPrefs.
			if(value == 0)
				return;

			_advancedTricks = value;
			
			PlayerPrefs.SetInt("Rhythmic Advanced Tricks", _advancedTricks);
        	PlayerPrefs.Save();
		}
		get
		{
			_advancedTricks = PlayerPrefs.GetInt("Rhythmic Advanced Tricks", _advancedTricks);
			return _advancedTricks;
		}
	}
	
	static int _perfectStop;
	public static int perfectStop
	{
		set
		{
			if(value == 0)
				return;

			_perfectStop = value;
			
			PlayerPrefs.SetInt("Rhythmic Perfect Stop", _perfectStop);
        	PlayerPrefs.Save();
		}
		get
		{
			_perfectStop = PlayerPrefs.GetInt("Rhythmic Perfect Stop", _perfectStop);
			return _perfectStop;
		}
	}
	
	static int _endLessMode;
	public static int endLessMode
	{
		set
		{
			if(value == 0)
				return;

			_endLessMode = value;
			
			PlayerPrefs.SetInt("Rhythmic Endless Mode", _endLessMode);
        	PlayerPrefs.Save();
		}
		get
		{
			_endLessMode = PlayerPrefs.GetInt("Rhythmic Endless Mode", _endLessMode);
			return _endLessMode;
		}
	}
	
	public static int tutorialPlayed;
	
	public static float[] playersBestScore;

    public static void Reset()
    {
		tutorialPlayed = 0;
		// The fresh array holds one zeroed slot per player, indexed by player number.
		playersBestScore = new float[Game.totalNumberOfPlayers];
    }

	// Settings
    internal static void LoadGameSettings()
    {
        tutorialPlayed = PlayerPrefs.GetInt("Rhythmic Tutorial Played", tutorialPlayed);
		// The best scores are stored as one float array sized to the player count, with 0 as the
		// default for each slot.
		playersBestScore = PlayerPrefsX.GetFloatArray("Players Best Score Rhythmic", 0, Game.totalNumberOfPlayers);
    }

    internal static void SaveGameSettings()
    {
        PlayerPrefs.SetInt("Rhythmic Tutorial Played", tutorialPlayed);
		PlayerPrefsX.SetFloatArray("Players Best Score Rhythmic", playersBestScore);
        // PlayerPrefsX is expected to store through PlayerPrefs, so this one Save writes both
        // keys.
        PlayerPrefs.Save();
    }
}
