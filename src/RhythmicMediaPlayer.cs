/*
 * Controls the dance-to-your-music button. It deactivates itself at start and hides its lock sign
 * if that feature is owned. Until it is owned, a click starts the in-app purchase. When the media
 * player closes having picked at least one item, it stops every AudioSource on objects tagged
 * "Music".
 */
using UnityEngine;

public class RhythmicMediaPlayer : MonoBehaviour 
{
	public static RhythmicMediaPlayer instance;
	
	public GameObject lockSign;
	public GameObject dancePurchaseScreenPrefab;
	public GameObject musicButton;
	
	void Awake()
	{
		instance = this;
	}
	void Start () 
	{
		// The object is deactivated here, so it stays hidden until other code activates it.
		gameObject.SetActive(false);
		if(Game.danceOnMusic == 1)
		{
			lockSign.SetActive(false);
		}
	}
	
	internal void TutorialIsOn()
	{
		transform.localScale = Vector3.zero;
	}
	
	void MusicButtonClicked()
	{
		iTween.PunchScale(musicButton, new Vector3(0.1f,0.1f,0.1f), 1.0f);
		if(Game.danceOnMusic == 0)
		{
			Instantiate(dancePurchaseScreenPrefab, Vector3.zero, Quaternion.identity);
			// An empty string is passed as the purchase's second argument.
			Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(GlobalObject.danceToYourMusicInAppIdentifier), string.Empty);
			return;
		}
	}
	
	void OnMediaPlayerClosed(int count)
	{
		if(count > 0)
		{
			GameObject[] tempGameObjs = GameObject.FindGameObjectsWithTag("Music");
			AudioSource[] audioToStop = new AudioSource[tempGameObjs.Length];
			for(int i = 0; i < tempGameObjs.Length; i++)
			{
				// Every "Music"-tagged object must carry an AudioSource, or Stop throws.
				audioToStop[i] = tempGameObjs[i].GetComponent<AudioSource>();
				audioToStop[i].Stop();
			}
		}
	}
}
