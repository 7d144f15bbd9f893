/*
 * Redraws a stage button every frame. An unlocked stage shows its 1-based number, with the active
 * sprite when selected and the passive one otherwise. A locked stage hides the number and shows
 * the locked sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageScript : MonoBehaviour
{
	public int stageNumber;
	Text text;
	Image image;
	Sprite active, passive, locked;

	// Use this for initialization
	void Start ()
	{
		text = transform.GetChild(0).GetComponent<Text>();
		image = GetComponent<Image>();
		// The sprites are loaded once here and reused in every Update.
		active = Resources.Load<Sprite>("Images/Stage/level-active");
		passive = Resources.Load<Sprite>("Images/Stage/level-passive");
		locked = Resources.Load<Sprite>("Images/Stage/level-locked");
	}

	// Update is called once per frame
	void Update ()
	{
		if (SplashController.stageList.stages [stageNumber].isUnlocked) {
			text.gameObject.SetActive(true);
			text.text = (stageNumber + 1).ToString();
			if (stageNumber == GarageController.selectedStage) {
				image.sprite = active;
			} else {
				image.sprite = passive;
			}
		} else {
			text.gameObject.SetActive(false);
			image.sprite = locked;
		}
	}
}
