using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share statics, as they do in the engine, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new player: an empty persistent data path, the Splash scene's first
/// frame, and the game state that the driving code would leave at rest.
/// </summary>
public abstract class Player
{
	protected SplashController splash;

	protected Player ()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "garage-test-" + Guid.NewGuid());
		SceneManager.buildScene = Scenes.Build;
		Time.timeScale = 1;
		GarageController.selectedBus = GarageController.selectedLevel = GameController.selectedCamera = 0;
		GarageController.isNextStage = GameController.isFarOpen = GameController.isBraking = GameController.isHorning = false;
		GameController.isTransmissionR = GameController.isControlButtonHeld = SteeringWheel.wheelBeingHeld = false;
		MotorSound.isEngineStarted = true;
		splash = Restart();
	}

	protected static SplashController Restart ()
	{
		SplashController splash = Scenes.Splash();
		Program.Frame();
		return splash;
	}

	protected static GarageController Garage ()
	{
		GarageController garage = Scenes.Garage();
		Program.Frame();
		return garage;
	}

	protected static void Game ()
	{
		Scenes.Game();
		Program.Frame();
	}

	protected static void Frames (int count)
	{
		for (int i = 0; i < count; i++) {
			Program.Frame();
		}
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string CryptPath {
		get { return Path.Combine(Application.persistentDataPath, "crypt.dat"); }
	}
}
