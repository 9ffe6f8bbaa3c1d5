/*
 * Shows the results of one or two attempts and their average, then moves on to a replay or the
 * podium. Start marks the tutorial as played and SetScores reads the current event's score
 * manager. CalculateScores then puts the result in item1 or item2 according to
 * GameStatsManager.numberOfAttempts and currentRetryNumber. Per-attempt values are static, so
 * attempt one survives the scene reload after the first Continue. With two attempts, the row with
 * the lower total gets a retry button.
 */
using UnityEngine;

public class ScoreScreen : MonoBehaviour {
	
	public GameObject podiumPrefab;
	public GameObject retryScreen;
	
	public static ScoreScreen instance=null;

	public ScoreItem item1, item2;

	public PackedSprite gameIcon;

	public TextMesh playerName;

	/// <summary>
	/// Static so they outlive Application.LoadLevel. The second showing of this screen reads
	/// attempt one's values from here.
	/// </summary>
	private static float difficulty1,execution1,panelty1, total1,
						 difficulty2,execution2,panelty2, total2;

	internal static float averageScore;
	public TextMesh averageText;
	
	/// <summary>
	/// The current attempt only, filled by SetScores and copied into attempt slot 1 or 2.
	/// </summary>
	private float difficulty, execution, panelty, total;
	
	private bool podiumLoaded=false;
	
	
	void Awake(){
		instance=this;
	}
	
	// Use this for initialization
	void Start () {

		// Writes each event's "Tutorial Played" key directly. The Trampoline key is the same one
		// GameTrampolineStats loads.
		if(Game.isTutorialOn==1){
				if(Game.gameType==Game.GameType.BeamBalance){
					PlayerPrefs.SetInt("Beam Balance Tutorial Played", 1);
				}
				if(Game.gameType==Game.GameType.Vault){
					PlayerPrefs.SetInt("Vault Tutorial Played", 1);
				}
				if(Game.gameType==Game.GameType.Trampoline){
					PlayerPrefs.SetInt("Trampoline Tutorial Played", 1);
				}
			Game.isTutorialOn=0;
		}
		
		playerName.text=Game.playerNames[Game.currentPlayerIndex];
		transform.position=new Vector3(-40,40,2);

		// A single attempt so far has no second result, so its row is hidden.
		if(GameStatsManager.numberOfAttempts==1){
			item2.gameObject.SetActive(false);
		}

		SetScores();
		CalculateScores();

		gameIcon.PlayAnim(Game.gameType.ToString());

	}

	/// <summary>
	/// Every manager that exists overwrites the values, so the last one present wins; if none is
	/// present, the values keep their previous contents.
	/// </summary>
	void SetScores(){
		if(VaultScoreManager.instance){
			difficulty=VaultScoreManager.instance.difficultyScore;
			execution=Mathf.Max(0,VaultScoreManager.instance.executionScore);
			panelty=VaultScoreManager.instance.paneltyScore;
			total=difficulty+execution-panelty;
		}
		if(BeamBalanceScoreManager.instance){
			difficulty=BeamBalanceScoreManager.instance.difficultyScore;
			execution=Mathf.Max(0,BeamBalanceScoreManager.instance.executionScore);
			panelty=BeamBalanceScoreManager.instance.paneltyScore;
			total=difficulty+execution-panelty;
		}
		if(TrampolineScoreManager.instance){
			difficulty=TrampolineScoreManager.instance.difficultyScore;
			execution=Mathf.Max(0,TrampolineScoreManager.instance.executionScore);
			panelty=TrampolineScoreManager.instance.paneltyScore;
			total=difficulty+execution-panelty;
		}
		if(FloorScoreManager.instance){
			difficulty=FloorScoreManager.instance.difficultyScore;
			execution=Mathf.Max(0,FloorScoreManager.instance.executionScore);
			panelty=FloorScoreManager.instance.paneltyScore;
			total=difficulty+execution-panelty;
		}
		if(UnEvenBarScoreManager.instance){
			difficulty=UnEvenBarScoreManager.instance.difficultyScore;
			execution=Mathf.Max(0,UnEvenBarScoreManager.instance.executionScore);
			panelty=UnEvenBarScoreManager.instance.paneltyScore;
			total=difficulty+execution-panelty;
		}
		if(RhythmicScoreManager.instance){
			difficulty=RhythmicScoreManager.instance.difficultyScore;
			execution=Mathf.Max(0,RhythmicScoreManager.instance.executionScore);
			panelty=RhythmicScoreManager.instance.paneltyScore;
			total=difficulty+execution-panelty;
		}
		
		// The cap is applied after total is set. The attempt totals are recomputed from the capped
		// value, so a difficulty of 7.4 counts as 6.9.
		difficulty=Mathf.Min(6.9f,difficulty);
	}
	
