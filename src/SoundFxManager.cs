/*
 * Holds the scene's sound-effect AudioSources as inspector fields and registers the last-awoken
 * manager as a static instance for other scripts.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour
{
    public static SoundFxManager instance;

    public AudioSource springBoardSound;
    public AudioSource saddleSound;

    public AudioSource[] normalStuntSounds;
    public AudioSource[] flipStuntSounds;

    public AudioSource landingSound;
    public AudioSource starSound;
    public AudioSource levelClearSound;
    public AudioSource levelFailSound;
    public AudioSource clockTickSound;
    public AudioSource warningBellSound;
    public AudioSource landButtonActiveSound;
    public AudioSource popupChangeSound;
    public AudioSource rhythmicRightMoveSound;
    public AudioSource wrongMoveSound;
    public AudioSource playerFallSound;
    public AudioSource whopSound;
    public AudioSource runSound;
    public AudioSource screenTapSound;
    public AudioSource barGrabSound;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only element 0 of each stunt array is ever played, so an empty array throws and extra
    /// entries go unused.
    /// </summary>
    internal void PlayNormalStuntSound() { normalStuntSounds[0].Play(); }
    internal void PlayFlipStuntSound() { flipStuntSounds[0].Play(); }
}
