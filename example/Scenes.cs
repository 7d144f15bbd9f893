// Does the Unity engine's part, which cannot run here: builds the Splash, Garage and Game scenes in
// code, with only the objects that the scripts' public fields and GetChild calls need.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Set by each scene builder; Step compares it before and after a frame to spot a newly built
	/// scene.
	/// </summary>
	public static string current;

	/// <summary>
	/// A name other than these three builds nothing, and the current scene and its objects stay as
	/// they are.
	/// </summary>
	public static void Build (string sceneName)
	{
		switch (sceneName) {
			case "Splash":
				Splash();
				break;
			case "Garage":
				Garage();
				break;
			case "Game":
				Game();
				break;
		}
	}

	static GameObject Make (string name, GameObject parent)
	{
		GameObject o = new GameObject(name);
		// A null parent makes a root object. The GameObject constructor has already added it to
		// FrameLoop.objects, so it takes part in the next frame.
		o.transform.parent = parent?.transform;
		return o;
	}

	/// <summary>
	/// Returns the new component; its object is reached through .gameObject.
	/// </summary>
	static T Make<T> (string name, GameObject parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// A UI button: an Image with a child Text.
	/// </summary>
	static Image Button (string name, GameObject parent)
	{
		Image image = Make<Image>(name, parent);
		// The label becomes the button's child 0, which Garage reads back with GetChild(0).
		Make<Text>(name + "Text", image.gameObject);
		return image;
	}

	static AudioSource Sound (string name, GameObject parent, bool looping)
	{
		AudioSource audio = Make<AudioSource>(name, parent);
		// Looping sounds, such as music or the motor, are playing from the start; the others stay
		// stopped until a script plays them.
		if (looping) {
			audio.loop = true;
			audio.Play();
		}
		return audio;
	}

	public static SplashController Splash ()
	{
		// Clearing the objects and the started set means the new scene's scripts each get Start on
		// the next frame, and no old object survives.
		FrameLoop.Clear();
		current = "Splash";
		SplashController splash = Make<SplashController>("Splash", null);
		splash.normalSprite = new Sprite { name = "button-normal" };
		splash.pressedSprite = new Sprite { name = "button-pressed" };
		Image button = Button("StartButton", null);
		button.sprite = splash.normalSprite;
		// The button starts with the normal sprite, one of the two sprites the controller is
		// given.
		splash.btn = button.gameObject.AddComponent<Button>();
		return splash;
	}

	public static GarageController Garage ()
	{
		FrameLoop.Clear();
		current = "Garage";
		GarageController garage = Make<GarageController>("Garage", null);
		garage.camera = Make<Camera>("Camera", null);
		garage.garageTitle = Make<Text>("GarageTitle", null);
		garage.garageObj = Make("GarageObject", null);
		garage.busses = new GameObject[5];
		// There is one object per bus index, Bus0 to Bus4, all under GarageObject.
		for (int i = 0; i < 5; i++) {
			garage.busses [i] = Make("Bus" + i, garage.garageObj);
		}

		GameObject busSelect = Make("BusSelectPanel", null);
		garage.busSelectPanel = busSelect.transform;
		garage.selectBusTxt = Make<Text>("SelectBusText", busSelect);
		garage.stageBtnTxt = Button("StagesButton", busSelect).transform.GetChild(0).GetComponent<Text>();
		garage.playTxt = Button("PlayButton", busSelect).transform.GetChild(0).GetComponent<Text>();

		GameObject stage = Make("StagePanel", null);
		// Every panel except BusSelectPanel starts inactive, so its scripts do not run, and Print
		// shows nothing of it until it is activated.
		stage.SetActive(false);
		garage.stagePanel = stage.transform;
		garage.levelTitle = Make<Text>("LevelTitle", stage);
		garage.levelContainer = Make("LevelContainer", stage);
		for (int i = 0; i < 30; i++) {
			// There are 30 stage buttons, numbered 0 to 29, each holding its number in a
			// StageScript.
			Button("Stage" + i, garage.levelContainer).gameObject.AddComponent<StageScript>().stageNumber = i;
		}

		GameObject settings = Make("SettingsPanel", null);
		settings.SetActive(false);
		garage.settingsPanel = settings.transform;
		garage.soundBtn = Make<Image>("SoundButton", settings);
		garage.musicBtn = Make<Image>("MusicButton", settings);
		garage.languageBtn = Make<Image>("LanguageButton", settings);

		GameObject language = Make("LanguagePanel", null);
		language.SetActive(false);
		garage.languagePanel = language.transform;
		// The script sits on the panel itself, so it runs only while the language panel is active.
		LanguageScript languageScript = language.AddComponent<LanguageScript>();
		languageScript.langBtn = garage.languageBtn;
		languageScript.btns = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			languageScript.btns [i] = Make("Language" + i, language);
			// Each language button gets one marker child.
			Make("Marker" + i, languageScript.btns [i]);
		}

		GameObject exit = Make("ExitPanel", null);
		exit.SetActive(false);
		garage.exitPanel = exit.transform;
		garage.menuMusic = Sound("MenuMusic", null, true);
		garage.lockedSound = Sound("LockedSound", null, false);
		garage.fadeScreen = Make("FadeScreen", null);
		return garage;
	}

	public static void Game ()
	{
		FrameLoop.Clear();
		current = "Game";
		GameObject bus = Make("Bus", null);
		// The tag lets FindGameObjectWithTag find the bus for the enter and exit commands, and it
		// is what sets the bus apart from other colliders in the trigger tests.
		bus.tag = "Bus";
		bus.transform.localPosition = new Vector3(0, 0, -20);
		bus.AddComponent<Collider>();
		MeshRenderer mesh = bus.AddComponent<MeshRenderer>();
		// There are eleven slots, body0 to body10, enough for every slot index the lamp tests use
		// (10 at most). The materials setter stores a copy of the array.
		Material[] slots = new Material[11];
		for (int i = 0; i < slots.Length; i++) {
			slots [i] = new Material { name = "body" + i };
		}
		mesh.materials = slots;

		GameObject lights = Make("Lights", bus);
		// Both lamp scripts share the bus mesh. The lamp objects made next are child 0 (FarLight)
		// and child 1 (ParkLamb).
		lights.AddComponent<FarScript>().busMesh = mesh;
		lights.AddComponent<ParkLambScript>().busMesh = mesh;
		Make("FarLight", lights);
		Make("ParkLamb", lights);

		GameObject park = Make("ParkSpot", null);
		Make<Collider>("Finish1", park).gameObject.AddComponent<Finish1>();
		Make<Collider>("Finish2", park).gameObject.AddComponent<Finish2>();
		Make<Collider>("Finish3", park).gameObject.AddComponent<Finish3>();
		Make<Collider>("Finish4", park).gameObject.AddComponent<Finish4>();

		ChangeableParkArea moving = Make<ChangeableParkArea>("MovingParkSpot", null);
		// The spot alternates between (20, 0, 10) and (-20, 0, 10) with a time of 5, and it starts
		// at the second point.
		moving.firstX = 20;
		moving.firstZ = 10;
		moving.secondX = -20;
		moving.secondZ = 10;
		moving.time = 5;
		moving.transform.localPosition = new Vector3(-20, 0, 10);
		// The timer is the spot's child 0, and its TextMesh is the timer's child 0, as the tests
		// read them.
		moving.timer = Make("Timer", moving.gameObject);
		Make<TextMesh>("TimerText", moving.timer);

		GameObject dashCam = Make("DashCamera", bus);
		dashCam.AddComponent<Camera>();
		// FrameLoop updates an object's behaviours in the order they were added, so DoubleTap's
		// Update runs before DashCamRotate's within the same frame.
		dashCam.AddComponent<DoubleTap>();
		dashCam.AddComponent<DashCamRotate>();

		GameObject mirrors = Make("Mirrors", bus);
		mirrors.AddComponent<MirrorsVisibility>();
		// The left and right mirrors are Mirrors' children 0 and 1.
		Make("LeftMirror", mirrors);
		Make("RightMirror", mirrors);

		// The motor loop starts playing at once, and its MotorSound script sits on the same
		// object.
		AudioSource motor = Sound("MotorSound", bus, true);
		MotorSound motorSound = motor.gameObject.AddComponent<MotorSound>();
		motorSound.minSoundPitch = 1;
		motorSound.maxSoundPitch = 2;
		motorSound.smoothTime = 0.5f;
		motorSound.insideVolume = 0.3f;
		motorSound.outsideVolume = 1;
		motorSound.startEngineSound = Sound("StartEngineSound", bus, false);
		// Each one-shot sound is built stopped and carries its script on the same object.
		Sound("ReverseSound", bus, false).gameObject.AddComponent<ReverseSound>();
		Sound("BrakeSound", bus, false).gameObject.AddComponent<BrakeSound>();
		Sound("CrashSound", bus, false).gameObject.AddComponent<CrashSound>();
		Sound("HornSound", bus, false).gameObject.AddComponent<HornSound>();
	}
}
