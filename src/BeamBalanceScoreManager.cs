/*
 * Keeps gymnastics-style scores for a round: execution starts at 10, difficulty grows with each
 * trick, and a penalty is set by the landing. OnTrickPerfromed adds a base value for the move
 * type, an originality bonus, and a consecutive bonus for tricks within two seconds of the
 * previous one. Falls, fouls and landing results adjust execution and penalty.
 */
using UnityEngine;
using System.Collections;

public class BeamBalanceScoreManager : MonoBehaviour
{
    public static BeamBalanceScoreManager instance;
		
    internal float executionScore = 10;
    internal float difficultyScore;
    internal float paneltyScore;

    public ArrayList tricksPerformed;
    private bool isConsecutive;
    private MoveType lastMoveType;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        tricksPerformed = new ArrayList();
    }

    internal void OnTrickPerfromed(MoveType moveType, StuntName stuntName)
    {
        float bareValue = 0;
        float originalityValue = 0;
        float consecutiveValue = 0;
        if (moveType == MoveType.Standard)
        {
            bareValue = 0.2f;
        }
        else
        {
            bareValue = 0.4f;
        }
        // The flag stays true only when no earlier entry matches this move type. So the 0.2 bonus
        // goes to the first trick of each MoveType, and stuntName plays no part.
        bool hasDoneBefore = true;
        for (int i = 0; i < tricksPerformed.Count; i++)
        {
            if (moveType.ToString() == (string)tricksPerformed[i])
            {
                hasDoneBefore = false;
                break;
            }
        }
        if (hasDoneBefore)
        {
            originalityValue = 0.2f;
        }
        tricksPerformed.Add(moveType.ToString());
        if (isConsecutive)
        {
            // Two advanced moves in a row earn 0.2, any other consecutive pair 0.1; e.g. a first
            // advanced move scores 0.4 + 0.2 = 0.6.
            if (lastMoveType == MoveType.Advance && moveType == MoveType.Advance)
            {
                consecutiveValue = 0.2f;
            }
            else
            {
                consecutiveValue = 0.1f;
            }
        }
        difficultyScore += bareValue + originalityValue + consecutiveValue;
        isConsecutive = true;
        // Each trick restarts the two-second window in which the next trick counts as consecutive.
        CancelInvoke("CancleIsConsecutive");
        Invoke("CancleIsConsecutive", 2f);
        lastMoveType = moveType;
    }

    void CancleIsConsecutive()
    {
        isConsecutive = false;
    }

    internal void OnFoul()
    {
        // A foul wipes out the whole execution score.
        executionScore = 0;
    }

    internal void OnFall()
    {
        // The integer overload returns 1 to 4, so each fall deducts between 0.1 and 0.4.
        executionScore -= Random.Range(1, 5) / 10f;   
    }

    internal void OnLandFailure()
    {
        paneltyScore = 0.1f;
    }

    internal void OnLandSuccess()
    {
        paneltyScore = 0;
    }
}
