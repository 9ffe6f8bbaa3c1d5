/*
 * Marks the trampoline's jump window while an object tagged Player is inside this trigger:
 * entering sets TrampolineGameController.isPlayerInJumpingRegion and shows the green jump marker,
 * and leaving clears both.
 */
using UnityEngine;

public class JumpHeightCollider : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			TrampolineGameController.instance.isPlayerInJumpingRegion=true;
			TrampolineGameController.instance.jumpGreenObject.SetActive(true);
		}
	}

	void OnTriggerExit(Collider other){
		if(other.tag=="Player"){
			TrampolineGameController.instance.isPlayerInJumpingRegion=false;
			TrampolineGameController.instance.jumpGreenObject.SetActive(false);
		}
	}
}
