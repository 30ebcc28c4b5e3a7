/*
 * Drives the Tiger Hill mission scenes through SceneTest's command runner and checks what they do
 * by asserting on scene objects, components, PlayerPrefs and printed output. Each test first loads
 * a part through StartTigerHill, which marks the first-time help as seen and then sets the Support
 * object active or not. Run sends commands such as fire, wait, click and key in order. The waits
 * move time forward in steps, so pairs of asserts on either side of a wait pin the moment an event
 * happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level3Tests : SceneTest
{
	// Starts a Tiger Hill part; without its support soldier, only the player's shots kill.
	private void StartTigerHill(string part, bool withSupport = false)
	{
		StartMission(part);
		Obj("Support").SetActive(withSupport);
	}

	/// <summary>
	/// Reads the hitPoints field of the FPSPlayer on the object named Player.
	/// </summary>
	private static float PlayerHitPoints()
	{
		return Get<FPSPlayer>("Player").hitPoints;
	}

	[Fact]
	public void PartsOneAndTwoHandOverThroughTheLoadingScreen()
	{
		StartTigerHill("Level_3.1");
		Run("fire Terrorist_1", "fire Terrorist_2");
		Assert.False(GameConstants.FirstShotFired);
		// The weapon is still active at 1.9 s, and by 2.1 s it is off and the loading canvas is
		// on, so the handover starts between the two.
		Run("wait 1.9");
		Assert.True(Obj("Weapon").activeSelf);
		Run("wait 0.2");
		Assert.False(Obj("Weapon").activeSelf);
		Assert.True(Obj("LoadingCanvas").activeSelf);
		// The scene is still part one at 3.4 s and has become part two by 3.6 s.
		Run("wait 1.3");
		Assert.Equal("Level_3.1", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Level_3.2", Application.loadedLevelName);
		// This is a newly loaded scene, so its Support object has to be switched off again to keep
		// the kills to the player's shots.
		Obj("Support").SetActive(false);
		// In part two, FirstShotFired is still false 1.2 s after the load and is true by 1.5 s.
		Run("wait 1.2");
		Assert.False(GameConstants.FirstShotFired);
		Run("wait 0.3");
		Assert.True(GameConstants.FirstShotFired);

		Run("fire Terrorist_1", "fire Terrorist_2", "wait 3.6");
		Assert.Equal("Level_3.3", Application.loadedLevelName);
	}

	[Fact]
	public void PartThreeWinsTheMissionAndEndsTheGame()
	{
		PlayerPrefs.SetInt("Level3Unlocked", 1);
		StartTigerHill("Level_3.3");
		// The expected result of this sequence is two medals, which is saved under
		// MedalCount_TigerHill and reported in the GA line.
		Run("fire Terrorist_1", "fire", "fire Terrorist_2");
		Assert.Equal(2, PlayerPrefs.GetInt("MedalCount_TigerHill"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Unlocked"));
		Assert.Contains("GA: Level3Win, Medal count 2", Output);
		Run("wait 1.1");
		Assert.Equal("LevelWin", Application.loadedLevelName);
		// After Tiger Hill the next-mission button stays hidden, and Continue with a 4.1 s wait
		// reaches the final screen.
		Assert.False(Obj("BtnNextMission").activeSelf);
		Run("click LevelEnd.OnBtnContinueClicked", "wait 4.1");
		Assert.True(Obj("FinalScreen").activeSelf);
		Run("click LevelEnd.OnBtnLevelSelectClicked");
		Assert.Equal(2, MedalsWon("BtnLevel3"));
	}

	[Fact]
	public void TerroristsFireAtThePlayerAndReloadAfterTheirBullets()
	{
		StartTigerHill("Level_3.1");
		// One shot each as the scene starts: Terrorist_1 hits the body, Terrorist_2 the lean collider.
		Assert.InRange(PlayerHitPoints(), 80.0f, 89.99f);
		// Within 0.1 s Terrorist_1 ducks and the player is down to 50 hit points or fewer.
		Run("wait 0.1");
		Assert.True(Get<NPCController>("Terrorist_1").Duck);
		Assert.InRange(PlayerHitPoints(), 0.0f, 50.0f);
		// The saved value stays unchanged for the next 0.8 s, so neither terrorist fires while
		// reloading, and the animator's duck bool follows Duck.
		float hitPoints = PlayerHitPoints();
		Run("wait 0.8");
		Assert.Equal(hitPoints, PlayerHitPoints());
		Assert.True(Get<Animator>("Terrorist_1").Bools["duck"]);
		// Terrorist_1 fires on from a height, aiming by its eye above its feet; Terrorist_2 is
		// stopped in its reload.
		Obj("Terrorist_1").transform.position = new Vector3(0, 5, 25);
		Get<NPCController>("Terrorist_1").ShouldRaiseEyeLevel = true;
		Get<NPCController>("Terrorist_2").StopCoRoutines(true);
		// Within 0.2 s Terrorist_1 stands and hits the player again, while the stopped Terrorist_2
		// stays ducked.
		Run("wait 0.2");
		Assert.False(Get<NPCController>("Terrorist_1").Duck);
		Assert.True(PlayerHitPoints() < hitPoints);
		Assert.True(Get<NPCController>("Terrorist_2").Duck);
	}

	[Fact]
	public void TheSupportSoldierShootsItsFirstLiveTargetDeadForItsSquad()
	{
		StartTigerHill("Level_3.1", true);
		Get<NPCController>("Support").ShouldRaiseEyeLevel = true;
		// Terrorist_1 has already lost some hit points, and Terrorist_2 is untouched at 100.
		Assert.InRange(Get<CharacterDamage>("Terrorist_1").hitPoints, 80.0f, 90.0f);
		Assert.Equal(100.0f, Get<CharacterDamage>("Terrorist_2").hitPoints);
		// After 0.3 s Terrorist_1 has been removed from the scene and from the squad roster, and
		// Terrorist_2 still has 100 hit points.
		Run("wait 0.3");
		Assert.Null(GameObject.Find("Terrorist_1"));
		Assert.Equal(100.0f, Get<CharacterDamage>("Terrorist_2").hitPoints);
		Assert.Equal(new[] { "Terrorist_2" }, Get<SquadManager>("EnemySquad").SquadRoster.Select(t => t.name));
	}

	[Fact]
	public void BunkerClearHidesTheBunkerAndShowsTheDummySoldier()
	{
		StartTigerHill("Level_3.1");
		// Clearing bunker 1 switches off all four of the first bunker's player objects and records
		// 1 as the current bunker.
		Run("click GameManager_Level_3.BunkerClear 1");
		Assert.True(new[] { "PlayerCamera_1", "PlayerEffects_1", "PlayerFPS_1", "PlayerWeapons_1" }.All(o => !Obj(o).activeSelf));
		Assert.Equal(1, GameManager_Level_3.CurrentBunker);
		Assert.True(Obj("DummySoldier").activeSelf);
		// A replay begins again at the first bunker.
		Run("key Escape", "click GameManager.OnBtnReplayClicked", "wait 0.1", "click GameManager_Level_3.BunkerClear 1");
		Assert.False(Obj("PlayerCamera_1").activeSelf);
	}

	[Fact]
	public void AnAssaultTerroristRunsToTheSecondBunkerAndFiresFromThere()
	{
		StartTigerHill("Level_3.1");
		// Setting Run sends Terrorist_2 toward (15, 0, 5). Within 3 s it is within 0.3 units of
		// that point, with Run cleared, Shoot set and its NavMeshAgent disabled.
		NPCController runner = Get<NPCController>("Terrorist_2");
		runner.Run = true;
		Run("wait 3");
		Assert.True(Vector3.Distance(new Vector3(15, 0, 5), runner.transform.position) <= 0.3f);
		Assert.False(runner.Run);
		Assert.True(runner.Shoot);
		Assert.False(Get<NavMeshAgent>("Terrorist_2").enabled);
		Assert.Same(Obj("Player"), Get<NPCController>("Terrorist_1").CurrentTarget_Prop);
		float hitPoints = PlayerHitPoints();
		Run("wait 0.1");
		Assert.True(PlayerHitPoints() < hitPoints);
	}

	[Fact]
	public void EnemyRunTestSendsTheAgentOnKeyA()
	{
		// After 1 s the enemy is still at the origin. Key A sends it off, and 3 s later it sits
		// exactly on the Destination position.
		Run("load EnemyRunTest", "wait 1");
		Assert.Equal(Vector3.zero, Obj("Enemy").transform.position);
		Run("key A", "wait 3");
		Assert.Equal(Obj("Destination").transform.position, Obj("Enemy").transform.position);
	}

	[Fact]
	public void ReplayNextMissionAndTheOlderNameLoadPartOne()
	{
		StartTigerHill("Level_3.2");
		// Replay from the pause screen in part two returns to part one and logs the replay with
		// its source.
		Run("key Escape", "click GameManager.OnBtnReplayClicked");
		Assert.Contains("GA: Level3Replay, PauseScreen", Output);
		Assert.Equal("Level_3.1", Application.loadedLevelName);

		// From LevelWin, Replay after Tiger Hill and Next Mission after NH1 both load part one.
		GameManager.LastLevelPlayed = GameManager.Level.TigerHill;
		Run("load LevelWin", "click LevelEnd.OnBtnReplayClicked");
		Assert.Equal("Level_3.1", Application.loadedLevelName);

		GameManager.LastLevelPlayed = GameManager.Level.NH1;
		Run("load LevelWin", "click LevelEnd.OnBtnNextMissionClicked", "wait 1.1");
		Assert.Contains("GA: Level3Start", Output);
		Assert.Equal("Level_3.1", Application.loadedLevelName);
		Assert.True(Obj("DebriefPanel").activeSelf);
		// Closing the debrief and calling StartLevel2 leaves the part number at 1.
		Run("click GameManager.OnBtnCloseClicked", "click GameManager.StartLevel2");
		Assert.Equal(1, Get<GameManager>("GameManager").TigerHillPartNumber);
	}
}
