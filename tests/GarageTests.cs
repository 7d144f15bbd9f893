/*
 * Drives the garage scene through its public controls and checks what each one shows. Each test
 * starts from the reset state that the Player base sets up, and Garage() loads the scene and runs
 * one frame before any control is used. Selections live in GarageController statics, so a second
 * Garage() call shows whether a choice survives a new visit, and Restart() shows whether settings
 * survive a new start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Player
{
	/// <summary>
	/// Encodes each bus object's active state as one digit, so five buses with the first shown give
	/// "10000".
	/// </summary>
	static string ShownBusses (GarageController garage)
	{
		return string.Concat(Array.ConvertAll(garage.busses, bus => bus.activeSelf ? "1" : "0"));
	}

	[Fact]
	public void BusPickerShowsOnlyTheChoiceWhichHoldsOverVisits ()
	{
		GarageController garage = Garage();
		Assert.Equal("10000", ShownBusses(garage));
		garage.Next();
		garage.Next();
		Assert.Equal("00100", ShownBusses(garage));
		garage.Previous();
		Assert.Equal("01000", ShownBusses(garage));
		// A fresh scene load still shows the second bus, because the choice is held in the static
		// selectedBus.
		Assert.Equal("01000", ShownBusses(Garage()));
	}

	[Fact]
	public void BusAndPageStayWithinTheirBounds ()
	{
		GarageController garage = Garage();
		// Selection clamps rather than wraps: Previous at 0 stays at 0, and six Next calls stop at
		// index 4, the last of five.
		garage.Previous();
		Assert.Equal(0, GarageController.selectedBus);
		for (int i = 0; i < 6; i++) {
			garage.Next();
		}
		Assert.Equal(4, GarageController.selectedBus);
		Assert.Equal("00001", ShownBusses(garage));

		// Pages clamp the same way, between 0 and 2.
		garage.ChangeLevel(false);
		Assert.Equal(0, GarageController.selectedLevel);
		for (int i = 0; i < 4; i++) {
			garage.ChangeLevel(true);
		}
		Assert.Equal(2, GarageController.selectedLevel);
	}

	[Fact]
	public void StagePanelSelectsHighestUnlockedStageAcrossGapsAndSnapsToItsPage ()
	{
		// Stages 5 and 14 are unlocked with a gap between them, and the panel still picks 14, the
		// highest.
		SplashController.UnlockStage(5);
		SplashController.UnlockStage(14);
		GarageController garage = Garage();
		garage.LevelPanel(true);
		Assert.True(garage.stagePanel.gameObject.activeSelf);
		Assert.False(garage.busSelectPanel.gameObject.activeSelf || garage.garageObj.activeSelf);
		Assert.Equal(14, GarageController.selectedStage);
		// Opening the panel places the container on the selected stage's page at once, one page
		// width of 650 to the left, and the next 120 frames leave it there.
		Assert.Equal(-650, garage.levelContainer.transform.localPosition.x);
		Frames(120);
		Assert.Equal(-650, garage.levelContainer.transform.localPosition.x, 0);
		Assert.Equal("Page 2", garage.levelTitle.text);

		garage.LevelPanel(false);
		Assert.False(garage.stagePanel.gameObject.activeSelf);
		Assert.True(garage.busSelectPanel.gameObject.activeSelf && garage.garageObj.activeSelf);

		// With isNextStage set, a new garage visit opens straight on the stage panel.
		GarageController.isNextStage = true;
		Assert.True(Garage().stagePanel.gameObject.activeSelf);
	}

	[Fact]
	public void StagePagesEaseTheContainerAndTitleThePage ()
	{
		GarageController garage = Garage();
		garage.LevelPanel(true);
		// Paging eases over frames, so the position is read after 120 frames and compared rounded
		// to whole units. Each page sits 650 further left.
		garage.ChangeLevel(true);
		Frames(120);
		Assert.Equal(-650, garage.levelContainer.transform.localPosition.x, 0);
		Assert.Equal("Page 2", garage.levelTitle.text);
		garage.ChangeLevel(true);
		Frames(120);
		Assert.Equal(-1300, garage.levelContainer.transform.localPosition.x, 0);
		garage.ChangeLevel(false);
		garage.ChangeLevel(false);
		Frames(120);
		Assert.Equal(0, garage.levelContainer.transform.localPosition.x, 0);
		Assert.Equal("Page 1", garage.levelTitle.text);
	}

	[Fact]
	public void StageButtonsShowNumberAndStateAndLockedStageKeepsSelection ()
	{
		// Stage 2 is unlocked but stage 1 is not, so the first three buttons show the selected,
		// locked and unlocked states.
		SplashController.UnlockStage(2);
		GarageController garage = Garage();
		garage.LevelPanel(true);
		garage.SelectStage(0);
		Frames(1);
		Transform stages = garage.levelContainer.transform;
		Assert.Equal("level-active", stages.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.Equal("level-passive", stages.GetChild(2).GetComponent<Image>().sprite.name);
		// The label shows the stage index plus one.
		Assert.Equal("3", stages.GetChild(2).GetChild(0).GetComponent<Text>().text);
		Assert.Equal("level-locked", stages.GetChild(1).GetComponent<Image>().sprite.name);
		Assert.False(stages.GetChild(1).GetChild(0).gameObject.activeSelf);

		// Choosing locked stage 7 keeps stage 0 selected and plays the locked sound.
		garage.SelectStage(7);
		Assert.Equal(0, GarageController.selectedStage);
		Assert.True(garage.lockedSound.isPlaying);
	}

	[Fact]
	public void SettingsPanelFlipsAndStoresSoundAndMusic ()
	{
		GarageController garage = Garage();
		garage.ShowSettingsPanel(true);
		Assert.True(garage.settingsPanel.gameObject.activeSelf);
		// Both settings start on, so one call each turns them off and deactivates the music
		// object.
		garage.SetSoundSetting();
		garage.SetMusicSetting();
		Assert.Equal("unchecked", garage.soundBtn.sprite.name);
		Assert.Equal("unchecked", garage.musicBtn.sprite.name);
		Assert.False(garage.menuMusic.gameObject.activeSelf);
		Restart();
		Assert.False(SplashController.isSoundOpen || SplashController.isMusicOpen);

		garage = Garage();
		Assert.Equal("unchecked", garage.musicBtn.sprite.name);
		garage.SetMusicSetting();
		Assert.Equal("checked", garage.musicBtn.sprite.name);
		Assert.True(garage.menuMusic.gameObject.activeSelf && SplashController.isMusicOpen);

		garage.ShowLanguagePanel(true);
		garage.ShowExitPanel(true);
		Assert.True(garage.languagePanel.gameObject.activeSelf && garage.exitPanel.gameObject.activeSelf);
		garage.ShowSettingsPanel(false);
		garage.ShowExitPanel(false);
		Assert.False(garage.settingsPanel.gameObject.activeSelf || garage.exitPanel.gameObject.activeSelf);
	}

	[Fact]
	public void LanguageChangesGarageTextsFlagAndMarker ()
	{
		GarageController garage = Garage();
		Assert.Equal("Garage", garage.garageTitle.text);
		garage.ShowLanguagePanel(true);
		garage.SetLanguage(1);
		// The flag sprite changes at once, while the texts are checked after a frame.
		Assert.Equal("1", garage.languageBtn.sprite.name);
		Frames(1);
		Assert.Equal(new[] { "Garaj", "Bölümler", "Otobüs Seç", "Oyna", "Sayfa 1" },
			new[] { garage.garageTitle.text, garage.stageBtnTxt.text, garage.selectBusTxt.text, garage.playTxt.text, garage.levelTitle.text });
		Transform language = garage.languagePanel;
		Assert.True(language.GetChild(1).GetChild(0).gameObject.activeSelf);
		Assert.False(language.GetChild(0).GetChild(0).gameObject.activeSelf);
		Restart();
		Assert.Equal(1, SplashController.langIndex);
	}

	[Fact]
	public void PlayLoadsTheGameBehindTheFadeScreenAndExitQuits ()
	{
		GarageController garage = Garage();
		garage.LoadGameScene();
		Assert.True(garage.fadeScreen.activeSelf);
		Program.Frame();
		Assert.Equal("Game", Scenes.current);

		garage.ExitGame();
		Assert.True(Application.isQuitRequested);
		// The quit flag is static, so it is cleared to keep later tests from seeing it.
		Application.isQuitRequested = false;
	}
}
