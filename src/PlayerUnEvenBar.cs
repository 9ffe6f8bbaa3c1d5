/*
 * Drives the gymnast through the uneven-bar routine as a singleton that the controller, bar
 * switcher and GUI call into. GrabTheBar tweens the player from the start to the right handle,
 * PlayAnimation plays scored stunts, OnLast10Second pushes toward the dismount, and JumpOffTheBar
 * hands the body to physics until OnCollisionEnter with the floor decides the landing. The
 * isDoingStunt flag is shared state that blocks new stunts while the jump or a stunt animation
 * runs, and each timed step clears it again through Invoke. playerState is the state machine the
 * other scripts branch on.
 */
using UnityEngine;

public class PlayerUnEvenBar  : MonoBehaviour
{
	
	#region Static Property
	
	/// <summary>
	/// Set in Awake; other scripts reach the player only through this, so the scene holds one
	/// player.
	/// </summary>
	internal static PlayerUnEvenBar instance;
	
	#endregion
	
	#region Enumerations

	public enum PlayerState
	{
		Starting,	
		OnRightBar,
		OnLeftBar,
		Dismounting,
		Dismounted,
	}
	
	#endregion
	
	#region Public Variable
	
	/// <summary>
	/// Read and written by SwitchBars and the game controller as well as here; it stays Starting
	/// until the grab callback runs.
	/// </summary>
	public PlayerUnEvenBar.PlayerState playerState;
	
	#endregion
	
	#region Internal variables
	
	internal PackedSprite playerImage;
	
	internal bool isCrashed;
	
	/// <summary>
	/// True from a stunt or the jump start until the matching Invoke callback clears it; while it
	/// is true, PlayAnimation returns at once.
	/// </summary>
	internal bool isDoingStunt;
	
	internal Vector3 barHandleRightPos;
	
	
	#endregion
	
	#region Private Variable
	
	private Vector3 initialPos;
	
	#endregion
	
	#region Player Component
	
	internal PlayerSpin spinScript;
	
	#endregion
	
	#region Initialization
	
	private void Awake() 
	{
		instance = this;
		// Animations live on the PackedSprite under the "Image" child of the "Empty" child; both
		// names must exist or Awake throws.
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
	}
	
	private void Start() 
	{
		barHandleRightPos = GameObject.Find("Bar Handle Right").transform.position ;
		initialPos = transform.position;
		spinScript = transform.FindChild("Empty").GetComponent<PlayerSpin>();
	}
	
	
	#endregion
	
	#region Update Methods
	
	/// <summary>
	/// Scales the clip's frame rate at three frames per unit of spin speed, capped at 10: speed 2
	/// gives 6 fps, and speed 5 gives 15, which is cut to 10.
	/// </summary>
	private void UpdateAnimationFrameRate(string name)
	{
		float curSpeed = PlayerSpin.instance.speed ;
		float frameRate = curSpeed * 3f;
		frameRate = Mathf.Min (10f,frameRate);
		playerImage.GetAnim(name).framerate = frameRate;
	}
	
	#endregion
	
	#region Custom Methods

	/// <summary>
	/// name must be a word, a space and an integer, as in "Stunt 2": the part after the first space
	/// is parsed as the trick number sent to the score manager, so "Stunt 2" scores trick 2.
	/// </summary>
	internal void PlayAnimation(string name)
	{
		if(isDoingStunt == true)
			return;
		
		UpdateAnimationFrameRate (name);
		UnEvenBarScoreManager.instance.OnTrickPerfromed((int.Parse (name.Split(' ')[1])));
		isDoingStunt = true;
		playerImage.PlayAnim(name);
		// The flag is cleared only after the full clip length, so a swipe during a stunt is
		// ignored, not queued.
		Invoke ("OnStuntComplete",playerImage.GetAnim(name).GetLength());
		Instantiate(GamePrefabs.instance.oneShotSparkParticle,playerImage.transform.position,Quaternion.identity);
		SoundFxManager.instance.starSound.Play();
		
		
	}
	
	internal void OnStuntComplete()
	{
		isDoingStunt = false ;
	}
	
