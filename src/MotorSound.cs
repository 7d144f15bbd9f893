/*
 * Plays the engine loop with a pitch that follows GameController.speedFactor. It does so while
 * sound is on, the engine is started and timeScale is 1, and is muted otherwise. Volume depends on
 * the selected camera.
 */
using UnityEngine;

public class MotorSound : MonoBehaviour
{
	public float minSoundPitch;
	public float maxSoundPitch;
	public float smoothTime;
	public float insideVolume;
	public float outsideVolume;
	public static bool isEngineStarted;
	public static bool isEngineRunning;
	float yVelocity;
	AudioSource audioSource;
	public AudioSource startEngineSound;
	bool isStartEngineSoundPlayed;

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
		audioSource.pitch = minSoundPitch;
	}

	// Update is called once per frame
	void Update ()
	{
		if (SplashController.isSoundOpen && isEngineStarted && Time.timeScale == 1) {
			audioSource.mute = false;
			
			// Maps speed linearly onto the pitch range, with 600 as full scale. For example, min
			// 1, max 2 and speedFactor 300 give 1.5.
			float desirePitch = ((GameController.speedFactor * (maxSoundPitch - minSoundPitch)) / 600) + minSoundPitch;
			float pitch = Mathf.SmoothDamp(audioSource.pitch, desirePitch, ref yVelocity, smoothTime);
			// Only a smoothed pitch strictly inside the range is written to the source.
			if (pitch > minSoundPitch && pitch < maxSoundPitch) {
				audioSource.pitch = pitch;
			} else if (pitch > maxSoundPitch) {
				pitch = Mathf.SmoothDamp(audioSource.pitch, maxSoundPitch, ref yVelocity, smoothTime);
			} else {
				pitch = Mathf.SmoothDamp(audioSource.pitch, minSoundPitch, ref yVelocity, smoothTime);
			}
		} else {
			audioSource.mute = true;
		}
        // Cameras 0 and 2 use insideVolume and all others outsideVolume; this is set even while
        // muted.
        if (GameController.selectedCamera == 2 || GameController.selectedCamera == 0)
        {
            audioSource.volume = insideVolume;
        }
        else
        {
            audioSource.volume = outsideVolume;
        }
    } 
}
