/*
 * Handles the in-game pause, restart, main-menu and store buttons. Restart and main menu both
 * dismiss the fader forward and then load a scene 0.5 s later through Invoke, which gives the
 * transition time to play. The store path also tells the main menu to open on the shop screen.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {
	
	public static GameUIController instance;
	internal float previousTimeScale=1;
	public GameObject pauseScreenPopup;
	internal BoxCollider inputScriptCollider;
	
	internal bool isGoingToMainMenu;
	
	public UIButton landButton;
	
	internal bool tempRestart;
	void Awake ()
	{
		instance=this;
	}
	
	void Start ()
	{
		
		if(GameObject.Find("InputScript"))
		{
			inputScriptCollider=GameObject.Find("InputScript").GetComponent<BoxCollider>();
		}
		
		if(GameObject.Find("Landing Button"))
		{
			landButton=GameObject.Find("Landing Button").GetComponent<UIButton>();
		}
		
		print(GetCorrectString("2.0"));
		
	}
	
	/// <summary>
	/// Keeps the integer part and the first decimal digit: "3.14" gives "3.1", and a string without
	/// a point, such as "7", is returned whole.
	/// </summary>
	string GetCorrectString (string str)
	{
		string[] cut=str.Split('.');
		
		if(cut.Length==1)
		{
			return cut[0];
		}
		
		return cut[0] +"."+ cut[1].Substring(0, 1);
	}

	
	
	//PAUSE BUTTON
	internal void PauseButtonClicked ()
	{
		if(Game.gameState==Game.GameState.Finish || Game.gameState==Game.GameState.GameOver)
		{
			return;
		}
		
		// TutorialButtonScript sets this while its tutorial-toggle restart is pending, so no pause
		// popup opens over it.
		if(tempRestart)
		{
			return;
		}
		Instantiate(pauseScreenPopup, Vector3.zero, Quaternion.identity);
	}
	
	internal void RestartButtonClicked ()
	{
		// Reset restores Time.timeScale to 1, which the time-scaled Invoke below needs in order to
		// fire.
		GameStatsManager.Reset();
		FaderScript.instance.transform.position=new Vector3(0,0, 5);
		FaderScript.instance.DismissForward();

		Invoke("RestartClicked", 0.5f);
	}
	
	internal void RestartClicked ()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	internal void MainMenuButtonClicked ()
	{
		FaderScript.instance.transform.position=new Vector3(0,0, 5);
		FaderScript.instance.DismissForward();
		
		Invoke("MainMenuClicked", 0.5f);
	}
	
	void MainMenuClicked ()
	{
		Application.LoadLevel("Main Menu");
	}
	
	internal void StoreClicked ()
	{
		// The main menu scene reads this to open on the shop screen.
		UIController.mainMenuCameraPosition=UIController.CameraPosition.ShopScreen;
		MainMenuButtonClicked();
	}
	
	
}
