/*
 * Scores uneven-bar tricks. Each OnTrickPerfromed call adds a difficulty value, a bonus the first
 * time an index appears, and a connection bonus when it follows another trick within two seconds,
 * then checks body angle for an execution deduction and refreshes the GUI. Execution starts at 10
 * and loses a random 0.1 to 0.4 per off-angle trick or per AddToPanelty call.
 */
using UnityEngine;
using System.Collections;

public class UnEvenBarScoreManager : MonoBehaviour
{
	public static UnEvenBarScoreManager instance;
	
	internal float difficultyScore;
	internal float paneltyScore;
	internal float executionScore = 10;
	
	public ArrayList tricksPerformed;
	
	MoveType lastMoveType;
	bool isConsecutive;
	
	//----------------- Unity Functions ---------------//
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		tricksPerformed = new ArrayList ();
		
	}
	
	//------------------ Stunts Callbacks -------------//
	
	internal void OnTrickPerfromed (int stuntIndex)
	{
		float trickValue = GetDifficultyValue (stuntIndex);
		float combinationValue = GetCombinationValue (stuntIndex);
		float consecutivityValue = GetConnectionValue (stuntIndex);
		
		
		// First trick at index 4 adds 0.4 + 0.2 + 0 = 0.6; index 4 again within 2 seconds adds 0.4
		// + 0 + 0.2 = 0.6.
		difficultyScore += trickValue + combinationValue + consecutivityValue;
		CheckForExecutionScore ();
		UnEvenBarGUI.instance.UpdateScoreText ();
		
	}
	
	float GetDifficultyValue (int stuntIndex)
	{
		float trickValue = 0;
		
		if (stuntIndex < 3)
			trickValue = 0.2f;
		else
			trickValue = 0.4f;
		
		return trickValue;
	}
	
	float GetCombinationValue (int stuntIndex)
	{
		float comboValue = 0;
		
		bool freshCombination = true;
		
		for (int i=0; i<tricksPerformed.Count; i++) {
			if ((int)tricksPerformed [i] == stuntIndex) {
				freshCombination = false;
				break;
			}
		}
		
		if (freshCombination)
			comboValue = 0.2f;
		
		// Added after the search, so a trick is never matched against itself; the list grows by
		// one per trick.
		tricksPerformed.Add (stuntIndex);
		
		return comboValue;
	}
	
	float GetConnectionValue (int stuntIndex)
	{
		float consecutivityValue = 0;
		
		MoveType thisMoveType = MoveType.Standard;
		
		if (stuntIndex >= 3)
			thisMoveType = MoveType.Advance;
		
		
		// Advance after advance earns 0.2, any other connected pair 0.1.
		if (isConsecutive) {
			if (lastMoveType == MoveType.Advance && thisMoveType == MoveType.Advance)
				consecutivityValue = 0.2f;
			else
				consecutivityValue = 0.1f;
		}
		
		// The very first trick earns no connection value when lastMoveType still holds
		// MoveType.None.
		if (lastMoveType == MoveType.None)
			consecutivityValue = 0;
		
		// Set after the check, so only a trick within 2 seconds of this one is connected.
		isConsecutive = true;
		// Cancelling first restarts the two-second window from this trick.
		CancelInvoke ("CancleIsConsecutive");
		Invoke ("CancleIsConsecutive", 2);
		
		lastMoveType = thisMoveType;
		
		return consecutivityValue;
	}
	
	void CancleIsConsecutive ()
	{
		isConsecutive = false;
	}
	
	#region Execution Score
	//--------------- Execution Score -------------//
	internal void AddToPanelty ()
	{
		// Random.Range with ints excludes 5, so the deduction is 0.1 to 0.4.
		executionScore -= UnityEngine.Random.Range (1, 5) / 10f;
		paneltyScore += 0.1f;
		
	}
	
	void CheckForExecutionScore ()
	{
		
		float playerAngle = PlayerSpin.instance.transform.localEulerAngles.z;
		float deltaAngle = SpinMeter.instance.deltaAngle;
		// The trick passes when the z angle lies strictly inside 90 plus or minus deltaAngle;
		// deltaAngle 20 accepts 71 to 109.
		float minValue = 90 - deltaAngle;
		float maxValue = 90 + deltaAngle;
		if (playerAngle > minValue && playerAngle < maxValue)
			return;
		
		executionScore -= UnityEngine.Random.Range (1, 5) / 10f;
		
	}
	
	#endregion
}
