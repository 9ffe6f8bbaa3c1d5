/*
 * Runs the in-app store screen. AddIAPSItems replaces the scroll list's entries with one per
 * purchase type and slides the list in from the right. RefreshStore asks every entry to recheck
 * its bought state. The Next button moves the scroll position one item further, and Update eases
 * toward it each frame. The static instance and BuyAllButton let other scripts reach the screen
 * directly.
 */
using UnityEngine;

public class StoreScript : MonoBehaviour
{
	
	public static StoreScript instance;
	
	public StoreType currentStoreType;
	public UIScrollList itemScrollList;
	AudioSource buttonAudio;
	
	
	public GameObject vaultStoreItemPrefab;
	public GameObject trampolineStoreItemPrefab;
	public GameObject beamBalanceStoreItemPrefab;
	public GameObject floorStoreItemPrefab;
	public GameObject rhythmicStoreItemPrefab;
	public GameObject barStoreItemPrefab;
	
	public InAppType[] vaultInAppType;
	public InAppType[] trampolineInAppType;
	public InAppType[] beamBalanceInAppType;
	public InAppType[] floorInAppType;
	public InAppType[] rhythmicInAppType;
	public InAppType[] barInAppType;
	
	public static GameObject BuyAllButton;
	
	internal GameObject[] storeItemArray;
	Vector3 scrollListInitialPos;
	
	bool doScroll = false;
	float targetScrollPos;
	
	void Awake ()
	{
		scrollListInitialPos = itemScrollList.transform.position;
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		buttonAudio = GameObject.Find ("Button Tap Sound").GetComponent<AudioSource> ();
		
		if (Game.isEverythingUnlocked == 1) {
			BuyAllButton.renderer.enabled = false;
			BuyAllButton.collider.enabled = false;
		}
	}
	
	void DestroyPreviousItems ()
	{
		if (storeItemArray != null) {
			for (int i = 0; i < storeItemArray.Length; i++) {
				// Index 0 is removed once per stored item, so n passes empty the list from the
				// front whatever its order.
				itemScrollList.RemoveItem (0, true);
				Destroy (storeItemArray [i]);
			}
		}
	}
	
	internal void AddIAPSItems (GameObject iAPPrefab, StoreType type, InAppType[] inappTypes)
	{
		currentStoreType = type;
		// Old entries must be cleared before storeItemArray is replaced, or their references would
		// be lost.
		DestroyPreviousItems ();
		
		storeItemArray = new GameObject[inappTypes.Length];
		
		
		UIListItem item;
		int arrayLength = 0;
		
		arrayLength = inappTypes.Length;
		
		for (int i = 0; i < arrayLength; i++) {
			item = (UIListItem)itemScrollList.CreateItem (iAPPrefab, "Level1");
			item.soundOnClick = buttonAudio;
			storeItemArray [i] = item.gameObject;
			// Each entry's index i chooses its texture, so entries must be created in the same
			// order as the texture array.
			item.transform.FindChild ("StoreItemScript").GetComponent<StoreItemScript> ()
				.ApplySettings (i, type, inappTypes [i]);
		}
		
		// The list starts 5 units to the right and tweens back to its saved position over 1
		// second.
		itemScrollList.transform.position = scrollListInitialPos + new Vector3 (5, 0, 0);
		iTween.MoveTo (itemScrollList.gameObject, scrollListInitialPos, 1);
	}
	
	internal void RefreshStore ()
	{
		// Before any items are added there is nothing to refresh.
		if (storeItemArray == null)
			return;
		
		if (Game.isEverythingUnlocked == 1) {
			BuyAllButton.renderer.enabled = false;
			BuyAllButton.collider.enabled = false;
		}	
		
		for (int i = 0; i < storeItemArray.Length; i++) {
			storeItemArray [i].transform.FindChild ("StoreItemScript").GetComponent<StoreItemScript> ().Refresh ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (doScroll)
			itemScrollList.ScrollListTo (Mathf.Lerp (itemScrollList.ScrollPosition, 
			                    targetScrollPos, 
			                    5 * Time.deltaTime));
		
		if (Mathf.Abs (itemScrollList.ScrollPosition - targetScrollPos) < 0.02f)
			doScroll = false;
	}
	
	void NextButtonClicked ()
	{
		// Scroll position runs from 0 to 1, so one step is 1/(n-1). With 5 items each click adds
		// 0.25. With one item the step is infinite, and the Min below clamps it to 1.
		targetScrollPos = itemScrollList.ScrollPosition + 1f / (storeItemArray.Length - 1);
		targetScrollPos = Mathf.Min (1, targetScrollPos);
		
		doScroll = true;
	}
}
