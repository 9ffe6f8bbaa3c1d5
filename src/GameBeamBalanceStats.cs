/*
 * Stores beam balance progress in PlayerPrefs. Four unlock flags are properties that reread their
 * key on every get, falling back to the cached field, and save at once on set. Tutorial state and
 * per-player best scores are plain statics that change only through Reset, LoadGameSettings and
 * SaveGameSettings.
 */
using UnityEngine;

public class GameBeamBalanceStats : MonoBehaviour {

	private static int _advancedTricks = 0;
	public static int advancedTricks
	{
		get
		{
			_advancedTricks = PlayerPrefs.GetInt("Beam Advanced Tricks" , _advancedTricks);
			return _advancedTricks;
		}
		// Setting zero is ignored, so a stored value can't be cleared through this setter or the
		// other three.
		set
		{
			if(0 == value)
			{
				return;
			}

			_advancedTricks = value;
			PlayerPrefs.SetInt("Beam Advanced Tricks" , _advancedTricks);
			PlayerPrefs.Save();
		}
	}
	
	
	private static int _betterBalance;
	public static int betterBalance
	{
		get
		{
			_betterBalance = PlayerPrefs.GetInt("Beam Better Balance" , _betterBalance);
			return _betterBalance;
		}
		set
		{
			if(0 == value)
			{
				return;
			}

			_betterBalance = value;
			PlayerPrefs.SetInt("Beam Better Balance" , _betterBalance);
			PlayerPrefs.Save();
		}
	}
	
	
	
	private static int _perfectLanding;
	public static int perfectLanding
	{
		get
		{
			_perfectLanding = PlayerPrefs.GetInt("Beam Perfect Landing" , _perfectLanding);
			return _perfectLanding;
		}
		set
		{
			if(0 == value)
			{
				return;
			}

			_perfectLanding = value;
			PlayerPrefs.SetInt("Beam Perfect Landing" , _perfectLanding);
			PlayerPrefs.Save();
		}
	}
	
	
	private static int _endLessMode;
	public static int endLessMode
	{
		get
		{
			_endLessMode = PlayerPrefs.GetInt("Beam Endless Mode" , _endLessMode);
			return _endLessMode;
		}
		set
		{
			if(0 == value)
			{
				return;
			}

			_endLessMode = value;
			PlayerPrefs.SetInt("Beam Endless Mode" , _endLessMode);
			PlayerPrefs.Save();
		}
	}


	public static int tutorialPlayed;
	public static float[] playersBestScore;

	public static void Reset()
	{
		tutorialPlayed = 0;
		// Sized to one slot per player, matching the length LoadGameSettings passes when reading.
		playersBestScore = new float[Game.totalNumberOfPlayers];
    }

	internal static void LoadGameSettings ()
	{
		tutorialPlayed = PlayerPrefs.GetInt("Beam Balance Tutorial Played",tutorialPlayed);
		playersBestScore = PlayerPrefsX.GetFloatArray("Players Best Score Beam" , 0 , Game.totalNumberOfPlayers);
    }

	internal static void SaveGameSettings ()
	{
		// Nothing is written until this runs; PlayerPrefs.Save then flushes both keys to disk.
		PlayerPrefs.SetInt("Beam Balance Tutorial Played" , tutorialPlayed);

		PlayerPrefsX.SetFloatArray("Players Best Score Beam" , playersBestScore);

		PlayerPrefs.Save();
    }

}
