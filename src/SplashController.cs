/*
 * Sets up the splash scene. It loads or creates the stage save file under persistentDataPath and
 * reads settings from PlayerPrefs into static fields used by the other scenes. Releasing the start
 * button sends the player to the garage. The static setters keep each field and its PlayerPref in
 * step, and UnlockStage rewrites the whole save.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class SplashController : MonoBehaviour
{

	public Sprite normalSprite;
	public Sprite pressedSprite;
	public Button btn;
	FileStream file;
	bool isUnlockForTest;
	static string musicPrefKey = "BusDriver3D_music";
	static string soundPrefKey = "BusDriver3D_sound";
	static string vibrationPrefKey = "BusDriver3D_vibration";
	static string langPrefKey = "BusDriver3D_language";
	public static bool isMusicOpen;
	public static bool isSoundOpen;
	public static bool isVibrationOpen;
	public static int langIndex;
	public static int cameraIndex;
	public static StageArray stageList;
	BinaryFormatter bf = new BinaryFormatter();
	AsyncOperation asyncLoadLevel;

	// Use this for initialization
	void Start ()
	{
		LoadFiles();
		GetSettings();
		btn.transform.GetChild(0).GetComponent<Text>().text = TextUtil.instance.get(0);
	}

	void LoadFiles ()
	{
		stageList = new StageArray();
		// A first run writes a fresh list of 30 stages, each taking its unlock flag from
		// isUnlockForTest.
		if (!File.Exists(Application.persistentDataPath + "/crypt.dat")) {
			file = File.Open(Application.persistentDataPath + "/crypt.dat", FileMode.OpenOrCreate);
			for (int i = 0; i < stageList.stages.Length; i++) {
				Stage stage = new Stage();
				stage.isUnlocked = isUnlockForTest;

				stageList.stages [i] = stage;
			}
			bf.Serialize(file, stageList);
			file.Close();
		} else {
			file = File.Open(Application.persistentDataPath + "/crypt.dat", FileMode.Open);
			// The binder limits deserialization to the three save types; any other type throws
			// SerializationException.
			bf.Binder = new StageSerializationBinder();
			stageList = (StageArray)bf.Deserialize(file);
			file.Close();
		}
		// Stage 0 is always playable. On the load path this is set in memory only.
		stageList.stages [0].isUnlocked = true;
	}

	/// <summary>
	/// stage must be 0 to 29, and stageList must already be loaded. The full list is serialized
	/// back to the save file.
	/// </summary>
	public static void UnlockStage (int stage)
	{
		stageList.stages [stage].isUnlocked = true;

		FileStream file = File.Open(Application.persistentDataPath + "/crypt.dat", FileMode.OpenOrCreate);
		BinaryFormatter bf = new BinaryFormatter();
		bf.Serialize(file, stageList);
		file.Close();
	}

	public void GetSettings ()
	{
		// A missing key defaults to 1, so music, sound and vibration start on. Language defaults
		// to index 0.
		if (PlayerPrefs.GetInt(musicPrefKey, 1) == 1) {
			isMusicOpen = true;
		} else {
			isMusicOpen = false;
		}

		if (PlayerPrefs.GetInt(soundPrefKey, 1) == 1) {
			isSoundOpen = true;
		} else {
			isSoundOpen = false;
		}

		if (PlayerPrefs.GetInt(vibrationPrefKey, 1) == 1) {
			isVibrationOpen = true;
		} else {
			isVibrationOpen = false;
		}

		langIndex = PlayerPrefs.GetInt(langPrefKey, 0);
	}

	public static void SetSoundSetting (bool open)
	{
		if (open) {
			isSoundOpen = true;
			PlayerPrefs.SetInt(soundPrefKey, 1);
		} else {
			isSoundOpen = false;
			PlayerPrefs.SetInt(soundPrefKey, 0);
		}
	}

	public static void SetMusicSetting (bool open)
	{
		if (open) {
			isMusicOpen = true;
			PlayerPrefs.SetInt(musicPrefKey, 1);
		} else {
			isMusicOpen = false;
			PlayerPrefs.SetInt(musicPrefKey, 0);
		}
	}

	public static void SetVibrationSetting (bool open)
	{
		if (open) {
			isVibrationOpen = true;
			PlayerPrefs.SetInt(vibrationPrefKey, 1);
		} else {
			isVibrationOpen = false;
			PlayerPrefs.SetInt(vibrationPrefKey, 0);
		}
	}

	/// <summary>
	/// The class-qualified name is needed because the parameter shares the field's name.
	/// </summary>
	public static void SetLanguageSetting (int langIndex)
	{
		SplashController.langIndex = langIndex;
		PlayerPrefs.SetInt(langPrefKey, langIndex);
	}

	public void GoGarage ()
	{
		// Shows a loading label, then greys and disables the button so it cannot be pressed again
		// during the load.
		btn.transform.GetChild(0).GetComponent<Text>().text = TextUtil.instance.get(1);
		btn.GetComponent<Image>().color = Color.grey;
		btn.enabled = false;
		SceneManager.LoadScene("Garage");
	}

	/// <summary>
	/// Called with true on press and false on release. Releasing restores the normal sprite and
	/// starts the garage load.
	/// </summary>
	public void ChangeImage (bool isPressing)
	{
		if (isPressing) {
			btn.gameObject.GetComponent<Image>().sprite = pressedSprite;
		} else {
			btn.gameObject.GetComponent<Image>().sprite = normalSprite;
			GoGarage();
		}
	}

	sealed class StageSerializationBinder : SerializationBinder
	{
		public override System.Type BindToType (string assemblyName, string typeName)
		{
			// Matches on full type names only; the assembly name is ignored.
			if (typeName == typeof(StageArray).FullName) {
				return typeof(StageArray);
			}
			if (typeName == typeof(Stage).FullName) {
				return typeof(Stage);
			}
			if (typeName == typeof(Stage[]).FullName) {
				return typeof(Stage[]);
			}
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
	}
}
