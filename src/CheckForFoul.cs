/*
 * Polls the player's x position every 0.1 seconds, from one second after Start, in vault and
 * beam-balance games; the run heads toward lower x. A player still running once below the Jump End
 * marker is marked foul, polling stops, and whichever score manager exists records the foul and
 * ends the game. In tutorial mode, a running player between Jump End and 2.8 units short of Jump
 * Start freezes time once and shows the jump hint.
 */
using UnityEngine;

public class CheckForFoul : MonoBehaviour {

    internal Transform playerTransform;
    public float jumpEndPos;
    public float jumpStartPos;
    bool isPaused;
    // Use this for initialization
    void Start () {
	    if((Game.gameType == Game.GameType.Vault || Game.gameType == Game.GameType.BeamBalance))
        {
            jumpEndPos = GameObject.Find("Jump End").transform.position.x;
            jumpStartPos = GameObject.Find("Jump Start").transform.position.x;

            InvokeRepeating("CheckForFoul1", 1, 0.1f);
            

        }
	}

    void CheckForFoul1()
    {
        // Below jumpEndPos means the player ran past the whole jump area without jumping.
        if(PlayerScript.instance.transform.position.x < jumpEndPos && PlayerScript.instance.playerState == PlayerScript.PlayerState.Running)
        {
            // Cancelling first keeps later polls from reporting the same foul again.
            CancelInvoke("CheckForFoul1");

            PlayerScript.instance.isFoul = true;
            PlayerSpeedController.instance.justPressed = false;

            if(VaultScoreManager.instance)
            {
                VaultScoreManager.instance.OnFoul();
                VaultGameController.instance.GameIsOver();
            }

            if(BeamBalanceScoreManager.instance)
            {
                BeamBalanceScoreManager.instance.OnFoul();
                BeamBalanceGameController.instance.GameIsOver();
            }

            
           
        }

        if (Game.isTutorialOn == 1)
        {
            if (PlayerScript.instance.transform.position.x < jumpStartPos - 2.8f)
            {
                // isPaused is never cleared, so the tutorial pause fires only once per object.
                if (PlayerScript.instance.transform.position.x > jumpEndPos && PlayerScript.instance.playerState == PlayerScript.PlayerState.Running && !isPaused)
                {
                    isPaused = true;
                    PlayerScript.instance.Paused();
                    Time.timeScale = 0;
                    TutorialScript.instance.ActivateJumpHandIcon();
                }
            }

        }
    }
	

}
