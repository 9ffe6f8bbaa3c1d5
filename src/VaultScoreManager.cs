/*
 * Builds the vault score from three parts: difficulty, added per trick; execution, set from the
 * jump; and a penalty, set from the landing result.
 */
using UnityEngine;
using System.Collections;

public class VaultScoreManager : MonoBehaviour {

	public static VaultScoreManager instance;
	
	internal float difficultyScore;
	internal float executionScore;
	internal float paneltyScore;
	
	public ArrayList tricksPerformed;
	
	bool isConsecutive;
	MoveType lastMoveType;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		tricksPerformed = new ArrayList();
	}
	
	/// <summary>
	/// A trick scores 0.8 if Standard and 1.2 otherwise, plus 0.2 if its move type has not been
	/// seen before, plus a consecutive bonus. A first Standard trick scores 1.0. A first Advance
	/// trick within 2 s of an earlier Advance scores 1.2 + 0.2 + 0.4 = 1.8.
	/// </summary>
	internal void OnTrickPerfromed(MoveType moveType , StuntName stuntName)
	{
		float difficultyValue = 0f;
		float tricksPerformedValue = 0f;
		float consecutiveValue = 0f;
		
		if(moveType == MoveType.Standard)
		{
			difficultyValue = 0.8f;	
		}
		else
		{
			difficultyValue = 1.2f;	
		}
		
		bool newTrickPerformed = true;
		
		for (int i = 0;i<tricksPerformed.Count;i++)
		{
			if(moveType.ToString() == (string)tricksPerformed[i])
			{
				newTrickPerformed = false;
				break;
			}
		}
		
		if(newTrickPerformed)
		{
			tricksPerformedValue = 0.2f;
		}
		
		// Whether a trick is new is judged by the move type's name, and the name is added again on
		// every trick.
		tricksPerformed.Add (moveType.ToString());
		
		
		if(isConsecutive)
		{
			if(lastMoveType == MoveType.Advance && moveType == MoveType.Advance)
			{
				consecutiveValue = 0.4f;
			}
			else
			{
				consecutiveValue = 0.2f;
			}
		}
		
		difficultyScore = difficultyScore + difficultyValue + tricksPerformedValue + consecutiveValue;
		
		// Set after scoring, so only a trick within 2 s of this one gets a consecutive bonus; the
		// timer that clears it is restarted on each trick.
		isConsecutive = true;
		CancelInvoke("CancleIsConsecutive");
		Invoke("CancleIsConsecutive" , 2);
		
		lastMoveType = moveType;
	}
	
	void CancleIsConsecutive()
	{
		isConsecutive = false;
	}
	
	internal void OnFoul()
	{
		// A foul wipes out the execution score set by OnJump.
		executionScore = 0f;
	}
	
	internal void OnJump(float jumpFactor)
	{
		float currentVelocityRatio = PlayerSpeedController.instance.currentSpeed / PlayerScript.instance.maxSpeed;
		// With jumpFactor 0.9 and a speed of 7 out of a maximum of 8, the score is 0.9 × 0.875 ×
		// 10 = 7.875, which rounds to one decimal as 7.9.
		executionScore = jumpFactor * currentVelocityRatio * 10;
		
		executionScore = Mathf.Round(executionScore * 10f) / 10f;
	}
	
	internal void OnLandFailure()
	{
		// The penalty is a fixed 0.1 on a failed landing and 0 on a successful one, not a running
		// total.
		paneltyScore = 0.1f;
	}
	
	internal void OnLandSuccess()
	{
		paneltyScore = 0f;
	}
}
