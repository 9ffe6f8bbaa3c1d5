/*
 * Plays the player sprite's stunt animations and switches back to Free Fall after each one's
 * duration. Every Play method cancels a pending Free Fall switch before scheduling its own, so
 * back-to-back stunts fall back only after the last one. The Flip variants also zero the image
 * rotation and spin it one full turn around Z in two iTween steps: a RotateTo 180 whose completion
 * callback on this object starts a RotateTo 360. The sprite is taken from GamePrefabs.playerImage
 * in Start, so these methods need Start to have run first.
 */
using UnityEngine;
using System.Collections;

public class StuntScript : MonoBehaviour {
	
	private PackedSprite playerImage;
	public iTween.EaseType tuckRotationEaseType;
	public float tuckRotationTime = 0.5f;
	
	void Start () {
		
		// Copies the reference once, so a later change to GamePrefabs.playerImage does not reach
		// this component.
		playerImage = GamePrefabs.playerImage;
	}
	
	private float GetAnimationDuration (string animName)
	{
		return playerImage.GetAnim(animName).GetDuration();
	}
	
	internal void PlayTrampolineJumpAnimation ()
	{
		playerImage.PlayAnim("Jump Trampoline");
	}
	
	internal void PlayFreeFallAnimation ()
	{
		// The state check lets a delayed switch fire after the round leaves Playing without
		// replacing the last pose.
		if (Game.gameState == Game.GameState.Playing)
		{
			playerImage.PlayAnim("Free Fall");
		}
	}
	
	internal void PlayRotateAnimation ()
	{
		playerImage.PlayAnim("Rotate");
		// Without this cancel, an earlier stunt's timer could cut this animation short.
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Rotate"));
	}
	
	
	internal void PlayTuckAnimation ()
	{
		playerImage.PlayAnim("Tuck");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Tuck"));
	}
	internal void PlayTuckFlipAnimation ()
	{
		// Starting from zero makes the two tween targets land exactly on half and full turns.
		playerImage.transform.localEulerAngles = new Vector3(0, 0, 0);
		playerImage.PlayAnim("Tuck");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Tuck"));
		
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 180));
		hash.Add("z", 1.0f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		// The callback goes to this object, where HalfRotatedTuck is defined, rather than to the
		// animated image.
		hash.Add("oncomplete", "HalfRotatedTuck");
		hash.Add("oncompletetarget", gameObject);
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	/// <summary>
	/// Second half of the tuck flip, rotating on to 360 to finish the turn; it sets no further
	/// callback.
	/// </summary>
	void HalfRotatedTuck ()
	{
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 360));
		hash.Add("z", 1.0f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	
	internal void PlayTwistAnimation ()
	{
		playerImage.PlayAnim("Twist");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Twist"));
	}
	/// <summary>
	/// Same two-step spin as the tuck flip, but it uses the 0.7 value for z and its own completion
	/// handler.
	/// </summary>
	internal void PlayTwistFlipAnimation ()
	{
		playerImage.transform.localEulerAngles = new Vector3(0, 0, 0);
		playerImage.PlayAnim("Twist");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Twist"));
		
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 180));
		hash.Add("z", 0.7f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		hash.Add("oncomplete", "HalfRotatedTwist");
		hash.Add("oncompletetarget", gameObject);
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	
	/// <summary>
	/// Finishes the twist flip turn with the same 0.7 z value as its first half.
	/// </summary>
	void HalfRotatedTwist ()
	{
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 360));
		hash.Add("z", 0.7f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	
	internal void PlayStretchAnimation ()
	{
		playerImage.PlayAnim("Stretch");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Stretch"));
	}
	/// <summary>
	/// Same two-step spin, chained to HalfRotatedStretch.
	/// </summary>
	internal void PlayStretchFlipAnimation ()
	{
		playerImage.transform.localEulerAngles = new Vector3(0, 0, 0);
		playerImage.PlayAnim("Stretch");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Stretch"));
		
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 180));
		hash.Add("z", 1.0f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		hash.Add("oncomplete", "HalfRotatedStretch");
		hash.Add("oncompletetarget", gameObject);
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	
	/// <summary>
	/// Finishes the stretch flip turn at 360.
	/// </summary>
	void HalfRotatedStretch ()
	{
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 360));
		hash.Add("z", 1.0f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	
	internal void PlayWideLegAnimation ()
	{
		playerImage.PlayAnim("Wide Leg");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Wide Leg"));
	}
	/// <summary>
	/// Same two-step spin, chained to HalfRotatedWideLeg.
	/// </summary>
	internal void PlayWideLegFlipAnimation ()
	{
		playerImage.transform.localEulerAngles = new Vector3(0, 0, 0);
		playerImage.PlayAnim("Wide Leg");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Wide Leg"));
		
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 180));
		hash.Add("z", 1.0f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		hash.Add("oncomplete", "HalfRotatedWideLeg");
		hash.Add("oncompletetarget", gameObject);
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	
	/// <summary>
	/// Finishes the wide-leg flip turn at 360, ending the chain.
	/// </summary>
	void HalfRotatedWideLeg ()
	{
		Hashtable hash = new Hashtable();
		hash.Add("rotation", new Vector3(0, 0, 360));
		hash.Add("z", 1.0f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype", tuckRotationEaseType.ToString());
		
		iTween.RotateTo(playerImage.gameObject, hash);
	}
}
