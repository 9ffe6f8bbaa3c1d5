/*
 * Scores stunts and adds each total to difficultyScore, refreshing the GUI after each one. A stunt
 * earns a difficulty part that shrinks on immediate repeats, a bonus the first time its index
 * appears, and a connection bonus when it follows the previous stunt within two seconds. Falls
 * separately lower the execution score and raise the penalty.
 */
using UnityEngine;
using System.Collections;

public class FloorScoreManager : MonoBehaviour
{
	
	public static FloorScoreManager instance;
	
	internal float difficultyScore;
	internal float executionScore = 10;
	internal float paneltyScore;
	
	public ArrayList tricksPerformed;
	
	private int lastStuntIndex = -1;
	private MoveType lastMoveType;
	private float scoreFactor = 1;
	
	private bool isConsecutive;
	
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		tricksPerformed = new ArrayList();
	}
	
	
	internal void OnTrickPerfromed (int stuntIndex)
	{
		float valueDifficulty = GetDifficultyValue(stuntIndex);
		float valueCombination = GetCombinationValue(stuntIndex);
		float valueConnection = GetConnectionValue(stuntIndex);
		
		// Example: first stunt 7 scores 0.4 + 0.2 = 0.6.
		difficultyScore += valueDifficulty + valueCombination + valueConnection;
		FloorGUI.instance.UpdateScoreText();
	}
	
	private float GetDifficultyValue (int stuntIndex)
	{
		float valueDificulty = 0;
		// Back-to-back repeats step the factor through 1, 0.5, 0, and it stays at 0 after that;
		// for example, stunt 3 three times in a row gives 0.2, 0.1, 0. Any different index resets
		// the factor to 1.
		if (lastStuntIndex == stuntIndex)
		{
			if (scoreFactor == 1)
			{
				scoreFactor = 0.5f;
			}
			else
			{
				scoreFactor = 0;
			}
		}
		else
		{
			scoreFactor = 1;
		}
		
		lastStuntIndex  = stuntIndex;
		
		if (stuntIndex < 6)
		{
			valueDificulty = 0.2f * scoreFactor;
		}
		else
		{
			valueDificulty = 0.4f * scoreFactor;
		}
		
		return valueDificulty;
	}
	
	private float GetCombinationValue (int stuntIndex)
	{
		float valueCombination = 0;
		bool stuntNotFound = true;
		
		// Every call appends its index, duplicates included, so the 0.2 bonus is paid once per
		// distinct stunt for this component's lifetime.
		for (int i=0; i<tricksPerformed.Count; i++)
		{
			if ((int)tricksPerformed[i] == stuntIndex)
			{
				stuntNotFound = false;
				break;
			}
		}
		
		if (stuntNotFound)
		{
			valueCombination = 0.2f;
		}
		
		tricksPerformed.Add(stuntIndex);
		return valueCombination;
	}
	
	private float GetConnectionValue (int stuntIndex)
	{
		
		float valueConnection = 0;
		
		MoveType moveType = MoveType.Standard;
		if (stuntIndex >= 6)
		{
			moveType = MoveType.Advance;
		}
		
		if (isConsecutive)
		{
			// Two advanced stunts (index 6 or more) linked in a row earn 0.2; any other linked
			// pair earns 0.1.
			if (lastMoveType == MoveType.Advance && moveType == MoveType.Advance)
			{
				valueConnection = 0.2f;
			}
			else
			{
				valueConnection = 0.1f;
			}
		}
		
		if (lastMoveType == MoveType.Base)
		{
			valueConnection = 0;
		}
		
		// Set after the check, so only a stunt within two seconds of this one is linked.
		isConsecutive = true;
		
		// Cancelling the pending reset first keeps an earlier stunt's timer from closing this
		// stunt's window early.
		CancelInvoke("CancleIsConsecutive");
		Invoke("CancleIsConsecutive", 2);

		lastMoveType = moveType;
		
		return valueConnection;
	}
	
	void CancleIsConsecutive ()
	{
		isConsecutive = false;
	}
	
	internal void OnFall ()
	{
		// Integer Random.Range excludes its upper bound, so each fall costs between 0.1 and 0.4.
		executionScore -= (Random.Range(1, 5) / 10f);
		paneltyScore += 0.1f;
	}
}