	/// <summary>
	/// Called from the Starting state. The 1 s tween and the 0.5 s callback overlap, so the player
	/// counts as on the right bar and starts spinning before the tween ends.
	/// </summary>
	internal void GrabTheBar()
	{
		Game.gameState = Game.GameState.Playing;
		BarTimeManager.instance.StartUpdatingTime () ;
		playerImage.PlayAnim ("Jump");
		isDoingStunt = true;

		// iTween defaults are global, so this ease also applies to later tweens that don't set
		// their own.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.MoveTo (gameObject,barHandleRightPos,1f);
		Invoke ("OnBarGrabbed",0.5f);
		
		UnEvenBarGUI.instance.swipeUpStartArrow.SetActive(false);
		if(TutorialUnEvenBar.instance != null)
		{
			TutorialUnEvenBar.instance.OnBarGrabbed () ;
		}
	}
	
	private void OnBarGrabbed()
	{
		iTween.PunchScale(GameObject.Find("Bar") ,new Vector3(0.1f,0.1f,0.1f),1f) ;
		SoundFxManager.instance.barGrabSound.Play() ;
		playerState = PlayerUnEvenBar.PlayerState.OnRightBar;
		isDoingStunt = false;
		spinScript.rotate = true; 
	}
	
	/// <summary>
	/// Turns the body over to physics. The impulse grows by a tenth per unit of spin speed over 4:
	/// speed 4 gives (-1.4, 2, 0), and speed 8 scales it by 1.4 to (-1.96, 2.8, 0).
	/// </summary>
	internal void JumpOffTheBar()
	{
		SoundFxManager.instance.barGrabSound.Play ();
		PlayerSpin.instance.Invoke ("OnDismounted",1f);
		rigidbody.isKinematic = false;
		Vector3 force = new Vector3(-1.4f,2f,0f) * (1+(PlayerSpin.instance.speed - 4f) * 0.1f);
		rigidbody.AddForce(force,ForceMode.Impulse);
		
		if(TutorialUnEvenBar.instance != null)
		{
			TutorialUnEvenBar.instance.Invoke ("OnJumpedOffBar",1.5f);
		}
	}
	
	/// <summary>
	/// Called when time runs low or from the endless-mode dismount button. On the left bar it only
	/// points right; on the right bar it turns the player and the spin meter around and enters
	/// Dismounting, so the next right swipe starts the jump.
	/// </summary>
	internal void OnLast10Second()
	{
		if(playerState == PlayerUnEvenBar.PlayerState.OnLeftBar)
		{
			UnEvenBarGUI.instance.ShowRightArrow();
			if(TutorialUnEvenBar.instance != null)
			{
				TutorialUnEvenBar.instance.OnLast10SecondLeftBar () ;
			}
		}
		else if(playerState == PlayerUnEvenBar.PlayerState.OnRightBar)
		{
			UnEvenBarGUI.instance.ShowDismountArrow();
			SwitchBars.instance.Flip () ;
			SpinMeter.instance.PlayerMovedLeft();
			playerState = PlayerUnEvenBar.PlayerState.Dismounting;
			
			if(TutorialUnEvenBar.instance != null)
			{
				TutorialUnEvenBar.instance.OnLast10SecondRightBar () ;
			}
		}
	}
	
	
	#endregion
	
	#region Collision Detection
	
	/// <summary>
	/// Only floor contact ends the routine, and making the body kinematic stops it there. With
	/// perfect landing set, the landing is always clean; otherwise a stunt still playing or an
	/// unpressed land button means a crash with a penalty.
	/// </summary>
	private void OnCollisionEnter(Collision other)
	{
		if(other.collider.name  != "Floor")
			return;
		rigidbody.isKinematic = true;
		if(GameUnEvenBarStats.perfectLanding == 1)
		{
			playerImage.PlayAnim("Landing");
			SoundFxManager.instance.levelClearSound.Play();
			UnEvenBarGameController.instance.GameIsFinished () ;	
			LandButtonBar.instance.gameObject.SetActive(false);
		}
		else if(playerImage.IsAnimating() == true || LandButtonBar.instance.isPressed == false)
		{
			
			playerImage.PlayAnim("Crash Landing");
			UnEvenBarScoreManager.instance.AddToPanelty() ;
			SoundFxManager.instance.levelFailSound.Play();
			UnEvenBarGameController.instance.GameIsFinished () ;
			LandButtonBar.instance.gameObject.SetActive(false);
		}
		else 
		{
			playerImage.PlayAnim("Landing");
			SoundFxManager.instance.levelClearSound.Play();
			UnEvenBarGameController.instance.GameIsFinished () ;
			LandButtonBar.instance.gameObject.SetActive(false);
		}
	}
	
	#endregion
}
