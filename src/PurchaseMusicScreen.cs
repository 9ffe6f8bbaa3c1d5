/*
 * Music purchase popup. On start it animates in and, during play, pauses whichever Rhythmic or
 * Floor timer exists. Buying starts the Unibiller purchase, and closing resumes those timers; both
 * destroy the popup after 0.2 seconds.
 */
using UnityEngine;

public class PurchaseMusicScreen : MonoBehaviour {

	public static PurchaseMusicScreen instance;

	void Awake(){
		instance=this;
	}

	// Use this for initialization
	void Start () {
		transform.position=new Vector3(-40,40,3);
		iTween.Defaults.easeType=iTween.EaseType.easeOutExpo;
		iTween.ScaleFrom(gameObject, new Vector3(2,2,2), 1);

		if(Game.gameState==Game.GameState.Playing){
			// Unity objects convert to false when absent, so a timer manager that is not in the
			// current scene is simply skipped.
			if(RhythmicTimeManager.instance){
				RhythmicTimeManager.instance.StopUpdatingTime();
			}
			if(FloorTimeManager.instance){
				FloorTimeManager.instance.StopUpdatingTime();
			}
		}
	
	}
	
	void BuyButtonClicked(){
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.danceToYourMusicInAppIdentifier), string.Empty );
		// The short delay lets the button's own click handling finish before the popup is removed.
		Destroy(gameObject,0.2f);
	}
	
	internal void CloseButtonClicked(){
		if(Game.gameState==Game.GameState.Playing){
			if(RhythmicTimeManager.instance){
				RhythmicTimeManager.instance.StartUpdatingTime();
			}
			if(FloorTimeManager.instance){
				FloorTimeManager.instance.StartUpdatingTime();
			}
		}
		Destroy(gameObject,0.2f);
	}

}
