/*
 * Turns a quick press and release on this object's collider into a swipe and maps it to a stunt.
 * The press stores the start point, the time and the camera position. The release measures the
 * dominant axis, checks it against the time and distance limits, and hands the direction to
 * GetSwipeDirection, which applies the tutorial and game-type rules before calling
 * AnimationCommander.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	public static SwipeDetector instance;
	
	float startTime;
	Vector2 startPos;
	
	Vector3 cameraMouseDownPos;
	public float minSwipeDist = 14.0f;
	public float maxSwipeTime =  0.5f;
	
	/// <summary>
	/// The mouse handler sets this to false, and nothing here sets it back to true.
	/// </summary>
	bool isTouched = true;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () {
	}
	
	void OnMouseDown()
	{
		isTouched = false;
		// The empty Touch is never read, because isTouched is now false and the position comes
		// from Input.mousePosition.
		OnMouseDown(new Touch());
	}
	
	internal void OnMouseDown(Touch touch)
	{
		if(isTouched)
		{
			startPos = new Vector2(Camera.main.ScreenToWorldPoint(touch.position).x,Camera.main.ScreenToWorldPoint(touch.position).y);
		}
		else
		{
			startPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
		}
		
		// The camera may move during the swipe, so its position is kept to take that motion out of
		// the end point.
		cameraMouseDownPos = Camera.main.transform.position;
		
		startTime = Time.time;
	}
	
	void OnMouseUp()
	{
		OnMouseUp(new Touch());
	}
	
	internal void OnMouseUp(Touch touch)
	{
		Vector3 endPos = new Vector3();
		
		Vector3 cameraTranslationValue = Camera.main.transform.position - cameraMouseDownPos;
		if(isTouched)
		{
			endPos = Camera.main.ScreenToWorldPoint(touch.position);
		}
		else
		{
			endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		// If the camera moved 2 units right during the swipe and the release lands at world x 10,
		// the swipe ends at x 8.
		endPos = endPos - cameraTranslationValue;
		
		float swipeTime = Time.time - startTime;
		
		float swipeDistHorizontal = (new Vector3(endPos.x, 0f, 0f) - new Vector3(startPos.x, 0f, 0f)).magnitude;
        float swipeDistVertical = (new Vector3(0, endPos.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

		float finalDis = 0.0f;
		bool isHorizontal = false;
		float swipeValue = 0.0f;
		
		// A tie goes to horizontal. Sign gives +1 or -1, and Mathf.Sign(0) returns 1.
		if(swipeDistHorizontal >= swipeDistVertical)
		{
			finalDis = swipeDistHorizontal;
			swipeValue = Mathf.Sign(endPos.x - startPos.x);
			isHorizontal = true;
		}
		else
		{
			finalDis = swipeDistVertical;
			swipeValue = Mathf.Sign(endPos.y - startPos.y);
		}
		
		// Distances are in world units. A 20-unit swipe in 0.3 s passes against the defaults of 14
		// and 0.5; the same swipe taking 0.6 s is ignored.
		if((swipeTime < maxSwipeTime) && finalDis > minSwipeDist)
			GetSwipeDirection(swipeValue,isHorizontal);
		
	}
	
	void GetSwipeDirection(float swipeValue,bool isHorizontal)
	{
		// In a tutorial outside BeamBalance, swipes only count while time is paused, which is how
		// ActivateSwipeUpIcon waits for one.
		if((Game.isTutorialOn == 1) && (Game.gameType != Game.GameType.BeamBalance) && Time.timeScale!=0)
			return;
		// Stunts are also ignored while the landing hint is shown.
		if(TutorialScript.instance && TutorialScript.instance.landHand.activeSelf)										// Tutorial Condition
			return;
		if(isHorizontal)
		{
			// A positive x (a rightward swipe) does a tuck and a negative x does a stretch,
			// whatever the printed labels say.
			if(swipeValue > 0.0f)
			{
				AnimationCommander.instance.PerformTuckStunt();
				if(TutorialScript.instance) TutorialScript.instance.HasSwipedOnScreen();
				print("Left Swiped");
			}
			else if(swipeValue < 0.0f)
			{
				AnimationCommander.instance.PerformStretchStunt();
				if(TutorialScript.instance) TutorialScript.instance.HasSwipedOnScreen();
				print("Right Swiped");
			}
		}
		else
		{
			if(swipeValue > 0.0f)
			{
				// In BeamBalance, an upward swipe is a jump until canDoTricks is set.
				if(Game.gameType==Game.GameType.BeamBalance && !BeamBalanceGameController.canDoTricks)
				{
					BeamBalanceGUI.instance.SwipedUPForJump();
					return;
				}

				// With advanced tricks, up and down give twist and wide-leg. Without them they
				// fall back to tuck and stretch, which BeamBalance allows only after the player
				// has left the saddle.
				if(StuntButtonsPanelScript.isAdvanceTricksAvailable)
				{
					AnimationCommander.instance.PerformTwistStunt();
					if(TutorialScript.instance) TutorialScript.instance.HasSwipedOnScreen();
					print("Up Swiped");
				}
				else
				{
					if((Game.gameType!=Game.GameType.BeamBalance) || PlayerScript.instance.playerState==PlayerScript.PlayerState.HasJumpedFromSaddle)
					{
						AnimationCommander.instance.PerformTuckStunt();
						if(TutorialScript.instance) TutorialScript.instance.HasSwipedOnScreen();
					}
				}
			}
			else if(swipeValue < 0.0f)
			{
				if(StuntButtonsPanelScript.isAdvanceTricksAvailable)
				{
					AnimationCommander.instance.PerformWideLegStunt();
					if(TutorialScript.instance) TutorialScript.instance.HasSwipedOnScreen();
					print("Down Swiped");
				}
				else
				{
					if((Game.gameType!=Game.GameType.BeamBalance) || PlayerScript.instance.playerState==PlayerScript.PlayerState.HasJumpedFromSaddle)
					{
						AnimationCommander.instance.PerformStretchStunt();
						if(TutorialScript.instance) TutorialScript.instance.HasSwipedOnScreen();
					}
				}
			}
		}
	}
}
