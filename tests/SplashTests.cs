/*
 * Checks how the splash scene creates and persists stage progress and settings, and how its start
 * button hands over to the garage. Each test begins after the Player base has already run one
 * splash start on an empty data path, so crypt.dat exists. Restart() then stands for a later
 * start, which must read back what the earlier one stored.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests : Player
{
	[Fact]
	public void FirstStartWritesThirtyStagesAndLaterStartReadsThem ()
	{
		// The first start, run by the base constructor, wrote thirty stages with only stage 0
		// unlocked.
		byte[] written = File.ReadAllBytes(CryptPath);
		Assert.Equal(30, SplashController.stageList.stages.Length);
		Assert.True(SplashController.stageList.stages [0].isUnlocked);
		Assert.DoesNotContain(SplashController.stageList.stages [1..], stage => stage.isUnlocked);

		StageArray first = SplashController.stageList;
		Restart();
		Assert.NotSame(first, SplashController.stageList);
		Assert.Equal(30, SplashController.stageList.stages.Length);
		Assert.True(SplashController.stageList.stages [0].isUnlocked);
		// A later start loads a new list but leaves the file's bytes unchanged.
		Assert.Equal(written, File.ReadAllBytes(CryptPath));
	}

	[Fact]
	public void UnlockedStageIsSeenByNextStart ()
	{
		SplashController.UnlockStage(4);
		Restart();
		Assert.True(SplashController.stageList.stages [4].isUnlocked);
		Assert.False(SplashController.stageList.stages [5].isUnlocked);
	}

	[Fact]
	public void ForeignProgressFileAndStageOutOfRangeAreRefused ()
	{
		byte[] written = File.ReadAllBytes(CryptPath);
		// Indices 30 and -1 fall outside the thirty stages and throw, and the file stays as it
		// was.
		Assert.Throws<System.IndexOutOfRangeException>(() => SplashController.UnlockStage(30));
		Assert.Throws<System.IndexOutOfRangeException>(() => SplashController.UnlockStage(-1));
		Assert.Equal(written, File.ReadAllBytes(CryptPath));

		using (FileStream file = File.Create(CryptPath)) {
			new BinaryFormatter().Serialize(file, new List<string> { "stage" });
		}
		Scenes.Splash();
		// Loading happens on the first frame, so a file holding another serialized type fails
		// there.
		Assert.Throws<SerializationException>(Program.Frame);
	}

	[Fact]
	public void SettingsDefaultOnAndAreReadBackByNextStart ()
	{
		Assert.True(SplashController.isMusicOpen && SplashController.isSoundOpen && SplashController.isVibrationOpen);
		Assert.Equal(0, SplashController.langIndex);

		SplashController.SetMusicSetting(false);
		SplashController.SetSoundSetting(false);
		SplashController.SetVibrationSetting(false);
		SplashController.SetLanguageSetting(1);
		// The statics are forced back on, so the restart can only get the off values by reading
		// them from storage.
		SplashController.isMusicOpen = SplashController.isSoundOpen = SplashController.isVibrationOpen = true;
		SplashController.langIndex = 0;
		Restart();
		Assert.False(SplashController.isMusicOpen || SplashController.isSoundOpen || SplashController.isVibrationOpen);
		Assert.Equal(1, SplashController.langIndex);
	}

	[Fact]
	public void StartButtonPressAndReleaseLoadTheGarage ()
	{
		Image image = splash.btn.GetComponent<Image>();
		Text text = splash.btn.transform.GetChild(0).GetComponent<Text>();
		Assert.Equal("Start", text.text);

		splash.ChangeImage(true);
		Assert.Same(splash.pressedSprite, image.sprite);
		splash.ChangeImage(false);
		Assert.Same(splash.normalSprite, image.sprite);
		// Releasing restores the normal sprite, and the button is then greyed and disabled while
		// the garage loads on the next frame.
		Assert.Equal("Loading...", text.text);
		Assert.Equal(Color.grey, image.color);
		Assert.False(splash.btn.enabled);

		Program.Frame();
		Assert.Equal("Garage", Scenes.current);
		Assert.NotNull(GameObject.Find("Garage").GetComponent<GarageController>());
	}
}
