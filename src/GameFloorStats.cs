/*
 * Keeps floor-mode progress in static fields. The three unlock flags read PlayerPrefs on every
 * get, using the cached value as the default, and write and save on every set. Setting 0 is
 * ignored, so a flag set to a nonzero value cannot be cleared through the setter. The tutorial
 * flag and per-player best scores are loaded and saved only through the explicit Load and Save
 * calls.
 */
using UnityEngine;

public class GameFloorStats : MonoBehaviour 
{
	private static int _advancedTricks = 0;
	public static int advancedTricks
	{
		get
		{
			_advancedTricks = PlayerPrefs.GetInt("Floor Advanced Tricks", _advancedTricks);
			return _advancedTricks;
		}
		set
		{
			if(value == 0)
				return;
			_advancedTricks = value;
			PlayerPrefs.SetInt("Floor Advanced Tricks", _advancedTricks);
			PlayerPrefs.Save();
		}
	}
	
	private static int _perfectStop;
	public static int perfectStop
	{
		get
		{
			_perfectStop = PlayerPrefs.GetInt("Floor Perfect Stop", _perfectStop);
			return _perfectStop;
		}
		set
		{
			if(value == 0)
				return;
			_perfectStop = value;
			PlayerPrefs.SetInt("Floor Perfect Stop", _perfectStop);
			PlayerPrefs.Save();
		}
	}
	
	private static int _endLessMode;
	public static int endLessMode
	{
		get
		{
			_endLessMode = PlayerPrefs.GetInt("Floor Endless Mode", _endLessMode);
			return _endLessMode;
		}
		set
		{
			if(value == 0)
				return;
			_endLessMode = value;
			PlayerPrefs.SetInt("Floor Endless Mode", _endLessMode);
			PlayerPrefs.Save();
		}
	}
	
	public static int tutorialPlayed;
	
	public static float[] playersBestScore;
	
	public static void Reset ()
	{
		tutorialPlayed = 0;
		
		// The length follows Game.totalNumberOfPlayers, so each player index has one best score.
		playersBestScore = new float[Game.totalNumberOfPlayers];
	}
	
	internal static void LoadGameSettings ()
	{
		tutorialPlayed = PlayerPrefs.GetInt("Floor Tutorial Played", tutorialPlayed);
		
		playersBestScore = PlayerPrefsX.GetFloatArray("Players Best Score Floor", 0, Game.totalNumberOfPlayers);
	}
	
	internal static void SaveGameSettings ()
	{
		PlayerPrefs.SetInt("Floor Tutorial Played", tutorialPlayed);
		
		PlayerPrefsX.SetFloatArray("Players Best Score Floor", playersBestScore);
		
		PlayerPrefs.Save();
	}
}
