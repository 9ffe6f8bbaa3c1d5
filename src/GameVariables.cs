/*
 * Static tuning data: per-player movement values, event durations and targets, and bronze, silver
 * and gold score thresholds for each event.
 */
using UnityEngine;

public class GameVariables : MonoBehaviour
{
    /// <summary>
    /// Each array holds one entry per player, indexed 0–5 like Game.currentPlayerIndex.
    /// </summary>
    public static float[] playersMaxSpeed =             { 10f, 11f, 12f, 13f, 14f , 15f };
    public static float[] playersJumpStrength =         { 5.0f, 5.5f, 6f, 6.5f, 7.5f, 8f };
    public static float[] playersJumpStrengthBeam =     { 6.5f, 7f, 7.5f, 8f, 8.5f , 8.75f};
    public static float kidsModeSpeed = 7f;

    public static int floorDuration = 30;
    public static int rhythmicDuration = 30;
    public static int unEvenBarDuration = 30;
    public static int trampolineTargetJump = 15;
    public static int beamBalanceDuration = 30;

    /// <summary>
    /// Every event uses the same thresholds: bronze from 0, silver from 10, gold from 15.
    /// </summary>
    public static int vaultBronzeScore = 0;
    public static int vaultSilverScore = 10;
    public static int vaultGoldScore = 15;

    public static int beamBalanceBronzeScore = 0;
    public static int beamBalanceSilverScore = 10;
    public static int beamBalanceGoldScore = 15;

    public static int trampolineBronzeScore = 0;
    public static int trampolineSilverScore = 10;
    public static int trampolineGoldScore = 15;

    public static int floorBronzeScore = 0;
    public static int floorSilverScore = 10;
    public static int floorGoldScore = 15;

    public static int rhythmicBronzeScore = 0;
    public static int rhythmicSilverScore = 10;
    public static int rhythmicGoldScore = 15;

    public static int unEvenBarBronzeScore = 0;
    public static int unEvenBarSilverScore = 10;
    public static int unEvenBarGoldScore = 15;

    /// <summary>
    /// Starts from arr[0], so an empty array throws; the first pass compares that element with
    /// itself. For playersMaxSpeed, 10 rises step by step to 15.
    /// </summary>
    internal static float GetMax(float[] arr)
    {
        float max = arr[0];

        for (int i = 0; i < arr.Length; i++)
        {
            if (max < arr[i])
            {
                max = arr[i];
            }
        }

        return max;
    }
}
