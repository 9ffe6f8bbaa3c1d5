/*
 * Holds vault settings as static members backed by PlayerPrefs. The four option properties re-read
 * storage on every get and write and save on every set. Tutorial state and per-player best scores
 * are plain statics that move to and from storage only when LoadGameSettings or SaveGameSettings
 * is called, and Reset clears them in memory without saving.
 */
using UnityEngine;

public class GameVaultStats : MonoBehaviour {

	private static int _boostSpeed = 0;
	public static int boostSpeed
	{
		get
		{
			// The cached field is only the fallback for a missing key, so the stored value always
			// wins.
			_boostSpeed = PlayerPrefs.GetInt("Vault Boost Speed", _boostSpeed); 
			return _boostSpeed;
		}
		set
		{
			// A zero is dropped, so once an option is stored as nonzero it cannot be set back to
			// zero through this setter; the same holds for the other three options.
			if(value == 0)
			{
				return;
			}
			_boostSpeed = value;
			PlayerPrefs.SetInt("Vault Boost Speed", _boostSpeed); 
			PlayerPrefs.Save();
		}
	}

    private static int _boostJump = 0;
    public static int boostJump
    {
        get
        {
            _boostJump = PlayerPrefs.GetInt("Vault Boost Jump", _boostJump);
            return _boostJump;
        }
        set
        {
            if (value == 0)
            {
                return;
            } 
            _boostJump = value;
            PlayerPrefs.SetInt("Vault Boost Jump", _boostJump);
            PlayerPrefs.Save();
        }
    }

    private static int _kidsMode = 0;
    public static int kidsMode
    {
        get
        {
            _kidsMode = PlayerPrefs.GetInt("Vault Kids Mode", _kidsMode);
            return _kidsMode;
        }
        set
        {
            if (value == 0)
            {
                return;
            }
            _kidsMode = value;
            PlayerPrefs.SetInt("Vault Kids Mode", _kidsMode);
            PlayerPrefs.Save();
        }
    }

    private static int _advancedTricks = 0;
    public static int advancedTricks
    {
        get
        {
            _advancedTricks = PlayerPrefs.GetInt("Vault Tricks", _advancedTricks);
            return _advancedTricks;
        }
        set
        {
            if (value == 0)
            {
                return;
            } 
            _advancedTricks = value;
            PlayerPrefs.SetInt("Vault Tricks", _advancedTricks);
            PlayerPrefs.Save();
        }
    }

	public static float[] playersBestScore;

    public static int tutorialPlayed;

    public static void Reset()
    {
        tutorialPlayed = 0;
        // Length follows Game.totalNumberOfPlayers at call time, with every entry starting at
        // zero.
        playersBestScore = new float[Game.totalNumberOfPlayers];
    }

    internal static void LoadGameSettings()
    {
        tutorialPlayed = PlayerPrefs.GetInt("Vault Tutorial Played", tutorialPlayed);

        playersBestScore = PlayerPrefsX.GetFloatArray("Players Best Score Vault", 0, Game.totalNumberOfPlayers);
    } 

    /// <summary>
    /// Nothing here is saved until this runs; the option properties save on their own.
    /// </summary>
    internal static void SaveGameSettings()
    {
        PlayerPrefs.SetInt("Vault Tutorial Played", tutorialPlayed);

        PlayerPrefsX.SetFloatArray("Players Best Score Vault", playersBestScore);
        PlayerPrefs.Save();
    }

}
