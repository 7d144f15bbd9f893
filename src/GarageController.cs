/*
 * Runs the garage scene: bus selection, the stage picker and the settings toggles. Choices go into
 * static fields that outlive the scene load and are read by the gameplay scripts. Settings are
 * stored through SplashController's static setters. Labels are refreshed from TextUtil every
 * frame, so a language change shows at once, and the stage panel slides a level container between
 * three pages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GarageController : MonoBehaviour
{

	public Camera camera;
	public Transform stagePanel;
	public Transform busSelectPanel;
	public Transform exitPanel;
	public Transform settingsPanel;
	public Transform languagePanel;
	public float smoothTime = 0.3f;
	public GameObject levelContainer, garageObj;
	public Text levelTitle,
				garageTitle,
				stageBtnTxt,
				selectBusTxt,
				playTxt;
	public Image soundBtn, musicBtn, languageBtn;
	public AudioSource menuMusic, lockedSound;
	public GameObject fadeScreen;
	public GameObject[] busses;
	/// <summary>
	/// Read in the Game scene to pick material slots and finish-zone sizes. Next and Previous keep
	/// it within 0 to 4.
	/// </summary>
	public static int selectedBus;
	public static int selectedLevel;
	public static int selectedStage;
	/// <summary>
	/// When this is set, Start opens the stage panel directly instead of the bus view.
	/// </summary>
	public static bool isNextStage;

	Vector3 velocityBusSelect = Vector3.zero;
	Vector3 velocityStage = Vector3.zero;
	Vector3 targetCameraPos;
	Vector3 targetLevelContainerPos;
	bool isStageMenu;
	bool isStageMenuAnimationLocked;

	// Use this for initialization
	void Start ()
	{
		// Restores normal time in case timeScale was changed before this scene loaded.
		Time.timeScale = 1;

		fadeScreen.SetActive(false);
		ShowSelectedBus();
		GetMusicSetting();
		GetSoundSetting();

		SetLanguage(SplashController.langIndex);

		isStageMenuAnimationLocked = true;

		// The starting target matches the current level's page. Update moves the container only
		// while the stage menu is open.
		targetLevelContainerPos = new Vector3(getCurrentLevelXPos(selectedLevel), levelContainer.transform.localPosition.y, levelContainer.transform.localPosition.z);

		if (isNextStage) {
			LevelPanel(true);
		}
		playTxt.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isStageMenu){
			levelContainer.transform.localPosition = Vector3.SmoothDamp(levelContainer.transform.localPosition, targetLevelContainerPos, ref velocityStage, smoothTime);
		}
        // Levels are stored from 0 but shown from 1.
        levelTitle.text = TextUtil.instance.get(24) + (selectedLevel + 1);
        garageTitle.text = TextUtil.instance.get(2);
        stageBtnTxt.text = TextUtil.instance.get(3);
        selectBusTxt.text = TextUtil.instance.get(4);
        playTxt.text = TextUtil.instance.get(5);
	}

	public void Next ()
	{
		if (selectedBus != 4) {
			selectedBus++;
			ShowSelectedBus();
		}
	}

	public void Previous ()
	{
		if (selectedBus != 0) {
			selectedBus--;
			ShowSelectedBus();
		}
	}

	void ShowSelectedBus ()
	{
		// Hides every model, then shows the selected one, so only that bus stays visible.
		for (int i = 0; i < busses.Length; i++) {
			busses [i].SetActive(false);
		}
		busses [selectedBus].SetActive(true);
	}

	public void LevelPanel (bool isOpen)
	{
		if (isOpen) {
			isStageMenu = true;
			stagePanel.gameObject.SetActive(true);
			busSelectPanel.gameObject.SetActive(false);
			garageObj.SetActive(false);
			// Jumps to the highest unlocked stage and its level page.
			GetLastStage();
		} else {
			isStageMenu = false;
			stagePanel.gameObject.SetActive(false);
			busSelectPanel.gameObject.SetActive(true);
			garageObj.SetActive(true);
		}
	}

	public void ChangeLevel (bool isNext)
	{
		if (isNext) {
			if (selectedLevel != 2) {
				selectedLevel++;
				targetLevelContainerPos = new Vector3(getCurrentLevelXPos(selectedLevel), targetLevelContainerPos.y, targetLevelContainerPos.z);
			}
		} else {
			if (selectedLevel != 0) {
				selectedLevel--;
				targetLevelContainerPos = new Vector3(getCurrentLevelXPos(selectedLevel), targetLevelContainerPos.y, targetLevelContainerPos.z);
			}
		}

	}

	int getCurrentLevelXPos (int index)
	{
		// Pages are 650 units apart, so level 1 slides the container to x -650 and level 2 to
		// -1300. Unknown indices fall back to 0.
		switch (index) {
			case 0:
				return 0;
			case 1:
				return -650;
			case 2:
				return -1300;
			default:
				return 0;
		}
	}

	void GetLastStage ()
	{
		// Leaves selectedStage at the last unlocked index, for example 14 when stages 0 to 14 are
		// unlocked. If no stage is unlocked, it keeps its old value.
		for (int i = 0; i < SplashController.stageList.stages.Length; i++) {
			if (SplashController.stageList.stages [i].isUnlocked) {
				selectedStage = i;
			}
		}
		SelectStage(selectedStage);
		isStageMenuAnimationLocked = false;
		int level;
		// Ten stages per level: 0 to 9 give level 0, 10 to 19 give level 1, and 20 and up give
		// level 2. So stage 14 opens page 1 at x -650.
		if (selectedStage < 10) {
			level = 0;
		} else if (selectedStage >= 10 && selectedStage < 20) {
			level = 1;
		} else {
			level = 2;
		}
		selectedLevel = level;
		targetLevelContainerPos = new Vector3(getCurrentLevelXPos(level), targetLevelContainerPos.y, targetLevelContainerPos.z);
		// Snaps the container into place and sets the target to the same spot, so no slide plays
		// when the panel opens.
		levelContainer.transform.localPosition = new Vector3(getCurrentLevelXPos(level), levelContainer.transform.localPosition.y, levelContainer.transform.localPosition.z);
	}

	/// <summary>
	/// The parameter hides the static field, which is why the assignment is class-qualified.
	/// Picking a locked stage only plays a sound and leaves the selection unchanged.
	/// </summary>
	public void SelectStage (int selectedStage)
	{
		if (SplashController.stageList.stages [selectedStage].isUnlocked) {
			GarageController.selectedStage = selectedStage;
		} else {
			lockedSound.Play();
		}
	}

	public void ShowSettingsPanel (bool isShowing)
	{
		settingsPanel.gameObject.SetActive(isShowing);
	}

	public void ShowLanguagePanel (bool isShowing)
	{
		languagePanel.gameObject.SetActive(isShowing);
	}

	public void SetSoundSetting ()
	{
		// Flips the stored setting and swaps the checkbox sprite to match.
		if (SplashController.isSoundOpen) {
			SplashController.SetSoundSetting(false);
			soundBtn.sprite = Resources.Load<Sprite>("Images/Garage/unchecked");
		} else {
			SplashController.SetSoundSetting(true);
			soundBtn.sprite = Resources.Load<Sprite>("Images/Garage/checked");
		}
	}

	void GetSoundSetting ()
	{
		if (SplashController.isSoundOpen) {
			soundBtn.sprite = Resources.Load<Sprite>("Images/Garage/checked");
		} else {
			soundBtn.sprite = Resources.Load<Sprite>("Images/Garage/unchecked");
		}
	}

	public void SetMusicSetting ()
	{
		// Also turns the menu music object on or off right away.
		if (SplashController.isMusicOpen) {
			SplashController.SetMusicSetting(false);
			menuMusic.gameObject.SetActive(false);
			musicBtn.sprite = Resources.Load<Sprite>("Images/Garage/unchecked");
		} else {
			SplashController.SetMusicSetting(true);
			menuMusic.gameObject.SetActive(true);
			musicBtn.sprite = Resources.Load<Sprite>("Images/Garage/checked");
		}
	}

	void GetMusicSetting ()
	{
		if (SplashController.isMusicOpen) {
			menuMusic.gameObject.SetActive(true);
			musicBtn.sprite = Resources.Load<Sprite>("Images/Garage/checked");
		} else {
			menuMusic.gameObject.SetActive(false);
			musicBtn.sprite = Resources.Load<Sprite>("Images/Garage/unchecked");
		}
	}

	public void SetLanguage (int languageIndex)
	{
		SplashController.SetLanguageSetting(languageIndex);
		// Flag sprites are named by language index.
		languageBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Flags/" + languageIndex);
	}

	public void ShowExitPanel (bool isShowing)
	{
		exitPanel.gameObject.SetActive(isShowing);
	}

	public void LoadGameScene ()
	{
		fadeScreen.SetActive(true);
		SceneManager.LoadScene("Game");
	}

	public void ExitGame ()
	{
		Application.Quit();
	}
}
