/*
 * When a scene wakes, it registers itself as the shared instance and sets Game.gameType from the
 * scene name for the vault, trampoline and beam scenes. For those three types it spawns the
 * selected player's prefab and keeps its image sprite in a static field. Other scenes keep
 * whatever gameType was set before.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    public GameObject[] playerPrefabs;

    public static PackedSprite playerImage;
    public static GamePrefabs instance;

    public GameObject oneShotSparkParticle;
    public GameObject oneShotSparkParticleGUI;
    public GameObject GUISparkParticle;

    //////////////////////////////////////////////////
    void Awake()
    {
        instance = this;

        if (Application.loadedLevelName == "Spring Board")
        {
            Game.gameType = Game.GameType.Vault;
        }

        if (Application.loadedLevelName == "Trampoline")
        {
            Game.gameType = Game.GameType.Trampoline;
        }

        if (Application.loadedLevelName == "Beam Balance")
        {
            Game.gameType = Game.GameType.BeamBalance;
        }

        if (Game.gameType == Game.GameType.BeamBalance || Game.gameType == Game.GameType.Trampoline || Game.gameType == Game.GameType.Vault)
        {
            // Game.currentPlayerIndex must be a valid index into playerPrefabs.
            GameObject playerGO = (GameObject) Instantiate(playerPrefabs[Game.currentPlayerIndex], Vector3.zero, Quaternion.identity);

            // The prefab must contain the child path Empty/Image with a PackedSprite, or FindChild
            // returns null and this line throws.
            playerImage = playerGO.transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();

            playerGO.name = "Player";
        }
    }
}
