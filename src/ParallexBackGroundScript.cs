/*
 * Moves the object horizontally between maxX and minX according to a scroll list's position.
 */
using UnityEngine;

public class ParallexBackGroundScript : MonoBehaviour {
	
	public UIScrollList scrollList;

	public float maxX = 0;
	public float minX = 0;
	

	private Transform myTransform;

	
	void Start () {
		myTransform = transform;	
	}
	

	void FixedUpdate () {
		if (scrollList == null) { return; }
		
		// The resulting x is maxX - (maxX-minX)*position, so a position of 0 gives maxX and a
		// position of 1 gives minX.
		float newX = (maxX-minX)*scrollList.ScrollPosition - maxX;
		myTransform.localPosition = new Vector3(-newX, myTransform.localPosition.y, myTransform.localPosition.z);
	}
}
