/*
 * Shows a score as a popup that starts at zero scale, grows 0.1 seconds after BringItForward to a
 * third of the main camera's orthographic size, then a second later detaches from its parent,
 * shrinks and destroys itself.
 */
using UnityEngine;

public class ScorePopupItem : MonoBehaviour {

	public TextMesh myTextMesh;
	float delay = 0.1f;
	
	
	// Use this for initialization
	void Start () {
		transform.localScale = Vector3.zero;
		
		
	}
	
	internal void BringItForward (int score) {
		
		myTextMesh.text = score.ToString ();
		Invoke ("ZoomIn", delay);
	}
	
	void ZoomIn () {
		
		float cameraSize = Camera.main.orthographicSize / 3;
		iTween.ScaleTo (gameObject, new Vector3 (cameraSize, cameraSize, 1), 0.5f);
		Invoke ("ZoomOut", 1);
		
	}
	
	void ZoomOut () {
		transform.parent = null;
		iTween.ScaleTo (gameObject, new Vector3 (0, 0, 0), 0.4f);
		
		Destroy (gameObject, 0.5f);
		
	}
}
