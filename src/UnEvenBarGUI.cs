/*
 * Owns the bar event's on-screen controls: the score text, the arrow hints, and the spin, land and
 * endless-mode dismount buttons. Awake also records the game type. The player and controller call
 * the Show methods as the routine advances, and the button handlers forward to the player, spin
 * and tutorial scripts.
 */
using UnityEngine;

public class UnEvenBarGUI : MonoBehaviour 
{

	#region Static Properties
	
	public static UnEvenBarGUI instance;
	
	#endregion
	
	#region Public Variables
	
	public GameObject landButton;
	
	public GameObject spinButton;
	
	public GameObject[] arrows;
	
	public GameObject swipeRightDismountArrow;
	
	public GameObject swipeRightArrow;
	
	public GameObject swipeUpStartArrow;
	
	public TextMesh scoreText;
	
	public GameObject endlessModeDismountButton;

	#endregion
	
	#region Initialization

	private void Awake()
	{
		instance = this;
		
		Game.gameType = Game.GameType.UnEvenBar;
	}
	
	private void Start () 
	{
		if(Game.isEndlessModeOn == false)
		{
			Destroy(endlessModeDismountButton);
		}
		scoreText.text = "0";
		landButton.SetActive (false);
		DisableAllArrows();
		swipeUpStartArrow.SetActive (true);
	}
	#endregion
	
	#region Update Methods
	
	internal void UpdateScoreText()
	{
		// The total is difficulty plus execution minus penalty: 5 + 3 - 1 shows "7".
		float totalScore = UnEvenBarScoreManager.instance.difficultyScore + UnEvenBarScoreManager.instance.executionScore - UnEvenBarScoreManager.instance.paneltyScore;
		
		scoreText.text = totalScore.ToString ();
	}
	#endregion
	
	#region Buttons Events
	
	/// <summary>
	/// Ignored until the bar is grabbed, so spin speed only builds once the player is on a bar.
	/// </summary>
	private void SpinButtonClicked()
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Starting)
			return ;
		
		PlayerSpin.instance.IncreaseSpinSpeed () ;
		
		if(TutorialUnEvenBar.instance != null)
		{
			TutorialUnEvenBar.instance.SpinButtonPressed () ;
		}
	}
	
	#endregion
	
	#region Custom Methods
	
	/// <summary>
	/// Every element of arrows must be assigned, or this throws on the first null.
	/// </summary>
	internal void DisableAllArrows()
	{
		for(int i=0;i<arrows.Length;i++)
		{
			arrows[i].SetActive(false);
		}
	}

	internal void ShowRightArrow()
	{
		DisableAllArrows();
		swipeRightArrow.SetActive(true);
	}
	
	internal void ShowDismountArrow()
	{
		DisableAllArrows();
		swipeRightDismountArrow.SetActive(true);
	}
	
	internal void ShowLandingButton()
	{
		DisableAllArrows();
		spinButton.SetActive(false);
		
		
		// With perfect landing set, the button stays hidden because the floor collision lands
		// cleanly anyway; the tutorial shows it regardless in order to teach it.
		if(GameUnEvenBarStats.perfectLanding == 0 || Game.isTutorialOn == 1)
		{
			landButton.SetActive (true);
			iTween.PunchScale(landButton.gameObject,new Vector3(0.6f,0.6f,0.6f),1f);
			SoundFxManager.instance.landButtonActiveSound.Play();
		}
	}
	
	private void DismountButtonClicked()
	{
		if(PlayerUnEvenBar.instance.playerState == PlayerUnEvenBar.PlayerState.Starting)
			return ;
		// Setting 5 s left and calling OnLast10Second lets an endless run end on demand; from the
		// left bar it first only shows the right arrow.
		BarTimeManager.instance.timeLeft = 5;
		PlayerUnEvenBar.instance.OnLast10Second();
		
		endlessModeDismountButton.SetActive(false);
	}
	#endregion
}
