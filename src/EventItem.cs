/*
 * Starts one event from the event list: a click fixes the game type and turns endless mode off,
 * then opens the mode selection screen half a second later.
 */
using UnityEngine;

public class EventItem : MonoBehaviour {

	public Game.GameType gameType = Game.GameType.Floor;
	
	void Start ()
	{
	
	}
	
	private void ItemClicked ()
	{
		// Input stays blocked until MainMenuCameraMovement finishes the camera move it is asked
		// for in EventClicked.
		UIManager.instance.blockInput = true;
		
		Game.isEndlessModeOn = false;
		Game.gameType = gameType;
		
		// The 0.5 s delay lets the click register before the screen changes.
		Invoke("EventClicked",0.5f);
	}
	
	private void EventClicked ()
	{
		StartCoroutine(ModeSelectionScreenScript.instance.BringItemsForward());
		ModeSelectionScreenScript.instance.PrepareScreen();
		MainMenuCameraMovement.instance.MoveCameraTo("Mode Selection Screen");	
	}
}
