/*
 * Keeps one GameObject alive across scene loads, and draws a frame-rate label that is refreshed at
 * most twice a second.
 */
using UnityEngine;

public class DoNotDistroy : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

public class FrameCalculator : MonoBehaviour
{
    float fps;
    float m_fps;

    bool upd = true;
    void UpdateFPS()
    {

        upd = true;
        fps = m_fps;
    }

    void Update()
    {
        // This is the rate of the last frame only, so a 0.02 s frame gives 50.
        m_fps = 1f / Time.deltaTime;
    }
    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 30, 20), fps.ToString(), new GUIStyle());

        // The flag allows only one pending Invoke at a time, because OnGUI can run several times
        // per frame.
        if (upd == true)
        {
            upd = false;
            Invoke("UpdateFPS", 0.5f);
        }
    }

}

public class AudioSourceSuspend : MonoBehaviour
{
    private class AudioSourceInfo
    {
        public AudioSource audioSource;
        public bool wasPlaying;
        public float time;
    }

    private AudioSourceInfo[] sourcesToBeResumed;


    void Start ()
	{
	}
	
}
