/*
 * Handles presses on the landing button, whether they come from mouse messages or from touches
 * passed on by GUICameraScript. A press records the player's height above the floor and tells
 * PlayerScript to land; a release notifies TutorialScript.
 */
using UnityEngine;

public class LandButtonScript : MonoBehaviour
{
	public static LandButtonScript instance;
	bool isTouched;
	
	UIButton myUIButton;
	
	internal float landPressedHeight;
	
	
	void Awake ()
	{
		instance=this;
	}
	

	void Start () 
	{
		myUIButton=GetComponent<UIButton>();
		
		// loopCycles is set to -1 in every mode except endless Trampoline.
		if(Game.gameType==Game.GameType.Trampoline)
		{
			if(!Game.isEndlessModeOn)
			{
				myUIButton.animations[0].loopCycles=-1;
			}
		}
		else
		{
			myUIButton.animations[0].loopCycles=-1;
		}
		
		
	}
	
	void OnMouseDown ()
	{
		isTouched=false;
		OnMouseDown(new Touch());
	}
	
	internal void OnMouseDown(Touch touch)
	{
		// In the tutorial, a press restores normal time and hides the hint hand.
		if(Game.isTutorialOn==1)
		{
			Time.timeScale=1;
			TutorialScript.instance.landHand.SetActive(false);
		}

		// Height is measured from the object named Floor: a player at y 3.2 above a floor at y 0.5
		// gives 2.7.
		landPressedHeight=PlayerScript.instance.transform.position.y- GameObject.Find("Floor").transform.position.y;
		
		PlayerScript.instance.LandButtonPressed();
	}
	
	void OnMouseUp ()
	{
		OnMouseUp(new Touch());
		
		print ("Revert To Static");
		
		// Only this mouse path resets loopCycles; the Touch overload does not.
		myUIButton.animations[0].loopCycles=0;
		
	}
	
	internal void OnMouseUp(Touch touch)
	{
		TutorialScript.instance.LandButtonMouseUp();
	}
}
