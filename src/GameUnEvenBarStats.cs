/*
 * Holds uneven-bar progress as static values. The four flag properties read PlayerPrefs on every
 * get, with the cached field as the fallback, and write and save at once on set. Tutorial state
 * and per-player best scores live in plain fields instead, so LoadGameSettings must fill them
 * before use and SaveGameSettings must run after changes.
 */
using UnityEngine;

public class GameUnEvenBarStats : MonoBehaviour 
{
	private static int _advancedTricks 	= 0;
	public static int advancedTricks
	{
		get
		{
			_advancedTricks = PlayerPrefs.GetInt("Bar Tricks", _advancedTricks);
			return _advancedTricks;
		}
		
		set
		{
			// A value of 0 is ignored, so a flag once stored as 1 cannot be cleared through this
			// setter; Reset's endLessMode = 0 leaves both field and saved value as they were.
			if(value == 0)
				return;
			
			_advancedTricks = value;
			PlayerPrefs.SetInt("Bar Tricks", _advancedTricks);
			PlayerPrefs.Save();
		}
	}
	
	private static int  _perfectLanding = 0;
	public static int perfectLanding
	{
		get
		{
			_perfectLanding = PlayerPrefs.GetInt("Bar Perfect Landing", _perfectLanding);
			return _perfectLanding;
		}
		
		set
		{
			if(value == 0)
				return;
			
			_perfectLanding = value;
			PlayerPrefs.SetInt("Bar Perfect Landing", _perfectLanding);
			PlayerPrefs.Save();
		}
	}
	
	
	private static int _autoSpin = 0;
	public static int autoSpin
	{
		get
		{
			_autoSpin = PlayerPrefs.GetInt("Bar Auto Spin", _autoSpin);
			return _autoSpin;
		}
		
		set
		{
			if(value == 0)
				return;
			
			_autoSpin = value;
			PlayerPrefs.SetInt("Bar Auto Spin", _autoSpin);
			PlayerPrefs.Save();
		}
	}
	
	
	
	private static int _endLessMode = 0;
	public static int endLessMode
	{
		get
		{
			_endLessMode = PlayerPrefs.GetInt("Bar Endless Mode", _endLessMode);
			return _endLessMode;
		}
		
		set
		{
			if(value == 0)
				return;
			
			_endLessMode = value;
			PlayerPrefs.SetInt("Bar Endless Mode", _endLessMode);
			PlayerPrefs.Save();
		}
	}
	
	
	public static int tutorialPlayed = 0;
	public static float[] playersBestScore;
	
	
	public static void Reset()
	{
		endLessMode = 0;
		
		tutorialPlayed = 0;
		
		playersBestScore = new float[Game.totalNumberOfPlayers];
	}
	
	
	internal static void LoadGameSettings()
	{
		tutorialPlayed = PlayerPrefs.GetInt("Bar Tutorial Played", tutorialPlayed);
		
		playersBestScore = PlayerPrefsX.GetFloatArray("Players Best Score Bar", 0, Game.totalNumberOfPlayers);
	}
	
	internal static void SaveGameSettings()
	{
		PlayerPrefs.SetInt("Bar Tutorial Played", tutorialPlayed);
		
		PlayerPrefsX.SetFloatArray("Players Best Score Bar", playersBestScore);
		
		PlayerPrefs.Save();
	}
}
