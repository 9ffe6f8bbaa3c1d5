/*
 * Turns clicks and touches on this collider into player moves. The first tap while the game is in
 * its Start state begins play, starts the timer and tells the tutorial. Every tap is converted to
 * a world point and passed to PlayerMovementRhythmic.OnScreenClick.
 */
using UnityEngine;

public class TouchScriptRhythmic : MonoBehaviour 
{
	public static TouchScriptRhythmic instance;

    private Vector2 startPos;
    private Vector3 cameraMouseDownPos;

    /// <summary>
    /// Selects the source of the screen position: the Touch argument while true, the mouse position
    /// once a mouse click has cleared it; nothing here sets it back to true.
    /// </summary>
    private bool isTouched = true;

	void Awake()
	{
		instance = this;
	}
	void Start () 
	{
	}

    void OnMouseDown()
    {
		isTouched = false;
        // The empty Touch is only a placeholder, since isTouched is now false and the mouse
        // position is read instead.
        OnMouseDown(new Touch());
    }
	
    internal void OnMouseDown(Touch touch)
    {
        if (Game.gameState == Game.GameState.Start)
        {
            RhythmicGameController.instance.StartGame();
			RhythmicTimeManager.instance.StartUpdatingTime();
			if(TutorialRhythmic.instance)
			{
				TutorialRhythmic.instance.ScreenTapped();
			}
        }
		
		if(isTouched)
		{
			// The Vector3 world point is narrowed to Vector2, dropping z for the 2D move target.
			startPos = Camera.main.ScreenToWorldPoint(touch.position);
		}
		else
		{
        	startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
        cameraMouseDownPos = Camera.main.transform.position;

        PlayerMovementRhythmic.instance.OnScreenClick(startPos);
    }
}
