/*
 * Holds game-wide static state: the current state and event type, the selected player, the unlock
 * and purchase flags, and the saved scores and medals. The unlock-style properties read
 * PlayerPrefs on every get and write it on a nonzero set. LoadGameSettings and SaveGameSettings
 * move the common values and then call each event's stats class in the same order.
 * SaveGameSettings ends with PlayerPrefs.Save.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    //////////////////////////////////////////////////
    public enum GameState
    {
        None,
        Start,
        Playing,
        Pause,
        GameOver,
        Finish
    }
    //////////////////////////////////////////////////
    public enum GameType
    {
        Vault,
        Trampoline,
        BeamBalance,
        Floor,
        UnEvenBar,
        Rhythmic
    }

    public static GameState gameState;
    /// <summary>
    /// Starts as Floor. GamePrefabs overwrites it for the vault, trampoline and beam scenes.
    /// </summary>
    public static GameType gameType = GameType.Floor;

    /// <summary>
    /// One slot per player per medal tier: totalNumberOfPlayers * 3, so 18 with six players.
    /// </summary>
    public static int[] medalAwarded;
    public static int highScore;

    //////////////////////////////////////////////////

    public static bool isReadyForAppStore = true;

    /// <summary>
    /// Six display names, the same count as totalNumberOfPlayers.
    /// </summary>
    public static string[] playerNames = {"Shawn", "McKayla", "Lauren", "Julie", "Gabby", "Anna"};

    static int _isEverythingUnlocked = 0;
    /// <summary>
    /// The getter rereads PlayerPrefs on every call and uses the cached value as the default. The
    /// setter ignores 0, so once a nonzero value is stored, this property can never clear it. A
    /// nonzero set is saved to disk at once.
    /// </summary>
    public static int isEverythingUnlocked
    {
        get
        {
            _isEverythingUnlocked = PlayerPrefs.GetInt("Everything Unlocked", _isEverythingUnlocked);

            return _isEverythingUnlocked;
        }
        set
        {
            if (value == 0)
            {
                return;
            }

            _isEverythingUnlocked = value;
            PlayerPrefs.SetInt("Everything Unlocked", _isEverythingUnlocked);
            PlayerPrefs.Save();
        }
    }
    
    static int _playerIAP = 0;
    /// <summary>
    /// Like isEverythingUnlocked, zero writes are ignored. A nonzero set first refreshes an open
    /// player selection screen, then writes PlayerPrefs without PlayerPrefs.Save. It reaches disk
    /// on a later save, such as SaveGameSettings.
    /// </summary>
    public static int playerIAP
    {
        get
        {
            _playerIAP = PlayerPrefs.GetInt("Player IAP", _playerIAP);

            return _playerIAP;
        }
        set
        {
            if (value == 0)
            {
                return;
            }

            _playerIAP = value;

            if (PlayerSelectionScreenScript.instance)
            {
                PlayerSelectionScreenScript.instance.RefreshPlayerSelectionScreen();
            }

            PlayerPrefs.SetInt("Player IAP", _playerIAP);
        }
    }

    public static bool isKidsModeOn = false;

    public static int isTutorialOn = 0;

    public static bool isEndlessModeOn = false;

    public static int isRestorePurchasePopupShown = 0;

    public static int totalNumberOfPlayers = 6;

    /// <summary>
    /// Index into GamePrefabs.playerPrefabs and the per-player arrays in GameVariables, which have
    /// six entries (0–5). The default of 1 is the second player.
    /// </summary>
    public static int currentPlayerIndex = 1;

    public static int endlessModeBestScoreTrampoline = 0;
    
    //////////////////////////////////////////////////
    static int _danceOnMusic = 0;
    /// <summary>
    /// Same read-through, nonzero-only, save-at-once pattern as isEverythingUnlocked.
    /// </summary>
    public static int danceOnMusic
    {
        get
        {
            _danceOnMusic = PlayerPrefs.GetInt("Dance On Music", _danceOnMusic);

            return _danceOnMusic;
        }
        set
        {
            if (value == 0)
            {
                return;
            }

            _danceOnMusic = value;
            PlayerPrefs.SetInt("Dance On Music", _danceOnMusic);
            PlayerPrefs.Save();
        }
    }

    //////////////////////////////////////////////////
    public static int soundStatus = 1;

    ////////////////////////////////////////////////////////////////////////////////////////
    internal static void LoadGameSettings()
    {
        isRestorePurchasePopupShown = PlayerPrefs.GetInt("Restore Popup Shown", isRestorePurchasePopupShown);
        highScore = PlayerPrefs.GetInt("High Score", highScore);
        medalAwarded = PlayerPrefsX.GetIntArray("Medals Awarded", 0, totalNumberOfPlayers * 3);
        endlessModeBestScoreTrampoline = PlayerPrefs.GetInt("Endless Score Trampoline", endlessModeBestScoreTrampoline);

        soundStatus = PlayerPrefs.GetInt("Sound Status", soundStatus);

        GameVaultStats.LoadGameSettings();
        GameTrampolineStats.LoadGameSettings();
        GameBeamBalanceStats.LoadGameSettings();
        GameFloorStats.LoadGameSettings();
        GameRhythmicStats.LoadGameSettings();
        GameUnEvenBarStats.LoadGameSettings();
    }

    //////////////////////////////////////////////////
    internal static void SaveGameSettings()
    {
        PlayerPrefs.SetInt("Restore Popup Shown", isRestorePurchasePopupShown);
        PlayerPrefs.SetInt("High Score", highScore);
        PlayerPrefsX.SetIntArray("Medals Awarded", medalAwarded);
        PlayerPrefs.SetInt("Endless Score Trampoline", endlessModeBestScoreTrampoline);

        PlayerPrefs.SetInt("Sound Status", soundStatus);

        GameVaultStats.SaveGameSettings();
        GameTrampolineStats.SaveGameSettings();
        GameBeamBalanceStats.SaveGameSettings();
        GameFloorStats.SaveGameSettings();
        GameRhythmicStats.SaveGameSettings();
        GameUnEvenBarStats.SaveGameSettings();

        PlayerPrefs.Save();
    }

    //////////////////////////////////////////////////
    internal static bool IsAllPlayerUnlocked()
    {
        if (playerIAP == 0)
        {
            return false;
        }

        return true;
    }

    //////////////////////////////////////////////////
    internal static string GetCorrectString(string str)
    {
        string[] getString = str.Split('.');

         if (getString.Length == 1)
        {
            return getString[0];
        }

        return getString[0] + "." + getString[1].Substring(0, 1);
    }
}
