/*
 * Removes its own GameObject as soon as it loads, before any Start runs.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour {
	
	void Awake () {
		Destroy(gameObject);
	}
}
