/*
 * Shows one podium place: its medal, the score needed for that place and, once SetPlayer is
 * called, the current player's sprite, name and average score.
 */
using UnityEngine;

public class PodiumPlayerItem : MonoBehaviour 
{
	public PackedSprite playerImage;
	public TextMesh playerName;
	public TextMesh scoreText;
    public PackedSprite medalSprite;

	int score;
	void Start () 
	{
        // The object's name must be its podium index as text, "0" to "2"; any other index gets the
        // bronze threshold.
        int index = int.Parse(name);
        medalSprite.PlayAnim(index);

        if (index == 0)
        {
            scoreText.text = GameStatsManager.scoreToGetGold.ToString();
        }
        else if (index == 1)
        {
            scoreText.text = GameStatsManager.scoreToGetSilver.ToString();
        }
        else
        {
            scoreText.text = GameStatsManager.scoreToGetBronze.ToString();
        }
	}

    internal void SetPlayer()
    {
		playerImage.PlayAnim(Game.currentPlayerIndex);
		// Replaces the threshold text set in Start, so this must run after Start.
		scoreText.text = Game.GetCorrectString(ScoreScreen.averageScore.ToString());
        // The player's display name is taken from the name of the animation just played.
        playerName.text = playerImage.GetCurAnim().name;
    }
}
