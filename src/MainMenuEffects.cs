/*
 * Plays the menu intro: the background starts at twice its size and shrinks to 9 by 6 over 3 s,
 * while the title rotates in from an offset.
 */
using UnityEngine;

public class MainMenuEffects : MonoBehaviour {
	
	public GameObject background;
	public GameObject title;
	
	void Start () 
	{
		background.transform.localScale = new Vector3(18f, 12f, 0.1f);
		Invoke("Start1",0.1f);
	}
	
	void Start1()
	{
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo(background,new Vector3(9f, 6f, 0.1f),3);
		iTween.RotateFrom(title,new Vector3(90f, 180f, 360f),3);
	}
}
