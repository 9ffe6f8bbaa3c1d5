/*
 * Moves the player between the two bar handles. SwitchBar picks the other bar from playerState,
 * sets the new state at once, plays the move clip, flips the sprite halfway through it and tweens
 * this object to the handle. Swipe input stays off until the 0.5 s grab callback turns it back on.
 * A landing on the right bar with 10 seconds or less left starts the dismount.
 */
using UnityEngine;

public class SwitchBars : MonoBehaviour 
{
	public static SwitchBars instance;
	
	internal Vector3 barHandleRightPos;
	
	internal Vector3 barHandleLeftPos;
	
	public Transform imageHolder;
	
	public GameObject bar;
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		// Found by name in Start, replacing any Inspector value; the scene objects "Bar", "Bar
		// Handle Right" and "Bar Handle Left" must exist.
		bar = GameObject.Find("Bar");
		imageHolder = transform.FindChild("Empty");

		barHandleRightPos = GameObject.Find("Bar Handle Right").transform.position ;
		barHandleLeftPos = GameObject.Find("Bar Handle Left").transform.position ;
	}
	
	internal void SwitchBar()
	{
		// Disabling the detector blocks a second switch until the grab callback enables it again.
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(false);
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.OnRightBar)
		{
			MoveToLeftBar () ;
		}
		else 
		{
			MoveToRightBar () ;
		}
		SoundFxManager.instance.barGrabSound.Play () ;
		iTween.PunchScale(bar,new Vector3(0.2f,0.2f,0.2f),1f);
	}
	
	private void MoveToLeftBar()
	{
		PlayerUnEvenBar.instance.playerState = PlayerUnEvenBar.PlayerState.OnLeftBar;
		SpinMeter.instance.PlayerMovedLeft();
		PlayerUnEvenBar.instance.playerImage.PlayAnim ("Move On Bar");
		// Flip runs at half the clip length, so the sprite turns around mid-move.
		Invoke ("Flip",PlayerUnEvenBar.instance.playerImage.GetCurAnim().GetLength() * 0.5f);

		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.MoveTo (gameObject,barHandleLeftPos,1f);
		Invoke ("OnLeftBarGrabbed",0.5f);
	}
	
	private void MoveToRightBar()
	{
		PlayerUnEvenBar.instance.playerState = PlayerUnEvenBar.PlayerState.OnRightBar;
		SpinMeter.instance.PlayerMovedRight();
		PlayerUnEvenBar.instance.playerImage.PlayAnim ("Move On Bar");
		Invoke ("Flip",PlayerUnEvenBar.instance.playerImage.GetCurAnim().GetLength() * 0.5f);
		
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.MoveTo (gameObject,barHandleRightPos,1f);
		Invoke ("OnRightBarGrabbed",0.5f);
	}
	
	/// <summary>
	/// Adds 180° about y and negates z, so two flips return the sprite to its starting pose with y
	/// advanced by 360°.
	/// </summary>
	internal void Flip()
	{
		imageHolder.localEulerAngles = new Vector3 (0f,imageHolder.localEulerAngles.y+180,-imageHolder.localEulerAngles.z);
	}
	
	private void OnRightBarGrabbed()
	{
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(true);
		// Checked on arrival so that time running low during the move is not missed.
		if(BarTimeManager.instance.timeLeft <= 10)
		{
			PlayerUnEvenBar.instance.OnLast10Second () ;
		}
	}
	
	private void OnLeftBarGrabbed()
	{
		SwipeDetectorUnEvenBar.instance.gameObject.SetActive(true);
	}
	
}
