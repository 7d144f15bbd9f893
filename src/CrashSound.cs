using UnityEngine;

public class CrashSound : MonoBehaviour
{
    AudioSource audioSource;
    static bool isPlaying;
    // Use this for initialization
    void Start ()
	{
        audioSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeScale == 1 && isPlaying && SplashController.isSoundOpen) {
            audioSource.mute = false;
            isPlaying = false;
            audioSource.Play();
		}
	}

	/// <summary>
	/// Only raises a flag. A request made while paused or muted waits, and several requests
	/// collapse into one playback.
	/// </summary>
	public static void Play ()
	{
		isPlaying = true;
	}
}
