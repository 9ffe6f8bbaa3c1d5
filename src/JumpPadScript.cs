/*
 * Plays the pad's press animation while an object named exactly Player is inside its trigger and
 * stops it when that object leaves. A once-per-second CheckPlayerState call runs from entry until
 * exit.
 */
using UnityEngine;

public class JumpPadScript : MonoBehaviour {

	PackedSprite mySprite;
	
	
	// Use this for initialization
	void Start () {
		mySprite = GetComponent<PackedSprite>();
	}
	
	//-------------- Reset ---------------
	void ResetJumpPad () {
		mySprite.StopAnim();
	}
	


    void OnTriggerEnter(Collider other)
    {
       
            if (other.gameObject.name == "Player")
            {
                mySprite.PlayAnim("PressEffect");
                InvokeRepeating("CheckPlayerState", 0, 1);
               
            }
        
        
    }
	
	void CheckPlayerState(){
	}
	
	void OnTriggerExit (Collider other) {
        
            if (other.gameObject.name == "Player")
            {
                ResetJumpPad();
                CancelInvoke("CheckPlayerState");
            }
        
        
        
		
	}
}
