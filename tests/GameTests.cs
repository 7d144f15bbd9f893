/*
 * Tests the Game scene's scripts by building the scene and driving it one frame at a time with
 * Program.Frame, each frame lasting 1/60 s times Time.timeScale. Each test sets the static inputs
 * that the scripts read (GameController, SteeringWheel, SplashController, Time,
 * GarageController.selectedBus and Input.touches), runs frames, then reads back object activity,
 * materials, transforms, texts and AudioSource state. Trigger contacts are simulated by sending
 * OnTriggerEnter or OnTriggerExit with SendMessage, since the stubs simulate no physics. These
 * statics are not reset between tests.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests : Player
{
	/// <summary>
	/// Runs for each bus index 0 to 4, rebuilding the scene each time. It sets the flag true and
	/// then false, runs one frame after each, and checks both that the lamp child at index lamp is
	/// active only while the flag is on and that material slot slots[bus] is named on or off. For
	/// example, with bus 3 in the headlight test, slot 10 must read FarMaterial when open and
	/// FrontLamb when closed.
	/// </summary>
	static void LampFollowsFlag (int[] slots, Action<bool> setFlag, int lamp, string on, string off)
	{
		for (int bus = 0; bus < 5; bus++) {
			GarageController.selectedBus = bus;
			Game();
			Transform lights = GameObject.Find("Lights").transform;
			foreach (bool open in new[] { true, false }) {
				setFlag(open);
				Program.Frame();
				Assert.Equal(open, lights.GetChild(lamp).gameObject.activeSelf);
				Assert.Equal(open ? on : off, Find<MeshRenderer>("Bus").sharedMaterials [slots [bus]].name);
			}
		}
	}

	[Fact]
	public void HeadlightsFollowFarOpen ()
	{
		// Lamp 0 is FarLight, the first child that Scenes.Game puts under Lights; the array gives
		// each bus's headlight slot.
		LampFollowsFlag(new[] { 7, 5, 3, 10, 3 }, open => GameController.isFarOpen = open, 0, "FarMaterial", "FrontLamb");
	}

	[Fact]
	public void BrakeLightsFollowBraking ()
	{
		// Lamp 1 is ParkLamb, the second child of Lights; the array gives each bus's brake-light
		// slot.
		LampFollowsFlag(new[] { 8, 6, 4, 2, 4 }, open => GameController.isBraking = open, 1, "BrakeMaterial", "BackLamb");
	}

	static readonly string[] corners = { "Finish1", "Finish2", "Finish3", "Finish4" };

	static Func<bool>[] Inside ()
	{
		// These are lambdas rather than values, so each flag is read when the assertion runs,
		// after the messages have been sent.
		return new Func<bool>[] { () => Finish1.inside, () => Finish2.inside, () => Finish3.inside, () => Finish4.inside };
	}

	[Fact]
	public void ParkCornersStandOnFourCornersAndFollowTheBus ()
	{
		Game();
		// With the default bus, the corners sit at x = ±11.5 and z = ±2. With bus 1 below they
		// move out to x = ±13, in the order Finish1 to Finish4 going (+,-), (+,+), (-,+), (-,-).
		Assert.Equal(new Vector3(11.5f, 0, -2), GameObject.Find("Finish1").transform.localPosition);
		Assert.Equal(new Vector3(-11.5f, 0, 2), GameObject.Find("Finish3").transform.localPosition);
		Assert.Equal(new Vector3(4, 3, 2), GameObject.Find("Finish4").transform.localScale);

		GarageController.selectedBus = 1;
		Game();
		Assert.Equal(new[] { new Vector3(13, 0, -2), new Vector3(13, 0, 2), new Vector3(-13, 0, 2), new Vector3(-13, 0, -2) },
			Array.ConvertAll(corners, name => GameObject.Find(name).transform.localPosition));
		Assert.Equal(new Vector3(1, 3, 2), GameObject.Find("Finish2").transform.localScale);

		Collider bus = Find<Collider>("Bus");
		foreach (string name in corners) {
			// SendMessage calls the method directly on every component of the corner, standing in
			// for a physics trigger.
			GameObject.Find(name).SendMessage("OnTriggerEnter", bus);
		}
		GameObject.Find("Finish2").SendMessage("OnTriggerExit", bus);
		// Only Finish2 received an exit, so it alone reads false.
		Assert.Equal(new[] { true, false, true, true }, Array.ConvertAll(Inside(), inside => inside()));
	}

	[Fact]
	public void ParkCornersIgnoreObjectsNotTaggedBus ()
	{
		Game();
		// Cone keeps the default Untagged tag, so its enters and exits must change no flag.
		GameObject cone = new GameObject("Cone");
		Collider other = cone.AddComponent<Collider>();
		foreach (string name in corners) {
			GameObject.Find(name).SendMessage("OnTriggerEnter", other);
		}
		Assert.DoesNotContain(Inside(), inside => inside());
		foreach (string name in corners) {
			GameObject.Find(name).SendMessage("OnTriggerEnter", Find<Collider>("Bus"));
			// An exit from the untagged cone must not clear what the bus's enter set.
			GameObject.Find(name).SendMessage("OnTriggerExit", other);
		}
		Assert.All(Inside(), inside => Assert.True(inside()));
	}

	[Fact]
	public void MovingParkSpotAlternatesWithCountdownFacingTheBus ()
	{
		Game();
		Transform spot = GameObject.Find("MovingParkSpot").transform;
		Transform timer = spot.GetChild(0);
		Assert.Equal("00:04", timer.GetChild(0).GetComponent<TextMesh>().text);
		// The bus stands at (0, 0, -20). Seen from (-20, 0, 10) the offset is (20, 0, -30), a yaw
		// of atan2(20, -30) ≈ 146°, which gives a positive y; from (20, 0, 10) it is about -146°,
		// a negative y.
		Assert.True(timer.localRotation.y > 0);
		// At 60 frames a second, 230 frames is about 3.8 s. The spot has not moved yet, and it has
		// moved by 15 frames later.
		Frames(230);
		Assert.Equal(new Vector3(-20, 0, 10), spot.localPosition);
		Assert.Equal("00:01", timer.GetChild(0).GetComponent<TextMesh>().text);
		Frames(15);
		Assert.Equal(new Vector3(20, 0, 10), spot.localPosition);
		Frames(1);
		Assert.True(timer.localRotation.y < 0);
		Frames(240);
		Assert.Equal(new Vector3(-20, 0, 10), spot.localPosition);
	}

	static void Swipe ()
	{
		// A single Moved touch, 40 units to the right, lasting one frame; Program.Frame clears it
		// afterwards.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(40, 0) } };
		Program.Frame();
	}

	[Fact]
	public void DashCameraTurnsOnSwipeAndDoubleTapResetsIt ()
	{
		GarageController.selectedBus = 3;
		Game();
		Transform cam = GameObject.Find("DashCamera").transform;
		// Right after the build the message code is -1; the first swipe is expected to set it to
		// 0.
		Assert.Equal(-1, GameController.gameMessageCode);
		Swipe();
		Assert.NotEqual(0, cam.localRotation.y);
		Assert.Equal(0, GameController.gameMessageCode);

		Quaternion turned = cam.localRotation;
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, tapCount = 1 } };
		Program.Frame();
		// A single tap (tapCount 1) must leave the turned camera as it was.
		Assert.Equal(turned, cam.localRotation);
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, tapCount = 2 } };
		Program.Frame();
		// A double tap puts the camera back to a 4° pitch with no yaw and restores message code
		// -1.
		Assert.Equal(Quaternion.Euler(4, 0, 0), cam.localRotation);
		Assert.Equal(-1, GameController.gameMessageCode);
		Swipe();
		Assert.NotEqual(Quaternion.Euler(4, 0, 0), cam.localRotation);
	}

	[Fact]
	public void SwipeIgnoredWhileWheelOrControlHeldOrTimeScaleNotOne ()
	{
		Game();
		Transform cam = GameObject.Find("DashCamera").transform;
		SteeringWheel.wheelBeingHeld = true;
		Swipe();
		SteeringWheel.wheelBeingHeld = false;
		GameController.isControlButtonHeld = true;
		Swipe();
		GameController.isControlButtonHeld = false;
		Time.timeScale = 0.5f;
		Swipe();
		// None of the three blocked swipes may turn the camera away from identity.
		Assert.Equal(Quaternion.identity, cam.localRotation);
	}

	[Fact]
	public void MirrorsShowForCamerasZeroAndTwoOnly ()
	{
		Game();
		Transform mirrors = GameObject.Find("Mirrors").transform;
		foreach (int camera in new[] { 0, 1, 2, 3 }) {
			GameController.selectedCamera = camera;
			Program.Frame();
			// Cameras 0 and 2 must show both mirrors; cameras 1 and 3 must not show both.
			Assert.Equal(camera % 2 == 0, mirrors.GetChild(0).gameObject.activeSelf && mirrors.GetChild(1).gameObject.activeSelf);
		}
	}

	[Fact]
	public void EngineSoundPitchFollowsSpeedAndVolumeFollowsCamera ()
	{
		GameController.speedFactor = 300;
		Game();
		AudioSource motor = Find<AudioSource>("MotorSound");
		Frames(10);
		// The scene sets smoothTime to 0.5 s, so after 10 frames (about 0.17 s) the pitch is only
		// partway from 1 toward its target. After 300 more frames (5 s) it must be within two
		// decimals of 1.5.
		Assert.InRange(motor.pitch, 1.01f, 1.49f);
		Frames(300);
		Assert.Equal(1.5f, motor.pitch, 2);
		Assert.False(motor.mute);
		// With camera 0 the engine plays at insideVolume 0.3. With camera 1 and isEngineStarted
		// cleared, it must be muted at outsideVolume 1.
		Assert.Equal(0.3f, motor.volume);
		GameController.selectedCamera = 1;
		MotorSound.isEngineStarted = false;
		Program.Frame();
		Assert.True(motor.mute);
		Assert.Equal(1, motor.volume);
	}

	[Fact]
	public void ReverseBeeperPlaysOncePerEngagementAndFallsSilentOnRelease ()
	{
		GameController.selectedCamera = 1;
		Game();
		AudioSource beeper = Find<AudioSource>("ReverseSound");
		GameController.isTransmissionR = true;
		Program.Frame();
		Assert.True(beeper.isPlaying);
		// One engagement plays a single clip at volume 0.1 with camera 1. The clip ends after
		// AudioSource.clipFrames frames, and releasing reverse sets the volume to 0.
		Assert.Equal(0.1f, beeper.volume);
		Frames(AudioSource.clipFrames);
		Assert.False(beeper.isPlaying);
		GameController.isTransmissionR = false;
		Program.Frame();
		Assert.Equal(0, beeper.volume);

		GameController.selectedCamera = 2;
		GameController.isTransmissionR = true;
		Program.Frame();
		Assert.True(beeper.isPlaying);
		// With camera 2 the beeper plays at volume 0.002.
		Assert.Equal(0.002f, beeper.volume);
	}

	[Fact]
	public void BrakeAndCrashSoundsPlayOnceOnALaterFrameWhenUnpausedAndSoundOn ()
	{
		Game();
		foreach ((string name, Action play) in new (string, Action)[] { ("BrakeSound", BrakeSound.Play), ("CrashSound", CrashSound.Play) }) {
			AudioSource audio = Find<AudioSource>(name);
			Time.timeScale = 0;
			// Play is called twice while time is stopped. Nothing may start until a frame runs
			// with timeScale 1 and sound on, and then only one clip plays.
			play();
			play();
			Assert.False(audio.isPlaying);
			Program.Frame();
			Assert.False(audio.isPlaying);
			Time.timeScale = 1;
			SplashController.isSoundOpen = false;
			Program.Frame();
			Assert.False(audio.isPlaying);
			SplashController.isSoundOpen = true;
			Program.Frame();
			Assert.True(audio.isPlaying);
			Frames(AudioSource.clipFrames);
			Assert.False(audio.isPlaying);
		}
	}

	[Fact]
	public void HornLoopsWhileHeldAndReleaseEndsTheLoop ()
	{
		Game();
		AudioSource horn = Find<AudioSource>("HornSound");
		GameController.isHorning = true;
		// After 65 frames the horn has passed one 60-frame clip and is still looping. Releasing it
		// clears loop, so the current clip ends within the next 60 frames.
		Frames(AudioSource.clipFrames + 5);
		Assert.True(horn.isPlaying && horn.loop);
		GameController.isHorning = false;
		Program.Frame();
		Assert.True(horn.isPlaying);
		Assert.False(horn.loop);
		Frames(AudioSource.clipFrames);
		Assert.False(horn.isPlaying);
	}
}
