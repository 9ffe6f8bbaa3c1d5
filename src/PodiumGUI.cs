/*
 * Runs the podium screen shown after a game and routes its two buttons. Start puts the object at
 * (-50, 50) and 0.5 s later fades and moves the GUI camera there. After another second it parks
 * the fader far off-screen. The buttons go straight to the main menu or a restart only when
 * advanced tricks are owned and every player is unlocked. Otherwise they record which button was
 * pressed, then show the purchase screen and remove this GUI.
 */
using UnityEngine;

public class PodiumGUI : MonoBehaviour 
{
	public GameObject purchaseScreenPrefab;
	
	// Use this for initialization
	void Start () 
	{
		transform.position = new Vector3(-50, 50, 0);
        Invoke("MoveCameraToPodium", 0.5f);
	}

    internal void MoveCameraToPodium()
    {
        FaderScript.instance.FadeOutFader();
        // The lookup needs an object named "GUI Camera Object" in the scene, or the next line
        // throws.
        GameObject guiCameraObj = GameObject.Find("GUI Camera Object").gameObject;
        guiCameraObj.transform.position = new Vector3(-50, 50, 0);

        Invoke("RemoveFader", 1.0f);
    }

    void RemoveFader()
    {
        FaderScript.instance.transform.position = new Vector3(1000, 1000, 1000);
    }


	void MainMenuButtonClicked()
	{
		if(GameStatsManager.isAdvancedTricksAvailable && Game.IsAllPlayerUnlocked())
		{
			UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
			GameUIController.instance.MainMenuButtonClicked();
		}
		else
		{
			AskForPurchaseScreen.buttonClickType = "MainMenu";
			// The short delay lets the press finish before this object is destroyed in
			// ShowPurchaseScreen.
			Invoke("ShowPurchaseScreen",0.2f);
		}
	}
	
	void RestartButtonClicked()
	{
		if(GameStatsManager.isAdvancedTricksAvailable && Game.IsAllPlayerUnlocked())
		{
			GameUIController.instance.RestartButtonClicked();
		}
		else
		{
			AskForPurchaseScreen.buttonClickType = "Restart";
			Invoke("ShowPurchaseScreen",0.2f);
		}
	}
	
	void ShowPurchaseScreen()
	{
		Instantiate (purchaseScreenPrefab, Vector3.zero, Quaternion.identity);
		Destroy(gameObject);
	}
}
