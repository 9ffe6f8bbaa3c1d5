/*
 * Holds the tap-indicator prefab and the score TextMesh, showing 0 at Start and refreshing the
 * text from FloorScoreManager's difficulty score on request.
 */
using UnityEngine;

public class FloorGUI : MonoBehaviour 
{
	public static FloorGUI instance;
	
	public GameObject touchIndicatorPrefab;
	public TextMesh scoreText;
	
	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		scoreText.text = "0";
	}
	
	internal void UpdateScoreText ()
	{
		scoreText.text = FloorScoreManager.instance.difficultyScore.ToString();
	}
}
