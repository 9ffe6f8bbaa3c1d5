/*
 * Drives a full-screen UIPanel that fades the scene in and out, and publishes its instance through
 * the static instance field. Awake loads the saved settings. Start sets the camera aspects,
 * unblocks input, and 0.1 s later sends the fader back to reveal the scene. Other scripts then
 * call the transition methods.
 */
using UnityEngine;

public class FaderScript : MonoBehaviour
{
	public static FaderScript instance;
	
	UIPanel faderPanel;
	public float fadeOutTime=0.5f;
	
	void Awake()
	{
		instance=this;
		faderPanel=GetComponent<UIPanel>();
		// Runs in Awake so the saved settings are loaded before any Start method in the scene
		// reads them.
		Game.LoadGameSettings();
	}
	void Start ()
	{
		Camera.main.aspect=1.5f;
		GameObject.Find("GUI Camera").camera.aspect=1.5f;
		
		UIManager.instance.blockInput=false;
		
		
		EtceteraBinding.hideActivityView();
		
		faderPanel.transitions.list[1].animParams[0].duration=fadeOutTime;
		faderPanel.renderer.enabled=true;
		// The 0.1 s delay leaves the fader visible first; SendFaderBack then plays BringInBack.
		Invoke("SendFaderBack", 0.1f);
	}
	
	void SendFaderBack()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
	}
	
	internal void DismissForward()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
	}
	
	internal void FadeInFader()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
	}
	
	internal void FadeOutFader()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
	}
	
}
