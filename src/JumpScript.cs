/*
 * Drives the vault and beam-balance jump as a chain of iTween tweens, each calling the next step
 * through oncomplete. InitiateJump scales the jump by how far into the jump area it was pressed,
 * then starts a flipping hand jump (DoFirstHalfJump, then HalfRotated) or a direct jump; both end
 * in JumpOnTheSaddle, which hands off to JumpFromSaddle for vault or JumpOnBeam for beam balance.
 * Those last steps make the rigidbody non-kinematic and apply an impulse, so physics takes over.
 * TrackMaxHeight polls height every 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class JumpScript : MonoBehaviour {

    public static JumpScript instance;
	Transform myTransform;
	PlayerScript playerScript;
	PlayerSpeedController playerSpeedController;
	PackedSprite playerImage;
	Vector3 jumpStartPos;
    Vector3 jumpEndPos;
    Vector3 handSpringStartPos;
    Vector3 handSpringEndPos;
	PackedSprite springBoardImage;
    GameObject saddle;
    Vector3 saddlePosition;
	
	/// <summary>
	/// Highest y seen; it starts at 0, so heights below 0 never register.
	/// </summary>
	float maxHeightReached;
	public float timeOfDirectJumpToSpringBoard = 1f;
	
	/// <summary>
	/// Half of the vault which is over the springboard duration.
	/// </summary>
	public float timeOfJumpFirstHalf = 0.5f;
	
	/// <summary>
	/// Half of the vault which is from springboard to table.
	/// </summary>
	public float timeofJumpOtherHalf = 0.5f;
	
	public float timeofJumpSpringToSaddle = 0.3f;
	public iTween.EaseType directJumpEaseType;
	
	Vector3 targetPos;
	/// <summary>
	/// y from the last poll; a current y below it means the player is falling.
	/// </summary>
	float previousHeight = -3;
	/// <summary>
	/// Fraction of the jump area covered when jump was pressed, at least 0.4.
	/// </summary>
	float jumpDistanceFactor;
	/// <summary>
	/// Speed scaled by jumpDistanceFactor; JumpFromSaddle turns it into the launch impulse.
	/// </summary>
	float forceMultiplyier;
	
	/// <summary>
	/// Scales every tween time in the chain, so faster runs give shorter tweens.
	/// </summary>
	float timeMultiplier;
	
	bool startTrackingTopPos;
	public iTween.EaseType translationEaseType;
	public iTween.EaseType rotationEaseType;
	public float timeForInitialRotation;
	
	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
	
	void Start () {
		
		myTransform = transform;
		playerScript = GetComponent<PlayerScript>();
		playerSpeedController = GetComponent<PlayerSpeedController>();
		
		playerImage = GamePrefabs.playerImage;
		
        // Markers are looked up only in these two modes; elsewhere the positions stay at zero
        // vectors.
        if (Game.gameType == Game.GameType.Vault || Game.gameType == Game.GameType.BeamBalance)
        {
            springBoardImage = GameObject.Find("Spring Board Image").GetComponent<PackedSprite>();

            jumpStartPos = GameObject.Find("Jump Start").transform.position;

            jumpEndPos = GameObject.Find("Jump End").transform.position;

            handSpringStartPos = GameObject.Find("Spring Start").transform.position;

            handSpringEndPos = GameObject.Find("Spring End").transform.position;

            saddlePosition = GameObject.Find("Saddle").transform.position;
            saddle = GameObject.Find("Saddle");
        }
		// Polling starts in every game type, not only where the markers exist.
		InvokeRepeating("TrackMaxHeight", 0, 0.05f);
	}
	
	//_________ Trackin Max height ____
	internal void TrackMaxHeight () {
		
        if (startTrackingTopPos)
        {
			{
				// While armed, the first poll that finds the player falling shows the swipe hint
				// and disarms; in beam balance this also needs the HasJumpedFromSaddle state.
				if(transform.position.y < previousHeight && Game.isTutorialOn == 1 && Game.gameType != Game.GameType.BeamBalance)
				{
					TutorialScript.instance.ActivateSwipeUpIcon ();
					print("Reached Top");
					startTrackingTopPos = false;
				}
                   if(transform.position.y < previousHeight && Game.isTutorialOn == 1 && Game.gameType == Game.GameType.BeamBalance && playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle)
                   {
                       TutorialScript.instance.ActivateSwipeUpIcon();
                       print("Reached Top");
                       startTrackingTopPos = false;
                   }
			}
        }
		
		if(myTransform.position.y > maxHeightReached)
		{
			maxHeightReached = transform.position.y;
		}
		previousHeight = transform.position.y;
		
	}
	
	internal void EnableToptracking () {
		startTrackingTopPos = true;
	}
	
	//---------------- Check for Jump Area -------------//
	internal bool isInsideJumpArea () {
		// The run heads toward lower x, so the area lies strictly between Jump End and Jump Start,
		// and speed must also be above 3.
		if(transform.position.x < jumpStartPos.x)
		{
			if(transform.position.x > jumpEndPos.x && playerSpeedController.currentSpeed > 3)
			{
				return true;
			}
		}
		return false;
	}
	
	//------------------- Normal Jump ----------------//
	internal void InitiateNormalJump () {
		if(!isInsideJumpArea())
			return;
	}
	
	void DoDirectJump () {
		
		Hashtable ht = new Hashtable();
		
		// Lands 0.3 above the springboard target.
		ht.Add("position", targetPos + new Vector3(0, 0.3f, 0)  );
		ht.Add("time", timeOfDirectJumpToSpringBoard * timeMultiplier );
		ht.Add("easetype", directJumpEaseType.ToString() );
		ht.Add("oncomplete", "JumpOnTheSaddle" );
		ht.Add("oncompletetarget", gameObject);
		iTween.MoveTo(gameObject, ht);
		
		playerImage.PlayAnim("Long Jump");
		// The long-jump animation reverses at 80% of the flight and switches to standing at
		// landing, matching the tween time.
		Invoke("ReverseJumpAnimation", timeOfDirectJumpToSpringBoard * timeMultiplier * 0.8f);
		Invoke("PlaySpringStandingAnimation", timeOfDirectJumpToSpringBoard * timeMultiplier);
	    
	}
	
	void ReverseJumpAnimation(){
		playerImage.PlayAnimInReverse("Long Jump");
	}
	
	void PlaySpringStandingAnimation(){
		playerImage.PlayAnim("Spring Standing");
	}
	//-------------------- Hand Jump -------------//
	internal void InitiateJump (bool isHandJump) {
		if(!isInsideJumpArea())
			return;
		
        if (Game.gameType != Game.GameType.BeamBalance)
        {
            StuntButtonsPanelScript.instance.BringForwardStuntButtons(0);
        }
		playerScript.playerState = PlayerScript.PlayerState.JumpPressed;
		
		

        // Fraction of the area already run: with start x 10, end x 0 and the player at 3,
        // (10-3)/10 = 0.7; a press just past the start marker gives near 0, raised to 0.4 below.
        jumpDistanceFactor = (jumpStartPos.x - transform.position.x) / (jumpStartPos.x - jumpEndPos.x);
                           
        jumpDistanceFactor = Mathf.Max(0.4f, jumpDistanceFactor);

        // Target lies that fraction of the way from Spring Start toward Spring End: start 5, end 3
        // and factor 0.7 give 5 - 2*0.7 = 3.6.
        float targetX = handSpringStartPos.x - (handSpringStartPos.x - handSpringEndPos.x)*jumpDistanceFactor;

        

        targetPos = new Vector3(targetX, transform.position.y, 0);

        // Weights speed by 0.76 at factor 0.4 up to nearly 1 near the end marker; speed 10 and
        // factor 0.7 give 10*0.88 = 8.8.
        forceMultiplyier = playerSpeedController.currentSpeed * (0.6f + jumpDistanceFactor * 0.4f);
		
		if(Game.isTutorialOn == 1){
			forceMultiplyier = 8;
		}

        // At speed 7 and factor 0.8 or more the multiplier is 1, so tweens run at their set times;
        // the clamp limits early presses to 1.25x longer. Speed 10, factor 0.7 gives 7/10/0.8 =
        // 0.875. isInsideJumpArea guarantees speed above 3, so this never divides by zero.
        timeMultiplier = 7f / playerSpeedController.currentSpeed / Mathf.Clamp(jumpDistanceFactor ,0.8f, 1);

       
        
		if (isHandJump) {
			DoFirstHalfJump ();
		} else {
			DoDirectJump ();
		}

        if (VaultScoreManager.instance)
        {
            VaultScoreManager.instance.OnJump(jumpDistanceFactor);
           
        }
		
	}
	
	/// <summary>
	/// First half of the hand jump: the sprite turns to 180 while the body moves to the midpoint,
	/// and the rotation's completion calls HalfRotated.
	/// </summary>
	void DoFirstHalfJump ()
    {
        
        Hashtable ht = new Hashtable();
        
        ht.Add ("rotation", new Vector3 (0, 0, 180));
        ht.Add ("z", 1);
        ht.Add ("time", timeOfJumpFirstHalf * timeMultiplier);
        ht.Add ("easetype", rotationEaseType.ToString ());
        ht.Add ("oncomplete", "HalfRotated");
        ht.Add ("oncompletetarget", gameObject);
        iTween.RotateTo (playerImage.gameObject, ht);
        
        // iTween.Defaults.easeType is global, so this also affects any later iTween call that
        // relies on defaults.
        iTween.Defaults.easeType = translationEaseType;
        // Midpoint between the current x and the target, 0.2 higher.
        iTween.MoveTo (gameObject, new Vector3((transform.position.x + targetPos.x) * 0.5f , transform.position.y + 0.2f, 0), timeOfJumpFirstHalf * timeMultiplier);
        playerImage.PlayAnim ("Jump");

      
    }
	
	/// <summary>
	/// Finishes the flip to 360 and the move onto the springboard target, then chains to
	/// JumpOnTheSaddle.
	/// </summary>
	void HalfRotated () {
		Hashtable ht = new Hashtable();
		
		ht.Add ("rotation", new Vector3 (0, 0, 360));
		ht.Add ("z", 1);
		ht.Add ("time", timeofJumpOtherHalf * timeMultiplier);
		ht.Add ("easetype", rotationEaseType.ToString ());
		ht.Add ("oncomplete", "JumpOnTheSaddle");
		ht.Add ("oncompletetarget", gameObject);
		iTween.RotateTo (playerImage.gameObject, ht);
		
		iTween.Defaults.easeType = translationEaseType;
		iTween.MoveTo (gameObject, targetPos + new Vector3(0, 0.3f, 0), timeofJumpOtherHalf * timeMultiplier);
		
		SoundFxManager.instance.springBoardSound.Play();
	}

	// Internal call back
	void JumpOnTheSaddle () {
		springBoardImage.PlayAnim(0);
		Hashtable ht = new Hashtable();
		ht.Add ("rotation", new Vector3 (0, 0, 180));
		ht.Add ("z", 1);
		ht.Add ("time", timeofJumpSpringToSaddle * timeMultiplier);
		ht.Add ("easetype", rotationEaseType.ToString ());
        // Only Vault and BeamBalance add an oncomplete; in other game types the chain stops after
        // this rotation.
        if (Game.gameType == Game.GameType.Vault)
        {
            ht.Add("oncomplete", "JumpFromSaddle");
        }
        if (Game.gameType == Game.GameType.BeamBalance)
        {
            ht.Add("oncomplete", "JumpOnBeam");
        }
		ht.Add ("oncompletetarget", gameObject);
		iTween.RotateTo (playerImage.gameObject, ht);
		
		iTween.Defaults.easeType = translationEaseType;

        if (Game.gameType == Game.GameType.Vault)
        {
            // Vault lands at y -1.8 and beam balance at -1.0, both 0.25 below the saddle's x.
            iTween.MoveTo(gameObject, new Vector3(saddlePosition.x - 0.25f, -1.8f, 0), timeofJumpSpringToSaddle * timeMultiplier);
        }

        if (Game.gameType == Game.GameType.BeamBalance)
        {
            iTween.MoveTo(gameObject, new Vector3(saddlePosition.x - 0.25f, -1.0f, 0), timeofJumpSpringToSaddle * timeMultiplier);
        }
		playerImage.PlayAnim ("Jump");
	}
	
	void JumpFromSaddle () {
		
		// TrackMaxHeight's falling check is armed 0.5 seconds after launch, not at once.
		Invoke("EnableToptracking", 0.5f);
        iTween.PunchScale(saddle, new Vector3(0.1f, 0.2f, 0), 1);
		Vector3 direction = new Vector3 (-1.2f, 2.4f, 0);
        playerScript.playerState = PlayerScript.PlayerState.HasJumpedFromSaddle;
        if(Game.isTutorialOn == 0)
            SwipeDetector.instance.gameObject.SetActive(true);
		
		TutorialScript.instance.HideJumpButtons();

        if (Game.isTutorialOn == 0)
        {
            TutorialScript.instance.EnableLandButton();
            
        }

        
        // Stops the tweens on the player body before physics takes it; the sprite rotation below
        // runs on the image object.
        iTween.Stop(gameObject);
       
        
        Hashtable ht = new Hashtable();
        
        ht.Add("rotation", new Vector3(0, 0, 360));
        ht.Add("z", 1);
        ht.Add ("time", timeForInitialRotation * timeMultiplier);
        ht.Add ("easetype", rotationEaseType.ToString ());
        iTween.RotateTo (playerImage.gameObject, ht);


		// Turning off kinematic and zeroing velocity lets the impulse alone set the launch.
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;

        //_Jump Boost
        float jumpForce = Mathf.Max(4, forceMultiplyier) * 0.3f;
         
        print(jumpForce);

        // The base force is max(4, forceMultiplyier)*0.3, so 8.8 gives 2.64 and anything under 4
        // gives 1.2. Kids mode then fixes it at 3, otherwise boost jump multiplies by 1.2, and the
        // cap of 4.9 cuts a raw 20 (6) down to 4.9.
        if (Game.isKidsModeOn && GameVaultStats.kidsMode == 1)
        {
            jumpForce = 3;
        }
        else if (GameVaultStats.boostJump == 1)
        {
            print("Boost Jump");
            jumpForce *= 1.2f;
        }

        jumpForce = Mathf.Min(4.9f, jumpForce);

        // Direction (-1.2, 2.4) sends the player up twice as fast as toward lower x.
        rigidbody.AddForce(direction * jumpForce, ForceMode.Impulse);
        SoundFxManager.instance.saddleSound.Play();
		
		
		
	}

    void JumpOnBeam (){
        iTween.PunchScale(saddle, new Vector3(0.1f, 0.2f, 0), 1);

        if (Game.isTutorialOn == 0)
            SwipeDetector.instance.gameObject.SetActive(true);


        iTween.Stop(gameObject);

        Hashtable ht = new Hashtable();

        ht.Add("rotation", new Vector3(0, 0, 360));
        ht.Add("z", 1);
        ht.Add("time", timeForInitialRotation * timeMultiplier);
        ht.Add("easetype", rotationEaseType.ToString());
        iTween.RotateTo(playerImage.gameObject, ht);


        rigidbody.isKinematic = false;
        rigidbody.velocity = Vector3.zero;

        BeamBalanceGameController.hasJumpedOnBeam = true;

		// Beam balance uses a fixed 0.7 impulse, unaffected by speed, boost or kids mode.
		Vector3 direction = new Vector3 (-1.2f, 2.4f, 0);
        rigidbody.AddForce(direction * 0.7f, ForceMode.Impulse);
        SoundFxManager.instance.saddleSound.Play();

        // Needs a scene object named Beam Balance GUI carrying a BeamBalanceGUI component.
        GameObject.Find("Beam Balance GUI").GetComponent<BeamBalanceGUI>().PlayerJumpedOnBeam();

    }
	
	
	
}
