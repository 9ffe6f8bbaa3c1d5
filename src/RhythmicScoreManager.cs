/*
 * Scores rhythmic tricks in three parts that add into difficultyScore. A trick counts only when it
 * is the stunt asked for and the player is on the indicator. A wrong stunt lowers executionScore
 * instead. A scored trick adds a difficulty value that shrinks when the same stunt repeats and a
 * bonus the first time a stunt is seen. It also adds a connection value for chaining within 2 s
 * after an advanced trick. Falls lower executionScore and raise paneltyScore.
 */
using UnityEngine;
using System.Collections;

public class RhythmicScoreManager : MonoBehaviour 
{
	public static RhythmicScoreManager instance;

    internal float difficultyScore;
    internal float executionScore = 10f;
    internal float paneltyScore;
    /// <summary>
    /// Every scored stunt index in order, with repeats; used to tell whether a stunt is new.
    /// </summary>
    public ArrayList tricksPerformed;

    int lastStuntIndex = -1;
    /// <summary>
    /// Repeat multiplier for the difficulty value: 1, then 0.5, then 0 for the same stunt in a row.
    /// </summary>
    float scoreFactor = 1.0f;
    
    MoveType lastMoveType;
    bool isConsecutive;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		tricksPerformed = new ArrayList();
	}

    internal void OnTrickPerfromed(int stuntIndex)
    {
        if (stuntIndex - 1 != RhythmicGameController.instance.currentStuntIndex)
        {
            // Random.Range on ints excludes the top value, so this removes 0.1 to 0.4.
            executionScore -= Random.Range(1, 5) / 10f;
            return;
        }
        else
        {
            if (!PositionIndicator.instance.isPlayerOnIndicator)
                return;

            PositionIndicator.instance.OnSuccessfullyMovePerformed();
        }

        float difficulty = GetDifficultyValue(stuntIndex);
        float combination = GetCombinationValue(stuntIndex);
        float connection = GetConnectionValue(stuntIndex);

        // For example, advanced stunt 7 for the first time, right after another advanced trick,
        // adds 0.4 + 0.2 + 0.2 = 0.8.
        difficultyScore += difficulty + combination + connection;

        RhythmicGUI.instance.UpdateScoreText();
    }

    private float GetDifficultyValue(int stuntIndex)
    {
        float difficulty = 0;

		// For example, standard stunt 3 three times in a row scores 0.2, then 0.1, then 0.
		if(lastStuntIndex == stuntIndex)
		{
			if(scoreFactor == 1.0f)
			{
                scoreFactor = 0.5f;
			}
			else
			{
                scoreFactor = 0.0f;
			}
		}
		else
		{
			scoreFactor = 1.0f;
		}

        lastStuntIndex = stuntIndex;

		// Stunts 1 to 5 are standard at 0.2; 6 and up are advanced at 0.4.
		if(stuntIndex < 6) // Is Standard
		{
            difficulty = 0.2f * scoreFactor;
		}
		else
		{
            difficulty = 0.4f * scoreFactor;
		}

        return difficulty;
    }

    private float GetCombinationValue(int stuntIndex)
    {
        float combination = 0;

        bool isNew = true;
        // Linear scan over every trick so far; the list only grows during a game.
        for (int i = 0; i < tricksPerformed.Count; i++)
        {
            if ((int) tricksPerformed[i] == stuntIndex)
            {
                isNew = false;
                break;
            }
        }

        if (isNew)
        {
            combination = 0.2f;
        }

        tricksPerformed.Add(stuntIndex);

        return combination;
    }

	private float GetConnectionValue(int stuntIndex)
	{
        float connection = 0;
		
		MoveType moveType = MoveType.Standard;
		
		if(stuntIndex >= 6)
		{
			moveType = MoveType.Advance;
		}
		else
		{
			moveType = MoveType.Standard;
		}
		
		if(isConsecutive)
		{
			if(lastMoveType == MoveType.Advance && moveType == MoveType.Advance)
			{
				connection = 0.2f;
			}
			else
			{
				connection = 0.1f;
			}
		}
		
		// This overrides the branch above, so a connection is paid only when the previous scored
		// trick was advanced: 0.2 if this one is advanced, 0.1 if it is standard.
		if(lastMoveType == MoveType.Standard)
		{
			connection = 0;
		}
		
		// Set after the check, so only a trick within 2 s of this one is connected.
		isConsecutive = true;
		// Restarting the timer means each scored trick opens a fresh 2 s window.
		CancelInvoke("CancleIsConsecutive");
		Invoke("CancleIsConsecutive", 2.0f);
		
		lastMoveType = moveType;

		return connection;
	}
	
	void CancleIsConsecutive()
	{
		isConsecutive = false;
	}

    internal void OnFall()
    {
        // A fall costs 0.1 to 0.4 of execution and adds 0.1 to the penalty.
        executionScore -= Random.Range(1, 5) / 10f;
        paneltyScore += 0.1f;
    }
}
