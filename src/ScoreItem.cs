/*
 * One row of the score screen that shows an attempt's difficulty, execution, penalty and total.
 * Its retry button starts hidden. number identifies the attempt, and it is stored in
 * GameStatsManager.currentRetryNumber before ScoreScreen.RetryClicked runs.
 */
using UnityEngine;

public class ScoreItem : MonoBehaviour {

	public TextMesh difficultyText;
	public TextMesh executionText;
	public TextMesh penaltyText;
	public TextMesh totalText;

	public GameObject retryButton;

	public int number;

	// Use this for initialization
	void Start () {
		retryButton.SetActive(false);
	}

	/// <summary>
	/// Each value goes through Game.GetCorrectString before display. The total is derived here
	/// rather than passed in: 5.5 + 3.2 - 0.5 gives 8.2.
	/// </summary>
	internal void SetScores(float difficulty, float execution, float penalty){
		string s = difficulty.ToString();
		difficultyText.text=Game.GetCorrectString(s);
		s = execution.ToString();
		executionText.text=Game.GetCorrectString(s);
		s = penalty.ToString();
		penaltyText.text=Game.GetCorrectString(s);

		float total=difficulty + execution - penalty;
		totalText.text=Game.GetCorrectString(total.ToString());
	}

	void RetryButtonClicked(){
		GameStatsManager.currentRetryNumber=number;
		ScoreScreen.instance.RetryClicked();
	}
}
