/*
 * Sends the camera back to the main screen when back is clicked.
 */
using UnityEngine;

public class InAppScreenScript : MonoBehaviour {
	
	void BackButtonClicked(){
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen");
	}

}
