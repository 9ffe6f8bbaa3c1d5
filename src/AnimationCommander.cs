/*
 * Turns stunt requests into a pose, a sound and scoring. Every Perform method runs the same chain.
 * ShouldPerformTrick gates it on the sprite being idle and on the current mode's state,
 * StuntScript plays the pose, and SoundFxManager plays a normal or flip sound.
 * AfterAnimationPerformed then reports the move to whichever score managers exist. Awake publishes
 * the component through the static instance, so other scripts can reach it before Start has
 * located the sprite.
 */
using UnityEngine;

public class AnimationCommander : MonoBehaviour {

	public static AnimationCommander instance;

	private StuntScript stuntScript;
	
	internal PackedSprite playerImage;
	
	private int currentTrickPoints;
	
	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		stuntScript = GetComponent<StuntScript>();
		
		// The sprite sits under the child path Empty/Image. PlayLandingAnimation and
		// ShouldPerformTrick both use it, so renaming either child breaks them.
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();


	}
	
	
	internal void PlayLandingAnimation ()
	{
		playerImage.PlayAnim("Landing");
    }
	
	/// <summary>
	/// A trick is refused while any sprite animation is still playing, so tricks cannot overlap.
	/// Vault, beam and trampoline modes also refuse after a crash or a successful landing, and each
	/// needs its own go-ahead: the vault player must be in HasJumpedFromSaddle, while the other two
	/// need their controller's canDoTricks flag. Any other game type allows the trick.
	/// </summary>
	private bool ShouldPerformTrick()
	{
		if(playerImage.IsAnimating())
		{
			print("Cannot Perform Trick - Player Animating");
			return false;
		}
		
		if(Game.gameType == Game.GameType.Vault)
		{
			if(PlayerScript.instance.hasCrashed || PlayerScript.instance.hasLandedSuccessfully || PlayerScript.instance.playerState != PlayerScript.PlayerState.HasJumpedFromSaddle)
			{
				print("Cannot Perform Trick - Vault");
				return false;
			}
			
			return true;
		}
		
		if(Game.gameType == Game.GameType.BeamBalance)
		{
			if(PlayerScript.instance.hasCrashed || PlayerScript.instance.hasLandedSuccessfully || BeamBalanceGameController.canDoTricks == false)
			{
				return false;
			}
			
			return true;
		}
		
		if(Game.gameType == Game.GameType.Trampoline)
		{
			if(PlayerScript.instance.hasCrashed || PlayerScript.instance.hasLandedSuccessfully ||  TrampolineGameController.canDoTricks == false)
			{
				print("Cannot Perform Trick - Trampoline");
				print(TrampolineGameController.canDoTricks);
				return false;
			}
			
			return true;
		}
		
		
		return true;
	}
	
	internal void PerformRotateStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayRotateAnimation();
		SoundFxManager.instance.PlayNormalStuntSound();
		
		AfterAnimationPerformed( MoveType.Standard , StuntName.Rotate );
	}
	
	internal void PerformTuckStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTuckAnimation();
		SoundFxManager.instance.PlayNormalStuntSound();
		
		AfterAnimationPerformed( MoveType.Standard , StuntName.Tuck );
	}
	
	/// <summary>
	/// Flip variants are scored as Advance moves and use the flip sound, while the plain poses are
	/// Standard.
	/// </summary>
	internal void PerformTuckFlipStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTuckFlipAnimation();
		SoundFxManager.instance.PlayFlipStuntSound();
		
		AfterAnimationPerformed( MoveType.Advance , StuntName.TuckFlip );
	}
	
	internal void PerformTwistStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTwistAnimation();
		SoundFxManager.instance.PlayNormalStuntSound();
		
		
		AfterAnimationPerformed( MoveType.Standard , StuntName.Twist );
	}
	
	internal void PerformTwistFlipStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTwistFlipAnimation();
		SoundFxManager.instance.PlayFlipStuntSound();
		
		AfterAnimationPerformed( MoveType.Advance , StuntName.TwistFlip );
	}
	
	internal void PerformStretchStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayStretchAnimation();
		SoundFxManager.instance.PlayNormalStuntSound();
		
		AfterAnimationPerformed( MoveType.Standard , StuntName.Stretch );
	}
	
	internal void PerformStretchFlipStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayStretchFlipAnimation();
		SoundFxManager.instance.PlayFlipStuntSound();
		
		AfterAnimationPerformed( MoveType.Advance , StuntName.StretchFlip );
	}
	
	internal void PerformWideLegStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayWideLegAnimation();
		SoundFxManager.instance.PlayNormalStuntSound();
		
		AfterAnimationPerformed( MoveType.Standard , StuntName.WideLegs );
	}
	
	internal void PerformWideLegFlipStunt()
	{
		if(false == ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayWideLegFlipAnimation();
		SoundFxManager.instance.PlayFlipStuntSound();
		
		AfterAnimationPerformed( MoveType.Advance , StuntName.WideLegFlip );
	}
	
	/// <summary>
	/// Every score manager that currently exists is told, not only the one for the active mode.
	/// Each call is guarded by its own instance check.
	/// </summary>
	private void AfterAnimationPerformed(MoveType type , StuntName stuntName)
	{
		if(VaultScoreManager.instance)
		{
			VaultScoreManager.instance.OnTrickPerfromed(type , stuntName);
		}
		if(BeamBalanceScoreManager.instance)
		{
			BeamBalanceScoreManager.instance.OnTrickPerfromed(type , stuntName);
		}
		if(TrampolineScoreManager.instance)
		{
			TrampolineScoreManager.instance.OnTrickPerfromed(type , stuntName);
		}
		
		// In trampoline mode each trick gives the body a random impulse of up to 0.8 on both x and
		// y, so the jumper drifts.
		if(Game.gameType == Game.GameType.Trampoline)
		{
			rigidbody.AddForce(new Vector3( Random.Range(-0.8f ,0.8f) , Random.Range(-0.8f  , 0.8f) ) , ForceMode.Impulse);
		}  
		
		
		// The star sound and spark come 0.2 seconds later through TrickPerformed, which is invoked
		// by name, so renaming that method silently stops them.
		Invoke("TrickPerformed" , 0.2f);

		// Instability rises by 0.2 per trick in every mode, not only beam balance.
		BeamBalanceGameController.instability += 0.2f;
	}
	
	private void TrickPerformed()
	{
		SoundFxManager.instance.starSound.Play();
		
		Instantiate(GamePrefabs.instance.oneShotSparkParticle , transform.position , Quaternion.identity);
	}
}
