/*
 * Sends the player back to the main menu with its camera on the main screen when Escape (Android
 * back) is pressed, but only while a player singleton exists.
 */
using UnityEngine;

public class AndroidEscapeButton : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
	        if (PlayerScript.instance || PlayerFloor.instance || PlayerUnEvenBar.instance || PlayerRhythmic.instance)
	        {
                Debug.Log("Going to the main menu.");
	            UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;

                Application.LoadLevel("Main Menu");
            }
	    }
	}
}
