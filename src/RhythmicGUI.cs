/*
 * Marks the running game as rhythmic and shows the difficulty score, which RhythmicScoreManager
 * pushes after each scored trick.
 */
using UnityEngine;

public class RhythmicGUI : MonoBehaviour 
{
	public static RhythmicGUI instance;
	
	public GameObject touchIndicatorPrefab;

    public PackedSprite positionIndicatorIcon;
	public TextMesh scoreText;
	
	void Awake()
	{
		instance = this;
		Game.gameType = Game.GameType.Rhythmic;
	}
	
	void Start()
	{
		scoreText.text = "0";
	}

	internal void UpdateScoreText()
	{
		scoreText.text = RhythmicScoreManager.instance.difficultyScore.ToString();
	}
}