	void CalculateScores(){
		
		if(GameStatsManager.numberOfAttempts==1){
			SetAttempt1Scores();
			averageScore=total1;
			averageText.text=Game.GetCorrectString(averageScore.ToString());
		}
		else if(GameStatsManager.numberOfAttempts==2){
			// Attempt one's row is redrawn from the static values kept over the reload.
			item1.SetScores(difficulty1, execution1, panelty1);
			SetAttempt2Scores();
			averageScore=(total1+total2)*0.5f;
			averageText.text=Game.GetCorrectString(averageScore.ToString());
			// The delay lets each ScoreItem.Start, which hides its retry button, run first.
			Invoke("ShowRetryButton",0.1f);
		}
		else{
			//retryOn
			if(GameStatsManager.currentRetryNumber==1){
				item2.SetScores(difficulty2, execution2, panelty2);
				SetAttempt1Scores();
			}
			else{
				item1.SetScores(difficulty1, execution1, panelty1);
				SetAttempt2Scores();
			}
			averageScore=(total1+total2)*0.5f;
			averageText.text=Game.GetCorrectString(averageScore.ToString());
			Invoke("ShowRetryButton",0.1f);
		}
		
		
		
	}
	
	void SetAttempt2Scores(){
		difficulty2 = difficulty;
		execution2 = execution;
		panelty2 = panelty;
		total2=difficulty2+execution2-panelty2;
		item2.SetScores(difficulty2, execution2, panelty2);
	}
	
	void SetAttempt1Scores(){
		difficulty1 = difficulty;
		execution1 = execution;
		panelty1 = panelty;
		total1=difficulty1+execution1-panelty1;
		item1.SetScores(difficulty1, execution1, panelty1);
	}
	
	void ShowRetryButton(){
		// On equal totals item2 gets the button. Totals of 7.0 and 8.5 put it on item1, the weaker
		// attempt.
		if(total1<total2)
		{
			item1.retryButton.SetActive(true);
		}
		else{
			item2.retryButton.SetActive(true);
		}
	}
	
	void ContinueButtonClicked(){
		print (GameStatsManager.numberOfAttempts);
		// After one attempt the level reloads for attempt two. Otherwise the average is saved, the
		// attempt counter is reset and the podium appears.
		if(GameStatsManager.numberOfAttempts==1){
			Application.LoadLevel(Application.loadedLevel);
		}
		else{
			GameStatsManager.SaveGameStats((total1+total2)*0.5f);
			GameStatsManager.numberOfAttempts=0;
			LoadPodium();
		}
	}
	
	void LoadPodium(){
		// Repeated Continue clicks would otherwise spawn several podiums.
		if(podiumLoaded){return;}
		podiumLoaded=true;
		Instantiate(podiumPrefab, Vector3.zero, Quaternion.identity);
	}
	
	internal void RetryClicked(){
		// Without a network, only an alert is shown. Otherwise the screen is hidden by zero scale,
		// not destroyed, so NoClicked can bring it back.
		if(Application.internetReachability==NetworkReachability.NotReachable){
				Prime31.EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
		}
		else{
			transform.localScale=Vector3.zero;
			Instantiate(retryScreen,Vector3.zero, Quaternion.identity);
		}
		
	}
	
	internal void YesClicked(){
		// What happens after the video is handled by TTCommon, not here.
		TTCommon.Instance.ShowRewardedVideo();
	}
	
	internal void NoClicked(){
		transform.localScale=Vector3.one;
	}
}
