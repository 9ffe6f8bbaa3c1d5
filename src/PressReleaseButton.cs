/*
 * Forwards a press on this collider to whichever stunt panel exists, floor first, passing the
 * object's own name as the stunt name. The static isTouched flag makes a release count only after
 * a press.
 */
using UnityEngine;

public class PressReleaseButton : MonoBehaviour 
{
	public static bool isTouched = false;
	
	void Start () 
	{
	}
	
	void OnMouseDown ()
	{
		isTouched = true;
		OnMouseDown(new Touch());
	}
	
	internal void OnMouseDown (Touch touch)
	{
		if (FloorStuntButtons.instance)
		{
			FloorStuntButtons.instance.StuntButtonPressed(name);
		}
		else if (RhythmicStuntButtons.instance)
		{
			RhythmicStuntButtons.instance.StuntButtonPressed(name);
		}
		
	}
	
	void OnMouseUp ()
	{
		if (!isTouched) return;
		isTouched = false;
		OnMouseUp(new Touch());
	}
	
	internal void OnMouseUp (Touch touch)
	{
	}
}
