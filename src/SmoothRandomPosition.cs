using UnityEngine;

public class SmoothRandomPosition : MonoBehaviour
{
	Vector3 position;
	public float speed = 1;
	public Vector3 range = new Vector3(0.2f, 0.5f, 0);
	Perlin noise = new Perlin();
	
	// Use this for initialization
	void Start() {
	    position = transform.position;
	}

	// Update is called once per frame
	void Update() {
	    // Offsets around the start position; range scales each axis, so a zero z keeps depth
	    // fixed.
	    transform.position = position + Vector3.Scale(SmoothRandom.GetVector3(speed), range);
	}

}
