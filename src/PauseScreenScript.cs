/*
 * Runs the pause popup. Start pauses the gameplay objects, freezes time by setting Time.timeScale
 * to 0, positions the popup and fades in the fader. Each button sets the time scale back to 1
 * first, because that value is global and survives scene loads, and then resumes, restarts or
 * loads the main menu.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour
{
	void Start ()
	{
		GameConnection.instance.OnGamePause();
		Time.timeScale=0;
		
		transform.position=new Vector3(-40, 40, 2);
		GameUIController.instance.previousTimeScale=Time.timeScale;
		
		FaderScript.instance.FadeInFader();
	}
	

	void ContinueButtonClicked ()
	{
		Time.timeScale=1;

		GameConnection.instance.OnGameContinue();

		FaderScript.instance.FadeOutFader();
		// The popup removes itself on continue; a new one is created each time pause is pressed.
		Destroy(gameObject);
	}
	
	void RestartButtonClicked ()
	{
		Time.timeScale=1;
		GameStatsManager.Reset();
		Application.LoadLevel(Application.loadedLevel);
		Destroy(gameObject);
	}
	
	void MainMenuButtonClicked ()
	{
		Time.timeScale=1;
		// Tells the main menu scene which screen to open; the store button picks ShopScreen
		// instead.
		UIController.mainMenuCameraPosition=UIController.CameraPosition.MainScreen;
		Application.LoadLevel("Main Menu");
	}
	
	void StoreButtonClicked ()
	{
		Time.timeScale=1;
		UIController.mainMenuCameraPosition=UIController.CameraPosition.ShopScreen;
		Application.LoadLevel("Main Menu");
	}
}
