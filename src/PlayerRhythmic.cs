/*
 * Holds the player's crash and stunt state and plays her animations. A stunt button calls
 * PlayAnimation, which scores the trick and sets isDoingStunt. It then schedules OnStuntComplete
 * after the animation's full length and plays the right-move or wrong-move feedback when she is on
 * the indicator. Touching a "Boundary" collider runs FallPlayer, which cancels the stunt, zeroes
 * motion and marks her crashed until GetUp 1.5 s later. StopPlayer waits for any stunt to end
 * before it halts her.
 */
using UnityEngine;

public class PlayerRhythmic : MonoBehaviour 
{
	internal static PlayerRhythmic instance;
	
	/// <summary>
	/// Set in Awake from the child path "Empty/Image", so the prefab must have that hierarchy.
	/// </summary>
	public PackedSprite playerImage;
	internal bool isCrashed;
	internal bool isDoingStunt;
	private Vector3 initialPos;
	
	void Awake()
	{
		instance = this;
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
	}
	
	void Start () 
	{
		initialPos = transform.position;
		InvokeRepeating("CheckForIndicatorColorChange",1.0f, 0.1f);
	}
	
	void CheckForIndicatorColorChange()
	{
	}
    internal void StopPlayer()
    {
        // While a stunt plays, the stop is retried every 0.1 s until OnStuntComplete clears
        // isDoingStunt.
        if (isDoingStunt)
        {
            Invoke("StopPlayer", 0.1f);
            return;
        }

        PlayerMovementRhythmic.instance.currentSpeed = 0;
        playerImage.RevertToStatic();
    }
	
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Boundary")
        {
            FallPlayer();
        }  
    }
	
    void FallPlayer()
    {
        SoundFxManager.instance.playerFallSound.Play();
		RhythmicScoreManager.instance.OnFall();

        // Cancelling the pending completion keeps it from firing over the crash animation, so
        // isDoingStunt is cleared here instead.
        CancelInvoke("OnStuntComplete");
        isDoingStunt = false;

        PlayerMovementRhythmic.instance.currentDirection = Vector2.zero;
        PlayerMovementRhythmic.instance.targetDirection = Vector2.zero;
        PlayerMovementRhythmic.instance.currentSpeed = 0;
        isCrashed = true;

        playerImage.PlayAnim("Crash Landing");

        Invoke("GetUp", 1.5f);
    }

    void GetUp()
    {
        isCrashed = false;
        playerImage.RevertToStatic();
    }

    internal void PlayAnimation(string name)
    {
		if(isDoingStunt)
			return;

		// The animation name must have an integer as its second space-separated word, for example
		// "Stunt 3" gives 3; any other name throws.
		int stuntIndex = int.Parse(name.Split(' ')[1]);

		// Scoring runs before the stunt flag is set, so each accepted button press is scored once.
		RhythmicScoreManager.instance.OnTrickPerfromed(stuntIndex);

		isDoingStunt = true;
		
        playerImage.PlayAnim(name);
		
		// Plays the animation loopCycles + 1 times; for example a 0.5 s animation with loopCycles
		// 1 completes after 1.0 s.
		float duration = playerImage.GetAnim(name).loopCycles + 1;
		float totalDuration = playerImage.GetAnim(name).GetLength() * duration;
		Invoke("OnStuntComplete", totalDuration);

		if(PositionIndicator.instance.isPlayerOnIndicator)
		{
			// Stunt numbers start at 1 and currentStuntIndex starts at 0, so stunt 3 matches index
			// 2.
			if(stuntIndex - 1 == RhythmicGameController.instance.currentStuntIndex)
			{
				SoundFxManager.instance.rhythmicRightMoveSound.Play();
				Instantiate( GamePrefabs.instance.oneShotSparkParticle, transform.position, Quaternion.identity );
				
				if(TutorialRhythmic.instance)
				{
					TutorialRhythmic.instance.OnRightMove();
				}
			}
			else
			{
				SoundFxManager.instance.wrongMoveSound.Play();
				if(TutorialRhythmic.instance)
				{
					TutorialRhythmic.instance.OnWrongMove();
				}
			}
		}
    }

    internal void OnStuntComplete()
    {
        // Reverts to the static frame only when she is standing still; a running player keeps
        // whatever animation is showing.
        if (PlayerMovementRhythmic.instance.currentSpeed == 0)
        {
            playerImage.RevertToStatic();
        }

        // Game end may have arrived mid-stunt, when StopPlayer was waiting, so the stop is done
        // here as well.
        if (Game.gameState == Game.GameState.Finish)
        {
            StopPlayer();
        }

		isDoingStunt = false;
    }
}
