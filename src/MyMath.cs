/*
 * Scrolls the material's texture vertically at a constant rate driven by elapsed time.
 */
using UnityEngine;

public class MyMath : MonoBehaviour {

	private Transform myTransform;
	private PackedSprite sp;

	
	public float scrollSpeed = 0.1f;
	
	void Start () {
		myTransform = transform;
	}
	
	void Update () {
		// Offset grows without bound: at scrollSpeed 0.1, ten seconds gives 1.0, one full texture
		// height.
		float offset = Time.time * scrollSpeed;
        renderer.material.mainTextureOffset = new Vector2(0.0F, offset);
	}
}
