/*
 * Shows the end-of-round score popup over a faded background. On the first attempt after a reset,
 * it also shows an interstitial ad half a second later unless everything is unlocked.
 */
using UnityEngine;
using System.Collections;

public class GamePlayGUI : MonoBehaviour {

	public static GamePlayGUI instance;
	public GameObject scorePopupPrefab;
	// Use this for initialization
	void Awake ()
	{
		instance=this;
	}
	
	void Start () {
	}
	
	internal void ShowScoreScreen ()
	{
		FaderScript.instance.FadeInFader();
		Instantiate(scorePopupPrefab, Vector3.zero, Quaternion.identity);
		
		if(GameStatsManager.numberOfAttempts == 1)
		{
			StartCoroutine("WaitToShowAd");
		}
	}
	
	System.Collections.IEnumerator WaitToShowAd ()
	{
		
		// WaitForSeconds uses scaled time, so this delay does not pass while Time.timeScale is 0.
		yield return new WaitForSeconds(0.5f);
		
		if(Game.isEverythingUnlocked!=1)
		{
			TTCommon.Instance.ShowInterstitial("interstitial");
		}
	}
	

	
}
