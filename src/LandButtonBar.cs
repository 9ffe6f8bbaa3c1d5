/*
 * Tracks in isPressed whether the land button is held; during the tutorial a press also resumes
 * time and tells the tutorial, and release is ignored, so isPressed stays true.
 */
using UnityEngine;

public class LandButtonBar : MonoBehaviour 
{
	public static LandButtonBar instance;
	
	internal bool isPressed;
	
	UIButton								myUIButton;
	
	void Awake()
	{
		instance = this;
	}
	
	
	void Start () 
	{
		myUIButton = GetComponent<UIButton>();
		
		
		// set timanation erver to loop
		myUIButton.animations[0].loopCycles = -1;
	}
	
	void OnMouseDown()
	{
		isPressed = true;
		
		if(TutorialUnEvenBar.instance)
		{
			Time.timeScale = 1;
			
			
			TutorialUnEvenBar.instance.LandButtonPressed();
		}
	}
	
	void OnMouseUp()
	{
		if(TutorialUnEvenBar.instance)
		{
			return;
		}
		
		isPressed = false;
	}
}
