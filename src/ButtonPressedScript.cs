/*
 * Shrinks the clicked object to factor times its starting scale on press and eases it back on
 * release, both over half a second.
 */
using UnityEngine;

public class ButtonPressedScript : MonoBehaviour {
	
	private Vector3 initialScale;
	public float factor = 0.8f;
	
	void Start () {
		// Captured once, so repeated presses always scale relative to the original size rather
		// than compounding.
		initialScale = transform.localScale;
	}
	
	void OnMouseDown () {
		// Sets iTween's shared default easing, which also applies to other iTween calls that don't
		// give their own.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo(gameObject, initialScale*factor, 0.5f);
	}
	
	void OnMouseUp () {
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo(gameObject, initialScale, 0.5f);
	}
}
