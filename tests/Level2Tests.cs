/*
 * Drives Level_2, the NH1 mission, through the same scripted commands. It checks the rocket
 * soldier destroying the trucks, the convoy saved by shooting him, the firefight between support
 * soldiers and terrorists, the refresh of target tables, and the rocket man's run that starts the
 * truck timer. It also checks the replay and mission-two loading paths. StartNH1 clears two static
 * flags before every load, because static fields outlive a scene load and a test such as the
 * replay one sets them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level2Tests : SceneTest
{
	private void StartNH1()
	{
		GameTimer.StartTruckTimer = false;
		InvisibleWall.RPGManShot = false;
		StartMission("Level_2");
	}

	private static float HitPoints(string soldier)
	{
		return Get<CharacterDamage>(soldier).hitPoints;
	}

	[Fact]
	public void TheRocketSoldierDestroysTheTrucksOneByOneAndTheMissionIsLost()
	{
		StartNH1();
		// Within 5 s the rocket soldier has played "shoot", hit the first truck, shown Explosion_1
		// and played the GameManager's audio exactly once.
		Run("wait 5");
		Assert.Equal("shoot", Get<Animation>("RocketSoldierModel").played);
		Assert.Contains("Truck hit.", Output);
		Assert.True(Obj("Explosion_1").activeSelf);
		Assert.Equal(1, Get<AudioSource>("GameManager").timesPlayed);
		// Polls in 0.1 s steps until Find no longer returns Truck_1, which happens once it is
		// destroyed or inactive.
		while (GameObject.Find("Truck_1") != null)
		{
			Run("wait 0.1");
		}
		Assert.Equal(1, InvisibleWall.TruckIndex);
		Assert.True(GameConstants.FirstShotFired);
		// Truck_2 is halted 4.3 s later and moving again by 0.3 s after that.
		Run("wait 4.3");
		Assert.True(Get<ArmyTruck>("Truck_2").StopTruck);
		Run("wait 0.3");
		Assert.False(Get<ArmyTruck>("Truck_2").StopTruck);
		// The warhead fired at the second truck flies with its body shown again.
		while (Output.Split('\n').Count(line => line.StartsWith("Shoot projectile now.")) < 2)
		{
			// Polls in 0.02 s steps until the second "Shoot projectile now." line, that is, the
			// shot at the second truck.
			Run("wait 0.02");
		}
		Assert.True(GameObject.Find("WarheadBody").GetComponent<Renderer>().enabled);

		// 30 s more lets the remaining trucks be destroyed, which loses the mission with that
		// defeat reason.
		Run("wait 30");
		Assert.Contains("GA: Level2Lose", Output);
		Assert.Equal("LevelLose", Application.loadedLevelName);
		Assert.Equal("All trucks destroyed !", Get<Text>("TxtDefeatReason").text);
	}

	[Fact]
	public void ShootingTheRocketSoldierSavesTheConvoyAndTheSquadWinsTheMission()
	{
		StartNH1();
		Get<NPCController>("Support_1").VisionDepth = 1.0f;
		Get<NPCController>("Support_2").VisionDepth = 1.0f;
		Run("fire RocketSoldier");
		// With the rocket soldier shot, 6 s later the first truck has driven past z = -5 and no
		// projectile was ever fired.
		Assert.True(InvisibleWall.RPGManShot);
		Run("wait 6");
		Assert.True(Obj("Truck_1").transform.position.z < -5.0f);
		Assert.Equal(1, InvisibleWall.TruckIndex);
		Assert.DoesNotContain("Shoot projectile now.", Output);

		// Killing both terrorists wins with all 3 medals and unlocks Level 3. LevelWin is loaded
		// by 1.1 s.
		Run("fire Terrorist_1", "fire Terrorist_2");
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Unlocked"));
		Assert.Equal(3, PlayerPrefs.GetInt("MedalCount_NH1"));
		Assert.Contains("GA: Level2Win, Medal count 3", Output);
		Run("wait 1.1");
		Assert.Equal("LevelWin", Application.loadedLevelName);
		Assert.Equal("NH1_BG", Get<Image>("ButtonPanel").sprite.name);
		Run("click LevelEnd.OnBtnLevelSelectClicked", "click LevelManager.OnBtnMissionClicked 3");
		Assert.True(Obj("TxtMission3").activeInHierarchy);
	}

	[Fact]
	public void SupportSoldiersAndTerroristsFightOnlyAfterTheFirstShot()
	{
		StartNH1();
		// A friendly is put at the head of Support_1's table. After the first shot the table holds
		// only the two terrorists, so the refresh drops it.
		Get<NPCController>("Support_1").TargetTable.Insert(0, Get<NPCController>("Support_2"));
		Get<NPCController>("Terrorist_2").VisionDepth = 10.0f;
		// Support_2 fires from a height, aiming by its eye above its feet.
		Obj("Support_2").transform.position = new Vector3(-16, 5, 30);
		Run("wait 2");
		// For 2 s without a player shot, no one takes damage: all four soldiers stay at 100 hit
		// points.
		Assert.True(new[] { "Support_1", "Support_2", "Terrorist_1", "Terrorist_2" }.All(s => HitPoints(s) == 100.0f));

		Run("fire");
		Assert.Equal(new[] { "Terrorist_1", "Terrorist_2" }, Get<NPCController>("Support_1").TargetTable.Select(t => t.name));
		// The ranges allow for the random spread of a single exchange of fire. Support_2, firing
		// from height, takes no damage.
		Assert.InRange(HitPoints("Terrorist_1"), 60.0f, 80.0f);
		Assert.InRange(HitPoints("Support_1"), 80.0f, 90.0f);
		Assert.Equal(100.0f, HitPoints("Support_2"));
		Assert.True(Get<Animator>("Terrorist_1").Bools["shoot"]);
		Run("wait 1");
		// One second on, Terrorist_1 is gone and Terrorist_2 is the only one left in the enemy
		// roster.
		Assert.Null(GameObject.Find("Terrorist_1"));
		Assert.NotNull(GameObject.Find("Terrorist_2"));
		Assert.Equal(100.0f, HitPoints("Support_2"));
		Assert.Single(Get<SquadManager>("EnemySquad").SquadRoster, s => s.name == "Terrorist_2");
	}

	[Fact]
	public void ARefreshThatLeavesNoActiveTargetKeepsSearchingTheTable()
	{
		StartNH1();
		NPCController support = Get<NPCController>("Support_1");
		// Slot 1 gets a friendly and Terrorist_1 is switched off before the refresh. After the
		// shot, the table holds just Terrorist_1 and no exception was logged.
		support.TargetTable[1] = Get<NPCController>("Support_2");
		Obj("Terrorist_1").SetActive(false);
		support.AssessTargets();
		Run("fire");
		Assert.Equal(new[] { "Terrorist_1" }, support.TargetTable.Select(t => t.name));
		Assert.DoesNotContain("Exception", Output);
	}

	[Fact]
	public void TheRocketManRunsToItsPlaceAndStartsTheTruckTimer()
	{
		StartNH1();
		Get<NPCController>("RocketSoldier").RPGRun = true;
		// The timer has not started after 1 s. By 3 s the rocket man stands within 0.22 of
		// RPGMoveToLocation and the timer has started.
		Run("wait 1");
		Assert.False(GameTimer.StartTruckTimer);
		Run("wait 2");
		Assert.True(Vector3.Distance(Obj("RocketSoldier").transform.position, Obj("RPGMoveToLocation").transform.position) <= 0.22f);
		Assert.True(GameTimer.StartTruckTimer);
	}

	[Fact]
	public void ReplayNextMissionAndTheOlderNamesLoadMissionTwo()
	{
		StartNH1();
		InvisibleWall.TruckIndex = 2;
		InvisibleWall.RPGManShot = true;
		// Replay from the pause menu resets TruckIndex to 0 and RPGManShot to false, and loads
		// Level_2 a second time.
		Run("key Escape", "click GameManager.OnBtnReplayClicked");
		Assert.Contains("GA: Level2Replay, PauseScreen", Output);
		Assert.Equal(0, InvisibleWall.TruckIndex);
		Assert.False(InvisibleWall.RPGManShot);
		Assert.Equal(2, Output.Split('\n').Count(line => line.StartsWith("Loaded scene Level_2")));

		GameManager.LastLevelPlayed = GameManager.Level.Bridge;
		// Next mission from a bridge win loads Level_2 and shows its debrief by 1.1 s.
		Run("load LevelWin", "click LevelEnd.OnBtnNextMissionClicked", "wait 1.1");
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.True(Obj("DebriefPanel").activeSelf);
		// StartLevel1 on Level_2's manager sets LevelToPlay to NH1, and the LoseScreen name loads
		// a scene holding TxtDefeatReason.
		Run("click GameManager.OnBtnCloseClicked", "click GameManager.StartLevel1");
		Assert.Equal(GameManager.Level.NH1, Get<GameManager>("GameManager").LevelToPlay);
		Run("load LoseScreen");
		Assert.NotNull(GameObject.Find("TxtDefeatReason"));
	}
}
