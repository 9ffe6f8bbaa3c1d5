/*
 * Spins the object about its Z axis while rotate is true.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour {
	
	public bool rotate = false;
	
	public float speed = 1;
	
	private Transform myTransform;
	
	void Start () {
		myTransform = transform;
	}
	
	void FixedUpdate () {
		if (!rotate) { return; }
		
		// Adds speed degrees each physics step, so the rate follows the fixed timestep.
		myTransform.Rotate( new Vector3(0, 0, speed) );
	}
}
