/*
 * Runs the vault screen's controls. Awake sets the game type to Vault, widens and shifts the
 * jumping area in kids mode and labels the attempt; Start hides the land button, refreshes the
 * speed bar every 0.1 seconds and loads the Wall Celing scene additively after two seconds. The
 * jump buttons act only while JumpScript reports the player in the jump area, and in tutorial mode
 * they first resume time and hide the hint. Other methods show or hide buttons for the flight and
 * landing.
 */
using UnityEngine;

public class SpringBoardGUI : MonoBehaviour {

    public static SpringBoardGUI instance;
	PlayerScript playerScript;
	PlayerSpeedController playerSpeedController;
	
	public TextMesh attemptText;
	
	public UIButton runButton;
	public UIButton handJumpButton;
	public UIButton normalJumpButton;
	
	public UIButton landButton;
	
	public TextMesh scoreText;
	
	public UISlider speedBar;
	
	int maxSpeedOfPlayers;
    void Awake()
    {
        instance = this;
		
		// Set in Awake so the game type is already Vault when Start methods such as JumpScript's
		// and CheckForFoul's read it.
		Game.gameType = Game.GameType.Vault;

        if (Game.isKidsModeOn && GameVaultStats.kidsMode == 1)
        {
            GameObject springBoard = GameObject.Find("Jumping Area");
            // Width grows by 1.5 and the area moves 2 units along x, so a scale x of 2 becomes 3.
            springBoard.transform.localScale = new Vector3(springBoard.transform.localScale.x * 1.5f, springBoard.transform.localScale.y, springBoard.transform.localScale.z);
            springBoard.transform.localPosition = new Vector3(springBoard.transform.localPosition.x + 2f, springBoard.transform.localPosition.y, springBoard.transform.localPosition.z);
        }
		
		// Any count of two or more shows the third label.
		if(GameStatsManager.numberOfAttempts == 0)
		{
			attemptText.text = "First Attempt";
		}
		else if(GameStatsManager.numberOfAttempts == 1)
		{
			attemptText.text = "Second Attempt";
		}
		else
		{
			attemptText.text = "Third Attempt";
		}
        
    }
	
	
	
	void LoadWallCeling () {
        Application.LoadLevelAdditiveAsync("Wall Celing");
	}
	// Use this for initialization
	void Start () {
		
		// The int cast truncates, so a maximum of 12.7 is used as 12.
		maxSpeedOfPlayers = (int)GameVariables.GetMax(GameVariables.playersMaxSpeed);
		landButton.gameObject.gameObject.SetActive(false);
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		
		playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
		
		StuntButtonsPanelScript.instance.rotateButton.gameObject.SetActive(false);
		
		scoreText.text = "0";
		InvokeRepeating("UpdateGUI", 0, 0.1f);
		
		Invoke("LoadWallCeling", 2);
		
	}
	
	void UpdateGUI () {
		
		if(PlayerScript.instance)
		{
			// Bar fill is speed over the highest max speed: 6 with a max of 12 fills half.
			speedBar.Value = PlayerSpeedController.instance.currentSpeed/maxSpeedOfPlayers;
		}
	}
	
	internal void HandJumpButtonClicked () {
		
		if(!JumpScript.instance.isInsideJumpArea())
			return;
        if (Game.isTutorialOn == 1)
        {
            // CheckForFoul froze time to show the tutorial hint; it is restored before jumping.
            Time.timeScale = 1;
            playerScript.Continue();
            TutorialScript.instance.HideJumpHandIcon();
           
        }
        runButton.gameObject.SetActive(false);
		playerScript.DoHandJump();
	}
	
	internal void NormalJumpButtonClicked () {
		if(!JumpScript.instance.isInsideJumpArea())
			return;
        if (Game.isTutorialOn == 1)
        {
            Time.timeScale = 1;
            playerScript.Continue();
            TutorialScript.instance.HideJumpHandIcon();
            
        }
        runButton.gameObject.SetActive(false);
		playerScript.DoNormalJump();
	}
	
	internal void RunButtonClicked () {
		playerSpeedController.IncreaseSpeed();
	}
	
	internal void HideJumpButtons () {
		handJumpButton.gameObject.gameObject.SetActive(false);
		normalJumpButton.gameObject.gameObject.SetActive(false);
		
	}
	
	internal void EnableLandButton () {
		landButton.gameObject.gameObject.SetActive(true);
		iTween.PunchScale(landButton.gameObject, new Vector3(0.6f, 0.6f, 0.6f), 1);
		SoundFxManager.instance.landButtonActiveSound.Play();
	}

	internal void DisableLandButton () {
        
		// Disables input and hides the renderer but leaves the object active, unlike the other
		// hide methods.
		landButton.controlIsEnabled = false;
		landButton.gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
}
