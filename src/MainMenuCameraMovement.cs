/*
 * Moves the menu's GUI camera between screens by jumping it onto a named screen object, covered by
 * a fader panel. A move blocks input, fades the panel in, jumps the camera at fadeInTime and hides
 * the panel again, which unblocks input. The last position is kept, so GoToPreviousScreen can swap
 * back to it.
 */
using UnityEngine;

public class MainMenuCameraMovement : MonoBehaviour 
{
	internal static MainMenuCameraMovement instance;
	/// <summary>
	/// With 0.2 s here, the jump happens at 0.2 s and the fader starts hiding at 0.3 s, so the jump
	/// lands while the panel covers the screen.
	/// </summary>
	internal static float fadeInTime = 0.2f;
	public UIPanel faderPanel;
	
	private Vector3 previousCameraPos;
	private Vector3 currentCameraPos;
	
	private Vector3 targetObjectPos;
	
	internal static Transform GUICameraTransform;
	
	void Awake()
	{
		instance = this;
		GUICameraTransform = GameObject.Find("GUI Camera").transform;
	}
	
	void Start () 
	{
		// The fader starts shown and hides once fadeInTime has passed after the scene opens.
		faderPanel.renderer.enabled = true;
		
		Invoke("FadeOutFader",fadeInTime);
	}
	
	internal void SemiFadeInFader()
	{
		UIManager.instance.blockInput = true;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.SEMI_SHOW);
	}
	
	internal void FadeInFader()
	{
		UIManager.instance.blockInput = true;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.SHOW);
	}
	
	internal void FadeInOutFader()
	{
		UIManager.instance.blockInput = true;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.SHOW);
		
		Invoke("FadeOutFader",fadeInTime + 0.1f);
	}
	
	internal void FadeOutFader()
	{
		UIManager.instance.blockInput = false;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
	}
	
	internal void FadeOutFader(float delay)
	{
		Invoke("FadeOutFader",delay);
	}
	
	/// <summary>
	/// Jumps at once with no fade; the bool is not read.
	/// </summary>
	internal void MoveCameraTo(string _objectName , bool dontFade)
	{
		UIManager.instance.blockInput = true;
		targetObjectPos = GameObject.Find(_objectName).transform.position;
		targetObjectPos = new Vector3(targetObjectPos.x , targetObjectPos.y , GUICameraTransform.position.z);
		
		_MoveCameraTo();
	}
	
	internal void MoveCameraTo(string _objectName)
	{
		// The store, settings and player select screens hide the button from SelterexButtonCamera;
		// every other screen shows it.
		switch(_objectName)
		{
			case "Store Screen":
			case "Settings Screen":
			case "Player Select Screen":
				SelterexButtonCamera.instance.HideButton();
				break;
			
			default :
				SelterexButtonCamera.instance.ShowButton();
				break;
		}
		
		UIManager.instance.blockInput = true;
		targetObjectPos = GameObject.Find(_objectName).transform.position;
		// Only x and y come from the target; the camera keeps its own z, so its depth never
		// changes.
		targetObjectPos = new Vector3(targetObjectPos.x , targetObjectPos.y , GUICameraTransform.position.z);
		FadeInOutFader();
		Invoke("_MoveCameraTo" , fadeInTime);
	}
	
	internal void MoveCameraTo(string _objectName , float delay)
	{
		UIManager.instance.blockInput = true;
		targetObjectPos = GameObject.Find(_objectName).transform.position;
		targetObjectPos = new Vector3(targetObjectPos.x , targetObjectPos.y , GUICameraTransform.position.z);
		
		// With a delay of 1 s, the fade starts at 1 s and the jump at 1.2 s.
		Invoke("FadeInOutFader" , delay);
		Invoke("_MoveCameraTo" , fadeInTime+delay);
	}
	
	private void _MoveCameraTo()
	{
		UIManager.instance.blockInput = false;
		
		// The recorded positions come from this object's transform, while the move is applied to
		// GUICameraTransform.
		previousCameraPos = transform.position;
		GUICameraTransform.position = targetObjectPos;
		currentCameraPos = transform.position;
	}
	
	internal void GoToPreviousScreen ()
	{
		FadeInOutFader();
		Invoke("_GoToPreviousScreen",fadeInTime);
	}
	
	private void _GoToPreviousScreen ()
	{
		// Swapping the previous position with the current one means that two calls in a row toggle
		// between the same two screens.
		Vector3 tempPreviousCameraPos = new Vector3(previousCameraPos.x , previousCameraPos.y , GUICameraTransform.position.z);
		
		previousCameraPos = transform.position;
		GUICameraTransform.position = tempPreviousCameraPos;
		currentCameraPos = transform.position;
	}
}
