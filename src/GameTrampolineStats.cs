/*
 * Keeps trampoline-mode settings in static fields that live for the whole run. The five purchase
 * flags are properties backed by PlayerPrefs. Each getter re-reads its key and uses the cached
 * field as the default, and each setter writes and saves at once. The tutorial flag and the
 * per-player best scores are read and written only through explicit LoadGameSettings and
 * SaveGameSettings calls.
 */
using UnityEngine;

public class GameTrampolineStats : MonoBehaviour {

	/// <summary>
	/// Holds one entry per player, indexed like Game.totalNumberOfPlayers; it is null until
	/// LoadGameSettings or Reset assigns it.
	/// </summary>
	public static float[] playersBestScore;

	//purchases
	static int _boostJump=0;
	static int _autoCenter=0;
	static int _perfectLanding=0;
	static int _advancedTricks=0;
	static int _endLessMode=0;

	/// <summary>
	/// ScoreScreen also writes this key, "Trampoline Tutorial Played", straight to PlayerPrefs, so
	/// LoadGameSettings picks that change up.
	/// </summary>
	public static int tutorialPlayed=0;


	public static int advancedTricks{
		get{
			// Reading the key every time means a value written anywhere else is seen on the next
			// access.
			_advancedTricks=PlayerPrefs.GetInt("Tramp Advanced Tricks", _advancedTricks);
			return _advancedTricks;
		}
		set{
			// A value of zero is ignored, so a flag set to 1 cannot be turned off through this
			// setter; the same check appears in every purchase property.
			if(value==0){
				return;
			}
			_advancedTricks=value;
			PlayerPrefs.SetInt("Tramp Advanced Tricks", _advancedTricks);
			PlayerPrefs.Save();
		}
	}


	public static int boostJump{
		get{
			_boostJump=PlayerPrefs.GetInt("Tramp Boost Jump", _boostJump);
			return _boostJump;
		}
		set{
			if(value==0){
				return;
			}
			_boostJump=value;
			PlayerPrefs.SetInt("Tramp Boost Jump", _boostJump);
			PlayerPrefs.Save();
		}
	}
	public static int autoCenter{
		get{
			_autoCenter=PlayerPrefs.GetInt("Tramp AutoCenter", _autoCenter);
			return _autoCenter;
		}
		set{
			if(value==0){
				return;
			}
			_autoCenter=value;
			PlayerPrefs.SetInt("Tramp AutoCenter", _autoCenter);
			PlayerPrefs.Save();
		}
	}
	public static int perfectLanding{
		get{
			_perfectLanding=PlayerPrefs.GetInt("Tramp Perfect Landing", _perfectLanding);
			return _perfectLanding;
		}
		set{
			if(value==0){
				return;
			}
			_perfectLanding=value;
			PlayerPrefs.SetInt("Tramp Perfect Landing", _perfectLanding);
			PlayerPrefs.Save();
		}
	}
	public static int endLessMode{
		get{
			_endLessMode=PlayerPrefs.GetInt("Tramp Endless Mode", _endLessMode);
			return _endLessMode;
		}
		set{
			if(value==0){
				return;
			}
			_endLessMode=value;
			PlayerPrefs.SetInt("Tramp Endless Mode", _endLessMode);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Clears tutorialPlayed and replaces the best scores with a zeroed array of the current player
	/// count. Nothing is persisted until SaveGameSettings runs.
	/// </summary>
	public static void Reset(){
		perfectLanding=0;
		tutorialPlayed=0;
		playersBestScore= new float[Game.totalNumberOfPlayers];
	}


	internal static void LoadGameSettings(){
		tutorialPlayed = PlayerPrefs.GetInt("Trampoline Tutorial Played", tutorialPlayed);
		// The array is read under the same key that SaveGameSettings writes, with
		// Game.totalNumberOfPlayers passed as the length.
		playersBestScore=PlayerPrefsX.GetFloatArray("Players Best Score Trampoline",0, Game.totalNumberOfPlayers);
	}
	
	internal static void SaveGameSettings(){
		PlayerPrefs.SetInt("Trampoline Tutorial Played", tutorialPlayed);
		PlayerPrefsX.SetFloatArray("Players Best Score Trampoline", playersBestScore);
		// PlayerPrefs.Save flushes both writes to storage instead of waiting for the application
		// to quit.
		PlayerPrefs.Save();
	}

}
