/*
 * Loads the menu and result scenes and checks their panels, medal images, button states and the GA
 * and ExternalEval lines they print. Saved progress is written to PlayerPrefs, and the result
 * screen's input is set through GameManager statics before the load. Each test then asserts on the
 * objects the scene set up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void PreloadLightsABarASecondThenLoadsIntro()
	{
		// Bar1 is lit at 1.1 s but Bar2 is not. At 4.8 s the scene is still preload with Bar4 lit,
		// and Intro has loaded by 5.1 s.
		Run("load preload", "wait 1.1");
		Assert.True(Get<SpriteRenderer>("Bar1").enabled);
		Assert.False(Get<SpriteRenderer>("Bar2").enabled);
		Run("wait 3.7");
		Assert.Equal("preload", Application.loadedLevelName);
		Assert.True(Get<SpriteRenderer>("Bar4").enabled);
		Run("wait 0.3");
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void IntroPlayTracksGameStartAndLoadsLevelSelection()
	{
		Run("load Intro", "click IntroScreen.OnBtnPlayClicked");
		Assert.Contains("GA: GameStart", Output);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionShowsSavedMedalsAndUnlockedMissions()
	{
		PlayerPrefs.SetInt("MedalCount_Bridge", 3);
		PlayerPrefs.SetInt("MedalCount_NH1", 2);
		PlayerPrefs.SetInt("MedalCount_TigerHill", 1);
		PlayerPrefs.SetInt("Level2Unlocked", 1);
		// Each button's won medals come from its own saved count: 3 for Bridge and 2 for NH1.
		// Level 3 is still locked, so its button shows no medals even though one is saved, and it
		// is drawn at half alpha with its lock image.
		Run("load LevelSelection", "wait 0.1");
		Assert.Equal(3, MedalsWon("BtnLevel1"));
		Assert.Equal(2, MedalsWon("BtnLevel2"));
		Assert.Equal(0, MedalsWon("BtnLevel3"));
		Assert.Equal(1.0f, Get<CanvasGroup>("BtnLevel2").alpha);
		Assert.False(Obj("Image_Level2Lock").activeSelf);
		Assert.Equal(0.5f, Get<CanvasGroup>("BtnLevel3").alpha);
		Assert.True(Obj("Image_Level3Lock").activeSelf);
	}

	[Fact]
	public void MissionButtonsOpenTheDebriefOrTheMedalsPanelAndClose()
	{
		PlayerPrefs.SetInt("Level2Unlocked", 1);
		Run("load LevelSelection", "click LevelManager.OnBtnMissionClicked 2");
		// activeInHierarchy is checked because the mission text only shows while its parent
		// debrief panel is also on.
		Assert.True(Obj("TxtMission2").activeInHierarchy);
		Assert.False(Obj("TxtMission1").activeSelf);
		Assert.False(Obj("LevelSelectionPanel").activeSelf);
		Run("click LevelManager.OnBtnDebriefPanelClosed");
		Assert.False(Obj("DebriefPanel").activeSelf);
		Assert.False(Obj("TxtMission2").activeSelf);
		Assert.True(Obj("LevelSelectionPanel").activeSelf);

		// Level 3 has not been unlocked here, so its button opens the not-enough-medals panel in
		// place of the debrief.
		Run("click LevelManager.OnBtnMissionClicked 3");
		Assert.True(Obj("NotEnoughMedalsPanel").activeSelf);
		Assert.False(Obj("DebriefPanel").activeSelf);
		Run("click LevelManager.OnBtnCloseNotEnoughMedalsPanel");
		Assert.False(Obj("NotEnoughMedalsPanel").activeSelf);
		Assert.True(Obj("LevelSelectionPanel").activeSelf);

		Run("click LevelManager.OnBtnHelpClicked");
		Assert.True(Obj("HelpPanel").activeSelf);
		Assert.False(Obj("PlayerImage").activeSelf);
		Run("click LevelManager.OnBtnHelpCloseClicked");
		Assert.False(Obj("HelpPanel").activeSelf);
		Assert.True(Obj("PlayerImage").activeSelf);
	}

	[Fact]
	public void StartMissionTracksAndAsksForTheMissionScene()
	{
		PlayerPrefs.SetInt("Level3Unlocked", 1);
		// The start button logs the GA start and prints the scene it asks for, and that printed
		// name is what the asserts check.
		Run("load LevelSelection", "click LevelManager.OnBtnMissionClicked 3", "click LevelManager.OnBtnStartMissionClicked");
		Assert.Contains("GA: Level3Start", Output);
		Assert.Contains("Level_3.1", Output);
		Run("load LevelSelection", "click LevelManager.OnBtnMissionClicked 1", "click LevelManager.OnBtnStartMissionClicked");
		Assert.Contains("GA: Level1Start", Output);
		Assert.Contains("Level_1", Output);
	}

	[Fact]
	public void SettingsSceneLoaderAndSiteLink()
	{
		Run("load LevelSelection", "click Settings.OpenSettings");
		Assert.True(Obj("ControlsPanel").activeSelf);
		Assert.False(Obj("LevelSelectionPanel").activeSelf);
		Run("click Settings.CloseSettings");
		Assert.False(Obj("ControlsPanel").activeSelf);
		Assert.True(Obj("LevelSelectionPanel").activeSelf);

		// Opening the site produces only an ExternalEval line in the output.
		Run("click LoadURL.OpenMiroNix");
		Assert.Contains("ExternalEval: window.open('http://www.mironix.example','_blank')", Output);

		// The cursor is hidden before the load, so the later assert shows that loading
		// LevelSelection turns it back on.
		Screen.showCursor = false;
		Run("click SceneLoader.Load Intro", "load LevelSelection", "wait 0.1");
		Assert.Contains("Loaded scene Intro", Output);
		Assert.True(Screen.showCursor);
	}

	[Fact]
	public void LevelWinShowsMedalsAndBackgroundAndClearsTheStatics()
	{
		GameManager.MedalCount = 2;
		GameManager.LastLevelPlayed = GameManager.Level.NH1;
		// A medal count of 2 fills two of the three medal images. The last level picks the NH1
		// background, and the load resets both statics.
		Run("load LevelWin", "wait 0.1");
		Assert.Equal(new[] { "Medal_Won", "Medal_Won", "Medal_Empty" }, Enumerable.Range(1, 3).Select(i => Get<Image>("Medal" + i).sprite.name));
		Assert.Equal("NH1_BG", Get<Image>("ButtonPanel").sprite.name);
		Assert.Equal(0, GameManager.MedalCount);
		Assert.Equal(GameManager.Level.None, GameManager.LastLevelPlayed);
		Assert.True(Obj("BtnNextMission").activeSelf);
		Run("click LevelEnd.OnBtnLevelSelectClicked");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelLoseShowsTheDefeatReason()
	{
		GameManager.DefeatReason = "All trucks destroyed !";
		Run("load LevelLose", "wait 0.1");
		Assert.Equal("All trucks destroyed !", Get<Text>("TxtDefeatReason").text);
	}

	[Fact]
	public void AfterTigerHillContinueShowsVictoryThenTheFinalScreen()
	{
		GameManager.LastLevelPlayed = GameManager.Level.TigerHill;
		Run("load LevelWin", "wait 0.1");
		Assert.Equal("TigerHill_BG", Get<Image>("ButtonPanel").sprite.name);
		Assert.False(Obj("BtnNextMission").activeSelf);
		Assert.True(Obj("BtnContinue").activeSelf);
		// Continue swaps the medals panel for the victory panel. The final screen appears between
		// 3.9 s and 4.1 s, and the victory panel is then hidden.
		Run("click LevelEnd.OnBtnContinueClicked");
		Assert.True(Obj("VictoryPanel").activeSelf);
		Assert.False(Obj("ButtonsAndMedalsPanel").activeSelf);
		Run("wait 3.9");
		Assert.False(Obj("FinalScreen").activeSelf);
		Run("wait 0.2");
		Assert.True(Obj("FinalScreen").activeSelf);
		Assert.False(Obj("VictoryPanel").activeSelf);
		Assert.False(Obj("BtnMiroNix").activeSelf);

		// Each of the four buttons prints its own window.open line, so four matching lines are
		// expected.
		Run("click LevelEnd.OnBtnATSSniperClicked", "click LevelEnd.OnBtnBestBusClicked", "click LevelEnd.OnBtnTaxiParkingClicked", "click LevelEnd.OnBtnMiroNixClicked");
		Assert.Equal(4, Output.Split('\n').Count(line => line.StartsWith("ExternalEval: window.open('http://www.mironix.example")));
	}
}
