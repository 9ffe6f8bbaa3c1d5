/*
 * Spawns the chosen player prefab at a fixed start point and drives the floor round's state
 * changes. StartGame moves the shared Game state to Playing. GameIsFinished stops the player, sets
 * Finish, hides the stunt buttons by scaling them to zero, plays the clear sound and has the play
 * GUI show the score screen two seconds later.
 */
using UnityEngine;

public class FloorGameController : MonoBehaviour 
{
	public static FloorGameController instance;
	public static PackedSprite playerImage;
	
	public GameObject[] players;
	public bool isPlayerCrashed;
	public bool isTimeUp;
	
	public float speedBoostAmount = 1;
	public float acceleration = 0.5f;
	public float deceleration = 1.5f;
	
	public float directionChangingSpeed = 2;
	
	public float speedToStop = 0.5f;
	public float maxSpeed = 4;
	
	void Awake () 
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		GameObject player = (GameObject) Instantiate(players[Game.currentPlayerIndex], Vector3.zero, Quaternion.identity);
		playerImage = player.transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
		player.transform.position = new Vector3(7.7f, -2.4f, 0);
		// CameraFollowFloor finds the player through this exact name.
		player.name = "Player";
	}
	
	internal void StartGame ()
	{
		Game.gameState = Game.GameState.Playing;
	}
	
	internal void GameIsFinished ()
	{
		PlayerFloor.instance.StopPlayer();
		Game.gameState = Game.GameState.Finish;
		HideGamePlayButtons();
		SoundFxManager.instance.levelClearSound.Play();
		GamePlayGUI.instance.Invoke("ShowScoreScreen", 2);
	}
	
	
	internal void HideGamePlayButtons ()
	{
		FloorStuntButtons.instance.transform.localScale = Vector3.zero;
	}
}
