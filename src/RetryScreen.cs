/*
 * Retry confirmation popup that scales up from nothing. Yes forwards to ScoreScreen.YesClicked,
 * while No calls NoClicked, which restores the score screen, and then destroys this popup.
 */
using UnityEngine;

public class RetryScreen : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		transform.position=new Vector3(-40,40,3);
		iTween.Defaults.easeType=iTween.EaseType.easeOutExpo;
		iTween.ScaleFrom(gameObject, Vector3.zero, 1);
	}
	
	void YesButtonClicked(){
		ScoreScreen.instance.YesClicked();
	}
	
	void NoButtonClicked(){
		ScoreScreen.instance.NoClicked();
		Destroy(gameObject);
	}
	
}
