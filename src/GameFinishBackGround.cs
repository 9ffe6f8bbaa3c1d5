using UnityEngine;

/// <summary>
/// Empty behaviour with no logic of its own.
/// </summary>
public class GameFinishBackGround : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
}
