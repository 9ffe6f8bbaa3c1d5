/*
 * Keeps the sound and music on/off flags, saves them in PlayerPrefs and applies them to the
 * scene's audio. The sound flag mutes or unmutes every AudioSource that has a clip. The music flag
 * then sets the mute of the sources on "Music"-tagged objects. Start loads both flags, collects
 * the music sources, applies the flags and refreshes the toggle buttons and labels. The click
 * handlers and the Mute/UnMute methods change a flag, reapply it and store it. They rely on the
 * music list built in Start.
 */
using UnityEngine;

public class AudioSettings : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last AudioSettings to wake in a scene is the one other code reaches.
    /// </summary>
    public static AudioSettings instance;

    /// <summary>
    /// Null until Start runs, so every method that loops over it throws if called before Start.
    /// </summary>
    AudioSource[] musics;

    public UIStateToggleBtn soundButton;
    public UIStateToggleBtn musicButton;

    public TextMesh soundText;
    public TextMesh musicText;

    //////////////////////////////////////////////////
    void Awake()
    {
        instance = this;
    }

    //////////////////////////////////////////////////
    internal static int soundStatus = 1;
    internal static int musicStatus = 1;

    //////////////////////////////////////////////////
    void Start()
    {
        soundStatus = PlayerPrefs.GetInt("Sound Status", soundStatus);
        musicStatus = PlayerPrefs.GetInt("Music Status", musicStatus);

        // Each tagged object needs an AudioSource; one without it leaves a null entry, and the
        // mute on the next lines throws.
        GameObject[] tempObj = GameObject.FindGameObjectsWithTag("Music");

        int count = tempObj.Length;

        musics = new AudioSource[count];

        for (int i = 0; i < count; i++)
        {
            musics[i] = tempObj[i].GetComponent<AudioSource>();
            // Muted at once so no music plays before the saved flags are applied below.
            musics[i].mute = true;
        }

        SetInitialSoundSettings();

        SetButtonStates();
        
        // The same refresh runs again about 0.01 seconds later, on a later frame.
        Invoke("SetButtonStates", 0.01f);
    }

    void SetButtonTexts()
    {
        if(soundText == null || musicText == null)
        {
            return;
        }

        if (soundStatus == 0)
        {
            soundText.text = "Sound Off";
        }
        else
        {
            soundText.text = "Sound On";
        }

        if (musicStatus == 0)
        {
            musicText.text = "Music Off";
        }
        else
        {
            musicText.text = "Music On";
        }
    }

    /// <summary>
    /// Button state index 1 shows "off" and 0 shows "on". The labels are still updated when the
    /// buttons are unassigned.
    /// </summary>
    void SetButtonStates()
    {
        SetButtonTexts();

        if(soundButton == null || musicButton == null)
        {
            return;
        }

        if (soundStatus == 0)
        {
            soundButton.SetState(1);
        }
        else
        {
            soundButton.SetState(0);
        }

        if (musicStatus == 0)
        {
            musicButton.SetState(1);
        }
        else
        {
            musicButton.SetState(0);
        }
    }

    /// <summary>
    /// The order matters. SetSoundSettings also reaches the music sources, since they have clips,
    /// and the loop then sets them by the music flag alone. So music can stay audible with sound
    /// off.
    /// </summary>
    void SetInitialSoundSettings()
    {
        SetSoundSettings();

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }
    }
    //////////////////////////////////////////////////
    internal void MusicONOFFButtonClicked()
    {
        if (musicStatus == 1)
        {
            Game.soundStatus = 0;
            musicStatus = 0;
        }
        else
        {
            Game.soundStatus = 1;
            musicStatus = 1;
        }

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }

        SetButtonStates();
        PlayerPrefs.SetInt("Music Status", musicStatus);
    }

    //////////////////////////////////////////////////
    internal void SoundONOFFButtonClicked()
    {
        if (soundStatus == 1)
        {
            soundStatus = 0;
        }
        else
        {
            soundStatus = 1;
        }

        // SetSoundSettings sets the mute of the music sources too, so the loop below puts them
        // back under the music flag.
        SetSoundSettings();

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }

        PlayerPrefs.SetInt("Sound Status", soundStatus);

        SetButtonStates();

    }

    //////////////////////////////////////////////////
    internal static void SetSoundSettings()
    {
        // Covers only sources that exist at call time; sources created later keep their own mute.
        // Sources with no clip are skipped.
        AudioSource[] sources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
        for (int i = 0; i < sources.Length; i++)
        {
            if (!sources[i].clip)
            {
                continue;
            }

            if (soundStatus == 0)
            {
                sources[i].mute = true;
            }
            else
            {
                sources[i].mute = false;
            }

        }
    }

    //////////////////////////////////////////////////
    public void MuteMusic()
    {
        if (musicStatus == 1)
        {
            musicStatus = 0;
        }
        else
        {
            return;
        }

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }

        PlayerPrefs.SetInt("Music Status", musicStatus);
    }

    //////////////////////////////////////////////////
    public void MuteSound()
    {
        if (soundStatus == 1)
        {
            soundStatus = 0;
        }
        else
        {
            return;
        }

        SetSoundSettings();

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }

        PlayerPrefs.SetInt("Sound Status", soundStatus);
    }

    //////////////////////////////////////////////////
    public void UnMuteMusic()
    {
        if (musicStatus == 1)
        {
            return;
        }
        
        musicStatus = 1;

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }

        PlayerPrefs.SetInt("Music Status", musicStatus);
    }

    //////////////////////////////////////////////////
    public void UnMuteSound()
    {
        if (soundStatus == 1)
        {
            return;
        }

        soundStatus = 1;

        SetSoundSettings();

        for (int i = 0; i < musics.Length; i++)
        {
            if (musicStatus == 0)
            {
                musics[i].mute = true;
            }
            else
            {
                musics[i].mute = false;
            }
        }

        PlayerPrefs.SetInt("Sound Status", soundStatus);
    }
}
