/*
 * Plays the reverse sound once each time reverse is engaged, as long as the engine is started,
 * sound is on and the game is unpaused.
 */
using UnityEngine;

public class ReverseSound : MonoBehaviour
{
	AudioSource audioSource;
    static bool isPlaying;
    bool isStarted;
	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeScale == 1 && GameController.isTransmissionR && SplashController.isSoundOpen && MotorSound.isEngineStarted) {
            // isStarted latches so that Play runs only on entry, not every frame. The else branch
            // clears it, so the next engagement plays again.
            if (!isStarted)
            {
                isStarted = true;
                // Bus 1 and the interior cameras 0 and 2 get a quiet 0.002; all other cases get
                // 0.1.
                if (GarageController.selectedBus == 1)
                {
                    audioSource.volume = 0.002f;
                }
                else if (GameController.selectedCamera == 2 || GameController.selectedCamera == 0)
                {
                    audioSource.volume = 0.002f;
                }
                else
                {
                    audioSource.volume = 0.1f;
                }
                audioSource.Play();
            }
		} else {
            audioSource.volume = 0;
            isStarted = false;
		}
	}
}
