/*
 * Treats a mouse press and release on this object's collider as a swipe when it covers at least
 * minDistanceToConsiderSwipe world units within maxTimeToConsiderSwipe seconds. Direction comes
 * from the drag's angle to the right: under 45 degrees is right, 45 to 135 is up or down by the
 * sign of the y change, beyond that left. A perfectly horizontal drag falls into no branch and
 * reports nothing. Swiped only prints the result.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {

	
	float touchStartingTime;
	float touchEndingTime;
	
	Vector2 touchStartingPos;
	Vector2 touchEndingPos;
	
	public float maxTimeToConsiderSwipe = 1;
	public float minDistanceToConsiderSwipe = 0.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown () {
		touchStartingTime = Time.time;
		// Converting to world points makes the distance threshold world units, not pixels.
		touchStartingPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
	}
	
	void OnMouseUp () {
		touchEndingPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		touchEndingTime = Time.time;
		
		float distance = Vector2.Distance (touchStartingPos, touchEndingPos);
		float time = touchEndingTime - touchStartingTime;
		Vector2 vector = touchEndingPos - touchStartingPos;
		// With the defaults, 0.3 units in 0.2 seconds is too short and 2 units over 1.5 seconds
		// too slow; both are ignored.
		if(distance < minDistanceToConsiderSwipe || time > maxTimeToConsiderSwipe)
		{
			return;
		}
		// The angle is measured from the right direction, 0 to 180 and unsigned, so the y
		// comparison is what separates up from down.
		float angle = Vector2.Angle (vector, Vector2.right);
		
		if(touchEndingPos.y > touchStartingPos.y)
		{
			if(angle > 0 && angle < 45)
			{
				Swiped(Direction.Right);
			}
			else if(angle >= 45 && angle < 135)
			{
				Swiped(Direction.Up);
			}
			else if(angle >= 135 && angle <= 180)
			{
				Swiped(Direction.Left);
			}
		}
		else
		{
			if(angle > 0 && angle < 45)
			{
				Swiped(Direction.Right);
			}
			else if(angle >= 45 && angle < 135)
			{
				Swiped(Direction.Down);
			}
			else if(angle >= 135 && angle < 180)
			{
				Swiped(Direction.Left);
			}
		}
		
		
		
	}
	
	void Swiped (Direction swipedDirection) { 
		
		if(swipedDirection == Direction.Left)
		{
			print (" I am left ");
		}
		else if(swipedDirection == Direction.Up)
		{
			print ("I am up");
		}
		else if(swipedDirection == Direction.Down)
		{
		}
		else if(swipedDirection == Direction.Right)
		{
			print ("I am right");
		}
		print (swipedDirection);
	}
}
