/*
 * Publishes itself as the static instance and copies the world positions of the four corner
 * transforms into 2D fields once in Awake, so readers see fixed corners even if those transforms
 * move later.
 */
using UnityEngine;

public class FloorArea : MonoBehaviour 
{
	public static FloorArea instance;
	
	public Transform leftTopCorner;
	public Transform rightTopCorner;
	public Transform leftBottomCorner;
	public Transform rightBottomCorner;
	
	internal Vector2 leftTopCornerPos;
	internal Vector2 rightBottomCornerPos;
	internal Vector2 leftBottomCornerPos;
	internal Vector2 rightTopCornerPos;
	
	void Awake ()
	{
		instance = this;
		
		leftTopCornerPos = leftTopCorner.position;
		rightTopCornerPos = rightTopCorner.position;
		leftBottomCornerPos = leftBottomCorner.position;
		rightBottomCornerPos = rightBottomCorner.position;
	}
}
