/*
 * Detaches the object to the scene root when it starts, keeping its world position.
 */
using UnityEngine;

public class UnParentScript : MonoBehaviour {
	
	
	void Start () {
		gameObject.transform.parent = null;
	}
}
