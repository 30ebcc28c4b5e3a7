/*
 * Drives the Level_1 scene through SceneTest's scripted commands (load, wait, key, click, fire)
 * and checks the first-time help and debrief panels, the pause menu, the squad-by-squad bridge
 * fight with its medal score, and the LevelWin and replay paths. Each test reads the scene through
 * Obj and Get and the logged Output. Several tests set static GameManager or GameConstants fields
 * or PlayerPrefs before loading, so that the scene starts in the state under test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level1Tests : SceneTest
{
	private static bool Paused()
	{
		return Time.timeScale == 0 && Obj("PausePanel").activeSelf && !Obj("Weapon").activeSelf;
	}

	[Fact]
	public void FirstStartShowsTheHelpPanelFrozenUntilItIsClosed()
	{
		// Cleared so the level opens on the first-time help rather than on the debrief, which the
		// next test shows appearing when this flag is set.
		GameManager.LoadMissionFromLevelEnd = false;
		// The panel is still hidden at 1.9 s but shown after 0.2 s more, so it appears between 1.9
		// s and 2.1 s after the load.
		Run("load Level_1", "wait 1.9");
		Assert.False(Obj("FirstTimeHelpPanel").activeSelf);
		Run("wait 0.2");
		Assert.True(Obj("FirstTimeHelpPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Obj("Weapon").activeSelf);
		// While the help panel has the game frozen, Escape opens no pause panel.
		Run("key Escape");
		Assert.False(Obj("PausePanel").activeSelf);

		Run("click GameManager.OnBtnCloseClicked");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("FirstTimeHelpPanel").activeSelf);
		Assert.True(Obj("Weapon").activeSelf);
		Assert.False(Get<Image>("MainPanel").enabled);
		// Closing stores FirstTime = 1, so the reload below shows no help panel even after the 2.1
		// s mark, and time keeps running.
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));

		Run("load Level_1", "wait 2.5");
		Assert.False(Obj("FirstTimeHelpPanel").activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ComingFromLevelEndShowsTheDebriefAndClosingClearsTheFlag()
	{
		// FirstTime is already 1, so the only panel expected by 1.1 s is the debrief.
		PlayerPrefs.SetInt("FirstTime", 1);
		GameManager.LoadMissionFromLevelEnd = true;
		Run("load Level_1", "wait 1.1");
		Assert.True(Obj("DebriefPanel").activeSelf);
		Assert.False(Obj("FirstTimeHelpPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("click GameManager.OnBtnCloseClicked");
		Assert.False(Obj("DebriefPanel").activeSelf);
		Assert.False(GameManager.LoadMissionFromLevelEnd);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapePausesAndTheScreenSwapsHelpResumesReplaysAndLeaves()
	{
		StartMission("Level_1");
		// The cursor is hidden first, so the assertion shows that Escape itself turns it on.
		Screen.showCursor = false;
		Run("key Escape");
		Assert.True(Paused());
		Assert.True(Screen.showCursor);
		Assert.False(Obj("Sprite_Pause").activeSelf);
		Run("click GameManager.OnBtnPauseScreenHelpClicked");
		Assert.True(Obj("HelpPanel").activeSelf);
		// While help is shown, all four pause buttons are hidden. Closing help brings every one of
		// them back.
		Assert.True(new[] { "BtnResume", "BtnRestartMission", "BtnMissionSelect", "BtnHelp" }.All(b => !Obj(b).activeSelf));
		Run("click GameManager.OnBtnPauseScreenCloseHelpClicked");
		Assert.False(Obj("HelpPanel").activeSelf);
		Assert.True(new[] { "BtnResume", "BtnRestartMission", "BtnMissionSelect", "BtnHelp" }.All(b => Obj(b).activeSelf));
		// A second Escape resumes: time runs again and the weapon returns.
		Run("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("PausePanel").activeSelf);
		Assert.True(Obj("Weapon").activeSelf);

		Run("key Escape", "click GameManager.OnBtnResumeClicked");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("PausePanel").activeSelf);

		// Escape pauses nothing while reloading. The flag is cleared afterwards so that the later
		// Escapes pause again.
		Get<Ironsights>("Player").reloading = true;
		Run("key Escape");
		Assert.False(Obj("PausePanel").activeSelf);
		Get<Ironsights>("Player").reloading = false;

		Run("key Escape", "click GameManager.OnBtnReplayClicked");
		Assert.Contains("GA: Level1Replay, PauseScreen", Output);
		// Two "Loaded scene Level_1" lines means the replay loaded the level a second time.
		Assert.Equal(2, Output.Split('\n').Count(line => line.StartsWith("Loaded scene Level_1")));
		Assert.Equal(1, Time.timeScale);
		Run("key Escape", "click GameManager.OnBtnLevelSelectClicked");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	/// <summary>
	/// Each row gives the misses fired before the first kill and the medals expected. One miss
	/// still earns 3, four earn 2, and five earn 1.
	/// </summary>
	[Theory]
	[InlineData(1, 3)]
	[InlineData(4, 2)]
	[InlineData(5, 1)]
	public void TheBridgeIsTakenSquadBySquadAndScoredInMedals(int misses, int medals)
	{
		StartMission("Level_1");
		for (int i = 0; i < misses; i++)
		{
			Run("fire");
		}
		// Killing the first soldier gives Soldier_1_2 an attack range of 120. The second squad
		// stays inactive until both soldiers of the first squad are down.
		Run("fire Soldier_1_1");
		Assert.Equal(120.0f, Get<AI>("Soldier_1_2").attackRange);
		Assert.False(Obj("Soldier_2_1").activeSelf);
		Run("fire Soldier_1_2");
		Assert.True(Obj("Soldier_2_1").activeSelf);
		Assert.True(Get<AI>("Soldier_2_2").enabled);
		Assert.Equal(120.0f, Get<AI>("Soldier_2_2").shootRange);
		// After the second squad falls, 5 s is enough for Soldier_3_1 to reach Destination_3_1
		// exactly.
		Run("fire Soldier_2_1", "fire Soldier_2_2", "wait 5");
		Assert.Equal(Obj("Destination_3_1").transform.position, Obj("Soldier_3_1").transform.position);
		Run("fire Soldier_3_1", "fire Soldier_3_2");
		Assert.Equal(medals, PlayerPrefs.GetInt("MedalCount_Bridge"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Unlocked"));
		Assert.Contains("GA: Level1Win, Medal count " + medals, Output);
		// LevelWin loads between 0.9 s and 1.1 s after the last kill.
		Run("wait 0.9");
		Assert.Equal("Level_1", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("LevelWin", Application.loadedLevelName);
		// Counts how many of the Medal1 to Medal3 images show the Medal_Won sprite.
		Assert.Equal(medals, Enumerable.Range(1, 3).Count(i => Get<Image>("Medal" + i).sprite.name == "Medal_Won"));
		Assert.Equal("Bridge_BG", Get<Image>("ButtonPanel").sprite.name);

		Run("click LevelEnd.OnBtnLevelSelectClicked", "click LevelManager.OnBtnMissionClicked 2");
		Assert.True(Obj("TxtMission2").activeInHierarchy);
		Assert.Equal(medals, MedalsWon("BtnLevel1"));
	}

	[Fact]
	public void LevelWinAfterTheBridgeReplaysOrGoesOnToMissionTwo()
	{
		// Set before loading LevelWin so that its replay and next-mission buttons act for the
		// bridge mission.
		GameManager.LastLevelPlayed = GameManager.Level.Bridge;
		Run("load LevelWin", "click LevelEnd.OnBtnReplayClicked");
		Assert.Contains("GA: Level1Replay", Output);
		Assert.Equal("Level_1", Application.loadedLevelName);

		GameManager.LastLevelPlayed = GameManager.Level.Bridge;
		Run("load LevelWin", "click LevelEnd.OnBtnNextMissionClicked");
		Assert.True(GameManager.LoadMissionFromLevelEnd);
		Assert.Contains("GA: Level2Start", Output);
		// Level_2 must be named after the last Level2Start log line, so the load follows the
		// analytics event.
		Assert.Contains("Level_2", Output.Substring(Output.LastIndexOf("GA: Level2Start")));
		// Reset because the static flag outlives this test and would open later Level_1 loads on
		// the debrief.
		GameManager.LoadMissionFromLevelEnd = false;
	}

	[Fact]
	public void ReplayClearsTheFlagsAndTheOlderSceneNamesLoad()
	{
		StartMission("Level_1");
		// Every flag is set first, so the replay's clearing shows in the next assertion.
		GameConstants.FirstShotFired = GameConstants.GameWon = GameConstants.BombPlanted = true;
		GameConstants.TxtMessage = "Mission failed";
		// Replay given the scene name LevelSelection clears the flags and the message text and
		// then loads that scene.
		Run("click GameManager.Replay LevelSelection");
		Assert.False(GameConstants.FirstShotFired || GameConstants.GameWon || GameConstants.BombPlanted);
		Assert.Equal("", GameConstants.TxtMessage);
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		StartMission("Level_1");
		// StartGame and NewGame are checked only by the scenes they leave behind: one holding
		// Squad_1 and one holding LevelManager.
		Run("click GameManager.StartGame");
		Assert.NotNull(GameObject.Find("Squad_1"));
		Run("click GameManager.NewGame");
		Assert.NotNull(GameObject.Find("LevelManager"));
	}
}
