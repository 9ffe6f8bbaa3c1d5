/*
 * Toggles tutorial mode from the in-game Tutorial button and shows which state is active. Turning
 * the tutorial off marks the current event's tutorial as played, saves, shows an alert and
 * restarts shortly after. Turning it on restarts at once so the tutorial runs from the beginning.
 */
using UnityEngine;

public class TutorialButtonScript : MonoBehaviour
{
	public static TutorialButtonScript instance;
	
	public GameObject tutorialOnIndicator1;
	public GameObject tutorialOffIndicator1;
	
	void Awake ()
	{
		instance=this;
	}
	

	void Start () {
	
		// Delayed 0.1 s so the indicators read isTutorialOn after other Start methods, such as
		// TutorialFloor's, may have changed it.
		Invoke("Start1", 0.1f);
		
	}
	
	void Start1 ()
	{
		if(Game.isTutorialOn==1)
		{
			tutorialOnIndicator1.gameObject.SetActive(true);
			tutorialOffIndicator1.gameObject.SetActive(false);
		}
		else
		{
			tutorialOnIndicator1.gameObject.SetActive(false);
			tutorialOffIndicator1.gameObject.SetActive(true);
		}
	}
	
	internal void TutorialButtonClicked ()
	{
		if(Game.isTutorialOn==1)
		{
			Game.isTutorialOn=0;
			
			if(Game.gameType==Game.GameType.BeamBalance)
			{
				// Marking the tutorial as played keeps TutorialFloor.Start from switching it back
				// on for Floor when the level reloads.
				GameBeamBalanceStats.tutorialPlayed=1;
			}
			else if(Game.gameType==Game.GameType.Vault)
			{
				GameVaultStats.tutorialPlayed=1;
			}
			else if(Game.gameType==Game.GameType.Trampoline)
			{
				GameTrampolineStats.tutorialPlayed=1;
			}
			else if(Game.gameType==Game.GameType.Floor)
			{
				GameFloorStats.tutorialPlayed=1;
			}
			else if(Game.gameType==Game.GameType.Rhythmic)
			{
				GameRhythmicStats.tutorialPlayed=1;
			}
			else if(Game.gameType==Game.GameType.UnEvenBar)
			{
				GameUnEvenBarStats.tutorialPlayed=1;
			}
			
			Game.SaveGameSettings();
			
			// Blocks the pause popup until the reload.
			GameUIController.instance.tempRestart=true;
			// Invoke runs on scaled time, so time must be running for Restart to fire.
			Time.timeScale=1;
			
			NativeAlertManager.instance.ShowAlertWindowWithButton("Tutorial Mode Off", "Tutorial mode will now turn off. Tap the \"Tutorial\" button in the upper right if you want to turn tutorial mode back on.", "OK");
			
			Invoke("Restart", 0.1f);
		}
		else
		{
			Game.isTutorialOn=1;
			GameUIController.instance.RestartButtonClicked();
		}
		
		// Saves on both branches; the off branch has already saved once above.
		Game.SaveGameSettings();
	}
	
	void Restart ()
	{
		GameUIController.instance.RestartButtonClicked();
	}
}
