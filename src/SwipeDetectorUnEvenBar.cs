/*
 * Turns a mouse press and release on this object's collider into swipes for the game controller.
 * The press records the start point, camera position and time. The release measures the larger of
 * the horizontal and vertical moves and dispatches it if it was fast and long enough. The Touch
 * overloads are internal so other input code can feed touches; the mouse callbacks pass an empty
 * Touch and clear isTouched so the mouse position is read instead.
 */
using UnityEngine;

public class SwipeDetectorUnEvenBar : MonoBehaviour 
{
	#region Static Property
	
	public static SwipeDetectorUnEvenBar instance;
	
	#endregion
	
	#region Private Variables
	
	private float startTime;
	
	private Vector2 startPos;
	
	/// <summary>
	/// Chooses the position source: true reads the Touch argument and false reads
	/// Input.mousePosition.
	/// </summary>
	private bool isTouched = true;
	
	private Vector3 cameraMouseDownPos ;
	
	/// <summary>
	/// The tutorial turns this off while it teaches grabbing, spinning and stunts; vertical swipes
	/// still pass.
	/// </summary>
	internal bool canSwipeLeftRight = true;
	
	#endregion
	#region Public Variables
	public float minSwipeDist = 14.0f ;
	
	public float maxSwipeTime = 0.5f;
	
	#endregion
	
	
	#region Initialization 
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
	}
	
	#endregion
	
	#region Detecting Incoming Inputs
	
	private void OnMouseDown()
	{
		isTouched = false;
		OnMouseDown(new Touch());  
	} 
	
	internal void OnMouseDown(Touch touch)
	{
		if(isTouched == true)
		{
			startPos = Camera.main.ScreenToWorldPoint(touch.position);
		}
		else 
		{
			startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		cameraMouseDownPos = Camera.main.transform.position ;
		startTime = Time.time;
	}
	
	private void OnMouseUp()
	{
		OnMouseUp(new Touch());
	}
	
	internal void OnMouseUp(Touch touch)
	{
		Vector3 endPos  = Vector3.zero;
		// Camera movement between press and release is removed from the end point, so a moving
		// camera does not count as a swipe.
		Vector3 cameraDeltaPos = Camera.main.transform.position - cameraMouseDownPos ;
		if(isTouched)
		{
			endPos = Camera.main.ScreenToWorldPoint(touch.position);
		}
		else
		{
			endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		endPos -= cameraDeltaPos;
		float swipeTime = Time.time - startTime;
		
		float distanceX = (new Vector3(endPos.x,0,0) - new Vector3(startPos.x,0,0)).magnitude ;
		
		float distanceY = (new Vector3(0,endPos.y,0) - new Vector3(0,startPos.y,0)).magnitude ;
		
		
		float swipeDist = 0;
		bool isHorizontal = false;
		float swipeValue = 0;
		
		// Ties go to horizontal. Example: a start of (0,0) and an end of (20,5) is horizontal,
		// with distance 20 and sign +1.
		if(distanceX >= distanceY)
		{
			swipeDist = distanceX;
			swipeValue = Mathf.Sign(endPos.x - startPos.x);
			isHorizontal = true;
		}
		else 
		{
			swipeDist = distanceY;
			swipeValue = Mathf.Sign(endPos.y - startPos.y);
		}
		
		// Both limits are strict and measured in world units and seconds: the example above passes
		// if swiped in 0.3 s and is dropped at 0.5 s.
		if (swipeTime < maxSwipeTime && swipeDist > minSwipeDist) 
		{
			GetSwipeDirection (swipeValue, isHorizontal) ;
		}
	}
	
	private void GetSwipeDirection(float swipeValue,bool isHorizontal)
	{
		if(isHorizontal == true)
		{
			if(canSwipeLeftRight == true)
			{
				// A positive x move calls LeftSwiped and a negative one calls RightSwiped; the
				// printed labels follow the method names.
				if(swipeValue > 0)
				{
					UnEvenBarGameController.instance.LeftSwiped () ;
					print ("Left Swiped") ;
				}
				else if(swipeValue < 0)
				{
					UnEvenBarGameController.instance.RightSwiped () ;
					print ("Right Swiped") ;
				}
			}
		}
		else 
		{
			// Up and down both call UpSwiped, so any vertical swipe grabs the bar or performs a
			// stunt.
			if(swipeValue > 0)
			{
				UnEvenBarGameController.instance.UpSwiped () ;
				print ("Up Swiped") ;
			}
			else if(swipeValue < 0)
			{
				UnEvenBarGameController.instance.UpSwiped () ;
				print ("Down Swiped") ;
			}
		}
	}
	
	#endregion
}
