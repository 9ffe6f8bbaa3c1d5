/*
 * Moves the object tagged Player sideways from device tilt on each physics step while
 * TrampolineGameController.canDoTricks is set. The target is looked up 0.1 seconds after Start,
 * and FixedUpdate does nothing until then.
 */
using UnityEngine;

public class TiltObject : MonoBehaviour {
	
	public Transform targetTransform;
	private Rigidbody targetRigidBody;
	
	internal float minimumAngle;
	float maximumAngle=90;
	
	float currentAngle;
	public float speed=2;
	
	float tiltValue;
	float targetAngle;

	void Start () {
		// The delay gives the Player object time to exist before the tag lookup.
		Invoke("Start1", 0.1f);
	}

	void Start1(){
		targetTransform=GameObject.FindGameObjectWithTag("Player").transform;
		targetRigidBody=targetTransform.rigidbody;
	}
	
	void FixedUpdate () {
		
		if (! TrampolineGameController.canDoTricks){return;}

		if(targetTransform==null){return;}

		// Tilt is subtracted, so positive x tilt moves left. At speed 2, a tilt of 0.5 and a 0.02
		// s step, that moves 0.02 units.
		tiltValue=Input.acceleration.x;

		if(Game.isTutorialOn==1){
			targetTransform.position-=new Vector3(tiltValue*speed*Time.deltaTime,0,0);
			// In the tutorial the player is kept within x of -1.6 to 1.6.
			targetTransform.position= new Vector3(Mathf.Clamp(targetTransform.position.x,-1.6f,1.6f), targetTransform.position.y,targetTransform.position.z);
		}
		else if(GameTrampolineStats.autoCenter==1){
			// With auto-centre, tilt is ignored while falling. Each step then covers 2×deltaTime
			// of the remaining gap to x = 0, which is 4% at a 0.02 s step.
			if(targetRigidBody.velocity.y<0){
				targetTransform.position= new Vector3(Mathf.Lerp(targetTransform.position.x,0,2*Time.deltaTime), targetTransform.position.y,targetTransform.position.z);
			}
			else {
				targetTransform.position-=new Vector3(tiltValue*speed*Time.deltaTime,0,0);
			}
		}
		else{
			targetTransform.position-=new Vector3(tiltValue*speed*Time.deltaTime,0,0);
		}
	}
	
}
