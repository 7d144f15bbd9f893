using UnityEngine;

public class BrakeSound : MonoBehaviour
{
    AudioSource audioSource;
    static bool isPlaying;
	// Use this for initialization
	void Start ()
	{
        // Drops any request left over from a previous scene, since statics outlive scene loads.
        isPlaying = false;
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
	/// Only raises a flag. The sound plays on a later Update once time scale is 1 and sound is on,
	/// and repeated calls meanwhile play it once.
	/// </summary>
	public static void Play ()
	{
		isPlaying = true;
	}
}
