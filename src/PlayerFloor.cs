/*
 * Tracks whether the player is doing a stunt or has crashed. A stunt scores itself, plays its
 * named animation and clears isDoingStunt after the animation's length. Touching a Boundary
 * trigger stops the player when perfect stop is unlocked; otherwise it causes a fall that puts the
 * player back at the start position 1.5 seconds later.
 */
using UnityEngine;

public class PlayerFloor : MonoBehaviour 
{
	internal static PlayerFloor instance;
	
	internal PackedSprite playerImage;

	internal bool isCrashed;
	internal bool isDoingStunt;
	
	Vector3 initialPos;
	
	void Awake ()
	{
		instance = this;
		
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
	}
	
	void Start ()
	{
		initialPos = transform.position;
	}
	
	internal void StopPlayer ()
	{
		if (isDoingStunt)
		{
			// StopPlayer re-invokes itself every 0.1 seconds until the running stunt ends, so a
			// stop never cuts a stunt animation short.
			Invoke("StopPlayer", 0.1f);
			return;
		}
		
		PlayerMovementFloor.instance.currentSpeed = 0;

		playerImage.RevertToStatic();
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Boundary")
		{
			if (GameFloorStats.perfectStop == 1)
			{
				StopPlayer();
			}
			else
			{
				FallPlayer();
			}
		}
	}
	
	void FallPlayer ()
	{
		SoundFxManager.instance.playerFallSound.Play();
		
		FloorScoreManager.instance.OnFall();
		// The pending stunt completion and stop are cancelled so they cannot revert the crash pose.
		CancelInvoke("OnStuntComplete");
		CancelInvoke("StopPlayer");
		isDoingStunt = false;
		PlayerMovementFloor.instance.currentDirection = Vector2.zero;
		PlayerMovementFloor.instance.targetDirection = Vector2.zero;
		PlayerMovementFloor.instance.currentSpeed = 0;
		
		isCrashed = true;
		playerImage.PlayAnim("Crash Landing");
		Invoke ("GetUp", 1.5f);
	}
	
	void GetUp ()
	{
		isCrashed = false;
		playerImage.RevertToStatic();
		transform.position = initialPos;
		// Resets the facing to the 180-degree flipped orientation, whatever direction the player
		// last ran.
		playerImage.transform.parent.localEulerAngles = new Vector3(0, 180, 0);
	}
	
	internal void PlayAnimation (string name)
	{
		if (isDoingStunt) return;
		
		// The stunt index is the second space-separated word of the animation name; a name such as
		// "Stunt 7" scores index 7.
		FloorScoreManager.instance.OnTrickPerfromed(int.Parse(name.Split(' ')[1]));
		isDoingStunt = true;
		playerImage.PlayAnim(name);
		Invoke("OnStuntComplete", playerImage.GetAnim(name).GetLength());
		
		Instantiate(GamePrefabs.instance.oneShotSparkParticle, transform.position, Quaternion.identity);
		SoundFxManager.instance.starSound.Play();
	}
	
	internal void OnStuntComplete ()
	{
		if (PlayerMovementFloor.instance.currentSpeed == 0)
		{
			playerImage.RevertToStatic();
		}
		if (Game.gameState == Game.GameState.Finish)
		{
			// If the round ended mid-stunt, the stop deferred by StopPlayer is completed here.
			StopPlayer();
		}
		isDoingStunt = false;
	}
}
