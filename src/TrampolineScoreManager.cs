/*
 * Accumulates trampoline judging scores as gameplay reports events: each trick adds to
 * difficultyScore, each jump height recomputes executionScore from the running average, and each
 * failed landing adds 0.1 to the penalty.
 */
using UnityEngine;
using System.Collections;

public class TrampolineScoreManager : MonoBehaviour 
{
	public static TrampolineScoreManager			instance;
	
	internal float									difficultyScore;
	public float									executionScore;
	internal float									paneltyScore;
	
	
	public ArrayList								tricksPerformed;
	
	bool											isConsecutive;
	
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		tricksPerformed 		= new ArrayList();
	}
	
	
	MoveType										lastMoveType;
	
	internal void OnTrickPerfromed(MoveType moveType, StuntName stuntName)
	{
		float basicValue = 0;
		float repetationValue = 0;
		float consectiveValue = 0;
		
		if(moveType ==  MoveType.Standard)
		{
			basicValue = 0.2f;
		}
		else
		{
			basicValue = 0.4f;
		}
		
		
		bool isNew = true;
		
		for(int i=0; i<tricksPerformed.Count; i++)
		{
			// The list stores move-type names, so novelty is judged per move type rather than per
			// stunt.
			if(moveType.ToString() == (string)tricksPerformed[i])
			{
				isNew = false;
				break;
			}
			
		}
		
		if(isNew)
			repetationValue = 0.2f;
		
		
		tricksPerformed.Add(moveType.ToString());
		
		
		// count the consective wigh which consective value will be added
		if(isConsecutive)
		{
			if(lastMoveType == MoveType.Advance && moveType == MoveType.Advance)
			{
				consectiveValue = 0.2f;
			}
			else
			{
				consectiveValue = 0.1f;
			}
		}
		
		// Example: a standard trick whose type is not yet in the list, within 2 s of a previous
		// trick, scores 0.2 + 0.2 + 0.1 = 0.5.
		difficultyScore += basicValue + repetationValue + consectiveValue;
		
		isConsecutive = true;
		CancelInvoke("CancleIsConsecutive");
		// Each trick restarts the 2-second window, so a chain stays consecutive while gaps are
		// shorter than 2 s.
		Invoke("CancleIsConsecutive", 2);
		
		lastMoveType  = moveType;
	}
	
	void CancleIsConsecutive()
	{
		isConsecutive = false;
	}
	
	internal void OnFoul()
	{
		executionScore = 0;
	}
			
	
	
	float totalHeightSum;
	
	int count;
	
	float averageHeight;
	
	internal void OnJump(float height)
	{
		count++;
		
		totalHeightSum += height;
		
		averageHeight = totalHeightSum / count;
		
		// Example: heights 0.3 and 0.5 average 0.4, giving 10 - 4 = 6.0; averages above 1 make the
		// score negative.
		executionScore = 10 -  averageHeight *10;
		
		executionScore = Mathf.Round(executionScore * 10 ) / 10;
	}
	
	internal void OnLandFailure()
	{
		paneltyScore += 0.1f;
	}
		
	internal void OnLandSuccess()
	{
	}

}
