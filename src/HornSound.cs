using UnityEngine;

public class HornSound : MonoBehaviour
{
	AudioSource audio;

	// Use this for initialization
	void Start ()
	{
		audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (GameController.isHorning && SplashController.isSoundOpen) {
			audio.loop = true;
			if (!audio.isPlaying) {
				audio.Play();
			}
		} else {
			// Releasing only ends looping, so the clip finishes its current pass instead of
			// cutting off.
			audio.loop = false;
		}
	}
}
