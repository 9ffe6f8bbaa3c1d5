/*
 * Spawns the chosen player and moves the game through its start and finish states. Start spawns
 * the prefab for the current player index and caches its sprite. StartGame switches to Playing and
 * starts the position indicator. GameIsFinished stops the player, switches to Finish and hides the
 * stunt buttons, then has the GUI show the score screen 2 s later.
 */
using UnityEngine;

public class RhythmicGameController : MonoBehaviour 
{
	public static RhythmicGameController instance;

    public static PackedSprite playerImage;

    public GameObject[] players;

	public bool isPlayerCrashed;
	/// <summary>
	/// Index of the stunt currently asked for; stunt number N matches when N - 1 equals it.
	/// </summary>
	internal int currentStuntIndex;

	void Awake () 
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
        GameObject playerObj = (GameObject) Instantiate(players[Game.currentPlayerIndex], Vector3.zero, Quaternion.identity);
        playerImage = playerObj.transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();

        playerObj.transform.position = new Vector3(7.7f, -2.4f, 0);
		playerObj.name = "Player";
	}

    internal void StartGame()
    {
        Game.gameState = Game.GameState.Playing;
        PositionIndicator.instance.OnGameStart();
    }

	internal void GameIsFinished()
	{
		// StopPlayer runs while the state is still the old one; if she is mid-stunt,
		// OnStuntComplete stops her again once it sees Finish.
		PlayerRhythmic.instance.StopPlayer();
        Game.gameState = Game.GameState.Finish;

		HideGamePlayButtons();

        SoundFxManager.instance.levelClearSound.Play();

        GamePlayGUI.instance.Invoke("ShowScoreScreen", 2f);
	}

    internal void HideGamePlayButtons()
    {
        // The buttons are hidden by a zero scale, not by deactivation, so the object and its
        // scripts stay active.
        RhythmicStuntButtons.instance.transform.localScale = Vector3.zero;
    }
}
