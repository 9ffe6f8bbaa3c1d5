/*
 * Holds the six event items of the event selection screen, records where each one starts, and can
 * replay an entrance in which they slide back into place. Start must run before BringItemsForward,
 * since the return targets come from itemsInitialPos.
 */
using UnityEngine;
using System.Collections;

public class EventSelectionScreenScript : MonoBehaviour {
	
	public static EventSelectionScreenScript instance;
	public GameObject[] eventItems;
	private Vector3[] itemsInitialPos;
	
	public iTween.EaseType ease;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		Game.isEndlessModeOn = false;
		
		// BringItemsForward reads indices 0 to 5 of this array and of eventItems.
		itemsInitialPos = new Vector3[6];
		for(int i=0; i<eventItems.Length; i++)
		{
			itemsInitialPos[i] = eventItems[i].transform.position;
		}
	}
	
	private void BackButtonClicked ()
	{
		StartCoroutine(PlayerSelectionScreenScript.instance.MoveScrollListToBeginning());
		MainMenuCameraMovement.instance.MoveCameraTo("Player Select Screen");
	}
	
	public IEnumerator BringItemsForward ()
	{
		// This changes iTween's global default ease, so later tweens that set no ease of their own
		// also use it.
		iTween.Defaults.easeType = ease;
		
		// Items 0-2 are moved up 3 units and items 3-5 down 3 units; each pair (0,3), (1,4), (2,5)
		// then tweens back over 1 s, with each pair starting 0.1 s after the one before.
		for(int i=0; i<3; i++)
		{
			eventItems[i].transform.position += new Vector3(0f,3f,0f);
		}
		
		for(int i=3; i<6; i++)
		{
			eventItems[i].transform.position -= new Vector3(0f,3f,0f);
		}
		
		for(int i=0; i<3; i++)
		{
			iTween.MoveTo(eventItems[i].gameObject,itemsInitialPos[i],1);
			iTween.MoveTo(eventItems[i+3].gameObject,itemsInitialPos[i+3],1);
			
			yield return new WaitForSeconds(0.1f);
		}
	}
}
