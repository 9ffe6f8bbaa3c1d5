/*
 * Repeatedly moves the object along movementVector. Every movementDuration plus 0.05 seconds, Move
 * snaps it back to the start and begins a fresh iTween MoveTo; the renderer is hidden from Start
 * on.
 */
using UnityEngine;
using System.Collections;

public class MoveToScript : MonoBehaviour {

	
	public iTween.EaseType easeType;
	public Vector3 movementVector;
	public float movementDuration;
	
	
	private Vector3 initialPos;
	private Vector3 finalPos;
	
	
	private void Start () 
	{
		initialPos = transform.position;
		finalPos = transform.position + movementVector;

		InvokeRepeating("Move" , 0 , movementDuration+0.05f);

		renderer.enabled = false;
	}
	
	private void Move ()
	{
		transform.position = initialPos;
		Hashtable ht = new Hashtable();
		ht.Add( "position", finalPos);
		ht.Add( "time", movementDuration);
		ht.Add( "easetype", easeType.ToString());
		iTween.MoveTo( gameObject, ht );
	}
	
}
