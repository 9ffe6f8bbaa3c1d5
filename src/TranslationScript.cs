/*
 * Oscillates the object back and forth along a fixed line through its starting point, at the given
 * angle. Radius grows or shrinks each physics step, reverses at distance, and optionally hides or
 * shows the renderer at each reversal.
 */
using UnityEngine;

public class TranslationScript : MonoBehaviour {
	
	public bool translate;
	public float angle;
	private float radius;
	
	public float speed = 3;
	
	public float distance = 1;
	
	public int direction = -1;
	public bool randomDirection = true;
	
	private Vector2 initialPoint;
	private Transform myTransform;

	public bool startFromBeginning = false;
	private int counter = 0;
	
	void Start () {
		myTransform = transform;
		
		if ( randomDirection && Random.value < 0.5f ) { direction = -direction; }
		
		initialPoint = transform.localPosition;
		
		// Converted to radians and negated, so positive inspector angles run clockwise.
		angle = Mathf.Deg2Rad * angle * -1;
		
		// A second independent coin flip; together with the first, the net chance of a reversed
		// direction is still one half.
		if (randomDirection && Random.value < 0.5) { direction = -direction; }
		// Starts somewhere inside the path so many instances don't move in step.
		radius = Random.Range(0.1f, distance*0.9f);
	}
	
	
	private Vector2 TranslatePoint (Vector2 point) {
		Vector2 translatedPoint;
		
		// The offset depends only on radius and angle; negative radius places the object on the
		// opposite side of the start point.
		translatedPoint.x = radius*( Mathf.Cos(angle) );
		translatedPoint.y = radius*( Mathf.Sin(angle) );
		
		return translatedPoint;
	}
	
	
	void FixedUpdate () {
		if (!translate ) { return; }
		
		// With speed 3 the radius changes by 0.01 per step.
		radius += direction*speed/300;
		if ( Mathf.Abs(radius) >= distance ) { 
			counter++;
			if(startFromBeginning) {
				// Once the renderer is hidden, it is shown again only on a reversal whose count is
				// a multiple of six; a visible renderer is hidden at the next reversal.
				if (!gameObject.renderer.enabled && counter%6==0) {
					gameObject.renderer.enabled = true;
				} else {
					gameObject.renderer.enabled = false;
				}
			} 
			direction = -direction; 
		}
		
		Vector2 point = initialPoint + TranslatePoint(myTransform.localPosition);
		myTransform.localPosition = new Vector3(point.x, point.y, myTransform.localPosition.z);
	}
}
