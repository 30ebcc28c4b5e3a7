// The scene table: for each scene name the code loads, a builder that makes the objects its
// scripts look up or are linked to in the inspector. Art is blank placeholder sprites.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder only creates objects and sets links between them. Engine.LoadScene runs a builder
/// after marking the old objects destroyed, then calls Awake and Start on the new scripts. So every
/// link a script reads in Awake or Start must be set before the builder returns.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Main calls this before loading preload. Application.LoadLevel refuses any name
	/// missing from Engine.Scenes, so every scene name the scripts load needs an entry here, and
	/// several names may share one builder.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["preload"] = Preload;
		Engine.Scenes["Intro"] = Intro;
		Engine.Scenes["LevelSelection"] = LevelSelection;
		// LevelWin and LevelLose share one builder; the flag decides which buttons start active
		// and whether a defeat text is made.
		Engine.Scenes["LevelWin"] = () => LevelEndScreen(false);
		Engine.Scenes["LevelLose"] = () => LevelEndScreen(true);
		Engine.Scenes["Level_1"] = Level1;
		// Older names of the code for the first mission and the mission selection.
		Engine.Scenes["Main"] = Level1;
		Engine.Scenes["LevelSelectScreen"] = LevelSelection;
		Engine.Scenes["Level_2"] = Level2;
		Engine.Scenes["Level_NH1"] = Level2;
		Engine.Scenes["LoseScreen"] = () => LevelEndScreen(true);
		// The three Tiger Hill parts use one builder that takes the part number, and
		// Level_TigerHill starts at part 1.
		Engine.Scenes["Level_3.1"] = () => Level3(1);
		Engine.Scenes["Level_3.2"] = () => Level3(2);
		Engine.Scenes["Level_3.3"] = () => Level3(3);
		Engine.Scenes["Level_TigerHill"] = () => Level3(1);
		Engine.Scenes["EnemyRunTest"] = EnemyRun;
	}

	/// <summary>
	/// Pass active false for objects that a script shows later. With no parent the object is a
	/// scene root, and the show command prints each root at the top level.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		return new GameObject(name, parent == null ? null : parent.transform, active);
	}

	/// <summary>
	/// A sprite with only a name. Show prints that name in brackets for an enabled Image, so the
	/// name is all that stands for the art.
	/// </summary>
	private static Sprite Blank(string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>
	/// A text on a new child object. Show prints its text in quotes and skips it, with its
	/// children, while it is inactive.
	/// </summary>
	private static Text Label(string name, GameObject parent, string text, bool active = true)
	{
		Text label = Obj(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	private static Image Picture(string name, GameObject parent, string sprite, bool active = true)
	{
		Image image = Obj(name, parent, active).AddComponent<Image>();
		image.sprite = Blank(sprite);
		return image;
	}

	private static void Preload()
	{
		preload loader = Obj("Preload").AddComponent<preload>();
		// Five bars, each with its renderer off, so show lists none of them until a script enables
		// them.
		loader.bars = new SpriteRenderer[5];
		for (int i = 0; i < 5; i++)
		{
			loader.bars[i] = Obj("Bar" + (i + 1), loader.gameObject).AddComponent<SpriteRenderer>();
			loader.bars[i].enabled = false;
		}
	}

	private static void Intro()
	{
		Obj("IntroScreen").AddComponent<IntroScreen>();
		// Show prints roots whose name ends in Canvas without world positions, so the UI roots
		// here are all named Canvas.
		Label("BtnPlay", Obj("Canvas"), "Play");
	}

	private static GameObject MissionButton(GameObject panel, int mission)
	{
		GameObject button = Obj("BtnLevel" + mission, panel);
		// Mission 1 starts at alpha 1 and missions 2 and 3 at 0.5.
		button.AddComponent<CanvasGroup>().alpha = mission == 1 ? 1.0f : 0.5f;
		Label("TxtMission", button, "Mission " + mission);
		for (int i = 1; i <= 3; i++)
		{
			// Each button gets three medal images, all empty at first and tagged Medal; the won
			// sprite is handed to LevelManager separately.
			Picture("Medal" + i, button, "Medal_Empty").tag = "Medal";
		}
		return button;
	}

	private static void LevelSelection()
	{
		GameObject canvas = Obj("Canvas");
		LevelManager manager = Obj("LevelManager").AddComponent<LevelManager>();
		manager.Sprite_Medal_Won_LevelSelection = Blank("Medal_Won");
		manager.LevelSelectionPanel = Obj("LevelSelectionPanel", canvas);
		manager.BtnLevel1 = MissionButton(manager.LevelSelectionPanel, 1);
		manager.BtnLevel2 = MissionButton(manager.LevelSelectionPanel, 2);
		manager.BtnLevel3 = MissionButton(manager.LevelSelectionPanel, 3);
		// Locks sit only under the buttons of missions 2 and 3; mission 1 has none.
		manager.Image_Level2Lock = Picture("Image_Level2Lock", manager.BtnLevel2, "Lock");
		manager.Image_Level3Lock = Picture("Image_Level3Lock", manager.BtnLevel3, "Lock");
		// The debrief panel and its three mission texts all start inactive, so both the panel and
		// a text must be activated before show lists that text.
		manager.DebriefPanel = Obj("DebriefPanel", canvas, false);
		Label("TxtMission1", manager.DebriefPanel, "Mission 1, the Bridge: take down the three squads.", false);
		Label("TxtMission2", manager.DebriefPanel, "Mission 2, NH1: save the convoy from the rocket soldier.", false);
		Label("TxtMission3", manager.DebriefPanel, "Mission 3, Tiger Hill: clear the bunkers.", false);
		manager.NotEnoughMedalsPanel = Label("NotEnoughMedalsPanel", canvas, "Not enough medals", false).gameObject;
		manager.HelpPanel = Label("HelpPanel", canvas, "Help", false).gameObject;
		manager.PlayerImage = Picture("PlayerImage", canvas, "Player").gameObject;
		// Settings and LevelManager hold the same LevelSelectionPanel object, so hiding it from
		// either one hides it for both.
		Settings settings = Obj("Settings", canvas).AddComponent<Settings>();
		settings.LevelSelectionPanel = manager.LevelSelectionPanel;
		settings.ControlsPanel = Label("ControlsPanel", canvas, "Controls", false).gameObject;
		Obj("SceneLoader").AddComponent<SceneLoader>();
		Obj("LoadURL").AddComponent<LoadURL>();
	}

	private static void LevelEndScreen(bool lost)
	{
		GameObject canvas = Obj("Canvas");
		LevelEnd end = Obj("LevelEnd").AddComponent<LevelEnd>();
		end.Sprite_Level1_BG = Blank("Bridge_BG");
		end.Sprite_Level2_BG = Blank("NH1_BG");
		end.Sprite_Level3_BG = Blank("TigerHill_BG");
		end.Sprite_Medal_Won_LevelWin = Blank("Medal_Won");
		end.ButtonsAndMedalsPanel = Obj("ButtonsAndMedalsPanel", canvas);
		// ButtonPanel is the parent of the four buttons, so hiding it hides all of them from show.
		end.ButtonPanel = Picture("ButtonPanel", end.ButtonsAndMedalsPanel, "Blank_BG").gameObject;
		end.MedalTable = new List<GameObject>();
		// MedalTable holds three empty medals in order, with Medal1 first.
		for (int i = 1; i <= 3; i++)
		{
			end.MedalTable.Add(Picture("Medal" + i, end.ButtonsAndMedalsPanel, "Medal_Empty").gameObject);
		}
		// Next Mission starts active only after a win; Continue always starts inactive.
		end.BtnNextMission = Label("BtnNextMission", end.ButtonPanel, "Next Mission", !lost).gameObject;
		end.BtnContinue = Label("BtnContinue", end.ButtonPanel, "Continue", false).gameObject;
		Label("BtnReplay", end.ButtonPanel, "Replay");
		Label("BtnMissionSelect", end.ButtonPanel, "Mission Select");
		end.BtnMiroNix = Label("BtnMiroNix", canvas, "MiroNix").gameObject;
		end.VictoryPanel = Label("VictoryPanel", canvas, "Victory! Operation complete.", false).gameObject;
		end.PlayerCharacter = Picture("PlayerCharacter", canvas, "Player").gameObject;
		end.FinalScreen = Label("FinalScreen", canvas, "Thanks for playing", false).gameObject;
		// Only the lose screen gets a defeat-reason text, empty at first. On a win this field is
		// left unassigned.
		if (lost)
		{
			end.TxtDefeatReason = Label("TxtDefeatReason", canvas, "");
		}
		Obj("SceneLoader").AddComponent<SceneLoader>();
	}

	// What every mission scene has: the GameManager, linked to the player, the weapon and the panels.
	private static GameManager Mission(GameManager.Level level, float enemies)
	{
		GameManager manager = Obj("GameManager").AddComponent<GameManager>();
		manager.gameObject.AddComponent<AudioSource>();
		manager.LevelToPlay = level;
		manager.NumberOfEnemies = enemies;
		GameObject player = Obj("Player");
		player.layer = 11;
		player.tag = "Player";
		manager.Player = player.AddComponent<FPSPlayer>();
		player.AddComponent<Ironsights>();
		player.AddComponent<FPSRigidBodyWalker>();
		player.AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
		// A side box 0.8 to the right of the player. Its LeanColliderDamage passes hits on to the
		// player's FPSPlayer, so damage to either box lowers the same hitPoints.
		GameObject lean = Obj("LeanCollider", player);
		lean.layer = 11;
		lean.transform.localPosition = new Vector3(0.8f, 0, 0);
		lean.AddComponent<LeanColliderDamage>().FPSPlayerComponent = manager.Player;
		lean.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 0.5f);
		manager.FPSPlayerWeapon = Obj("Weapon", player);
		// WeaponBehavior.Fire casts its ray from this point, 1.6 above the player's origin, along
		// the weapon's forward. The fire command first turns the weapon toward a named target.
		manager.FPSPlayerWeapon.transform.localPosition = new Vector3(0, 1.6f, 0);
		manager.Weapon = manager.FPSPlayerWeapon.AddComponent<WeaponBehavior>();

		GameObject canvas = Obj("Canvas");
		manager.MainPanel = Picture("MainPanel", canvas, "MainPanel").gameObject;
		manager.Sprite_Pause = Picture("Sprite_Pause", canvas, "Pause").gameObject;
		manager.PausePanel = Obj("PausePanel", canvas, false);
		manager.BtnResume = Label("BtnResume", manager.PausePanel, "Resume").gameObject;
		manager.BtnRestartMission = Label("BtnRestartMission", manager.PausePanel, "Restart Mission").gameObject;
		manager.BtnMissionSelect = Label("BtnMissionSelect", manager.PausePanel, "Mission Select").gameObject;
		manager.BtnHelp = Label("BtnHelp", manager.PausePanel, "Help").gameObject;
		manager.HelpPanel = Label("HelpPanel", manager.PausePanel, "Help: aim and fire, Escape pauses.", false).gameObject;
		manager.DebriefPanel = Label("DebriefPanel", canvas, "Mission debrief", false).gameObject;
		manager.FirstTimeHelpPanel = Label("FirstTimeHelpPanel", canvas, "How to play: aim and fire.", false).gameObject;
		// OutcomeText starts empty, so show prints it as a pair of quotes until a script sets it.
		manager.OutcomeText = Label("OutcomeText", canvas, "");
		manager.Level1Timer = Obj("Level1Timer", canvas).AddComponent<Slider>();
		// Every mission gets a TimeAmount of 300. Squads starts empty, and the Squad helper adds
		// to it.
		manager.TimeAmount = 300.0f;
		manager.Squads = new List<SquadManager>();
		return manager;
	}

	// A soldier of the kit: AI, CharacterDamage, a box collider on layer 13, tag Flesh.
	private static GameObject Soldier(string name, GameObject parent, Vector3 position, bool active = true)
	{
		GameObject soldier = Obj(name, parent, active);
		soldier.transform.position = position;
		soldier.layer = 13;
		soldier.tag = "Flesh";
		// attackRange is the only AI range set; shootRange and listenRange stay at their default.
		soldier.AddComponent<AI>().attackRange = 30.0f;
		soldier.AddComponent<CharacterDamage>();
		BoxCollider box = soldier.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		// The box spans heights 0 to 2 above the soldier's position. For a player and a soldier on
		// the same ground, the weapon's ray at height 1.6 passes through it.
		box.size = new Vector3(1, 2, 1);
		return soldier;
	}

	private static SquadManager Squad(GameManager manager, string name, SquadManager.Squad number)
	{
		// Each squad is added to manager.Squads and keeps a link back to the manager. Whenever any
		// soldier dies, CharacterDamage reads squad.GameManager on every SquadManager, so each
		// squad needs that link.
		SquadManager squad = Obj(name).AddComponent<SquadManager>();
		squad.SquadNumber = number;
		squad.GameManager = manager;
		squad.SquadRoster = new List<GameObject>();
		manager.Squads.Add(squad);
		return squad;
	}

	private static void Level1()
	{
		// 6 enemies: three squads of two soldiers.
		GameManager manager = Mission(GameManager.Level.Bridge, 6);
		for (int i = 1; i <= 3; i++)
		{
			// Squad numbers come from casting the counter 1 to 3 to the enum.
			SquadManager squad = Squad(manager, "Squad_" + i, (SquadManager.Squad)i);
			squad.ChargingSquad = i == 3;
			for (int j = 1; j <= 2; j++)
			{
				// x is j*8-12, giving -4 and 4; z is 40+i*15, giving 55, 70 and 85 for squads 1 to
				// 3. Only squad 1 starts active.
				GameObject soldier = Soldier("Soldier_" + i + "_" + j, squad.gameObject, new Vector3(j * 8 - 12, 0, 40 + i * 15), i == 1);
				// Squad 2 starts with its AI disabled, while squads 1 and 3 have it enabled.
				soldier.GetComponent<AI>().enabled = i != 2;
				if (i == 3)
				{
					// Each squad 3 soldier gets its own destination at z 65, 20 nearer than its
					// start at 85, keeping its x.
					soldier.GetComponent<AI>().Destination = Obj("Destination_3_" + j);
					soldier.GetComponent<AI>().Destination.transform.position = new Vector3(j * 8 - 12, 0, 65);
				}
				squad.SquadRoster.Add(soldier);
			}
		}
	}

	// A soldier run by NPCController, with its eye at eye height.
	private static NPCController Fighter(string name, NPCType type, Vector3 position, GameManager manager)
	{
		// No parent is passed, so each fighter is a scene root.
		NPCController npc = Soldier(name, null, position).AddComponent<NPCController>();
		npc.Type = type;
		npc.gameObject.AddComponent<NPCAttack>();
		npc.gameObject.AddComponent<Animator>();
		npc.gameObject.AddComponent<AudioSource>();
		npc.EnemyEye = Obj("EnemyEye", npc.gameObject).transform;
		npc.EnemyEye.localPosition = new Vector3(0, 1.6f, 0);
		npc.VisionDepth = 100.0f;
		npc.DamageOnNPC = 10.0f;
		npc.DamageOnPlayer = 5.0f;
		npc.Bullets = 5;
		npc.ReloadTime = 1.0f;
		// manager.Player must already be set, so Mission has to run before any Fighter.
		npc.PlayerAsTarget = manager.Player.gameObject;
		// TargetTable starts empty; the level builders fill it once both sides exist.
		npc.TargetTable = new List<NPCController>();
		return npc;
	}

	private static void Level2()
	{
		// 3 enemies, the size of EnemySquad: the rocket soldier and two terrorists.
		GameManager manager = Mission(GameManager.Level.NH1, 3);
		manager.Truck = new List<ArmyTruck>();
		manager.Explosion = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			ArmyTruck truck = Obj("Truck_" + (i + 1)).AddComponent<ArmyTruck>();
			truck.tag = "ArmyTruck";
			// The trucks stand in a line at x 30, at z 20, 30 and 40. Only the first truck starts
			// with StopTruck false.
			truck.transform.position = new Vector3(30, 1, 20 + i * 10);
			truck.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.5f, 2, 5);
			truck.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			truck.StopTruck = i > 0;
			manager.Truck.Add(truck);
			// Each truck has one inactive explosion at the same index in manager.Explosion.
			manager.Explosion.Add(Obj("Explosion_" + (i + 1), null, false));
		}
		GameTimer timer = Obj("GameTimer").AddComponent<GameTimer>();
		timer.TimeForTruckSpawn = 5.0f;
		timer.GameManager = manager;
		InvisibleWall wall = Obj("InvisibleWall").AddComponent<InvisibleWall>();
		wall.tag = "InvisibleWall_1";
		wall.GameManager = manager;
		wall.transform.position = new Vector3(30, 1, 0);
		BoxCollider wallBox = wall.gameObject.AddComponent<BoxCollider>();
		wallBox.isTrigger = true;
		// A 6 by 4 by 1 trigger across the truck line at z 0, 20 units before the first truck.
		wallBox.size = new Vector3(6, 4, 1);

		// The warhead is built once and left inactive; the launcher only holds it as PfWarhead.
		Warhead warhead = Obj("Warhead", null, false).AddComponent<Warhead>();
		warhead.WarheadVelocity = 2000.0f;
		warhead.gameObject.AddComponent<Rigidbody>();
		warhead.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		warhead.WarheadBody = Obj("WarheadBody", warhead.gameObject);
		warhead.WarheadBody.AddComponent<Renderer>();
		warhead.SmokeTrail = Obj("SmokeTrail", warhead.gameObject);

		NPCController rocketMan = Fighter("RocketSoldier", NPCType.RocketMan, new Vector3(40, 0, 0), manager);
		rocketMan.gameObject.AddComponent<NavMeshAgent>();
		AI rocketAI = rocketMan.GetComponent<AI>();
		rocketAI.IsRPGMan = true;
		rocketAI.objectWithAnims = Obj("RocketSoldierModel", rocketMan.gameObject);
		rocketAI.objectWithAnims.AddComponent<Animation>();
		RPGBehavior launcher = rocketMan.gameObject.AddComponent<RPGBehavior>();
		launcher.LauncherPosition = Obj("LauncherPosition", rocketMan.gameObject).transform;
		// With the soldier unrotated, the launch point is at x 38. It faces -x, toward the truck
		// line at x 30.
		launcher.LauncherPosition.localPosition = new Vector3(-2, 1.5f, 0);
		launcher.LauncherPosition.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		launcher.PfWarhead = warhead.gameObject;
		launcher.GameManager = manager;
		manager.RPGMen = new List<GameObject> { rocketMan.gameObject };

		GameManager_Level_2 level = Obj("GameManager_Level_2").AddComponent<GameManager_Level_2>();
		level.RPGMoveToLocation = Obj("RPGMoveToLocation");
		level.RPGMoveToLocation.transform.position = new Vector3(45, 0, 5);
		level.SupportSoldierTable = new List<NPCController>();
		level.TerroristSoldierTable = new List<NPCController>();
		for (int i = 0; i < 2; i++)
		{
			// Supports stand at x -20 and -16, z 30. Terrorists stand at the same x values at z
			// 60, 30 units further on.
			level.SupportSoldierTable.Add(Fighter("Support_" + (i + 1), NPCType.CoverForSniper, new Vector3(-20 + i * 4, 0, 30), manager));
			level.TerroristSoldierTable.Add(Fighter("Terrorist_" + (i + 1), NPCType.TerroristAssault, new Vector3(-20 + i * 4, 0, 60), manager));
		}
		// The TargetTable of each fighter gets every fighter of the other side, filled only after
		// both lists are complete.
		foreach (NPCController support in level.SupportSoldierTable)
		{
			support.TargetTable.AddRange(level.TerroristSoldierTable);
		}
		foreach (NPCController terrorist in level.TerroristSoldierTable)
		{
			terrorist.TargetTable.AddRange(level.SupportSoldierTable);
		}

		// EnemySquad holds the rocket soldier first, then the terrorists; the supports are in no
		// squad.
		SquadManager squad = Squad(manager, "EnemySquad", SquadManager.Squad.One);
		squad.SquadRoster.Add(rocketMan.gameObject);
		squad.SquadRoster.AddRange(level.TerroristSoldierTable.Select(t => t.gameObject));
	}

	// A Tiger Hill part: terrorists firing at the player from the start, a support soldier and the
	// loading screen that leads to the next part.
	private static void Level3(int part)
	{
		// 2 enemies: the two terrorists of EnemySquad.
		GameManager manager = Mission(GameManager.Level.TigerHill, 2);
		manager.TigerHillPartNumber = part;
		LoadingScreen loading = Obj("LoadingScreen").AddComponent<LoadingScreen>();
		loading.LoadingCanvas = Obj("LoadingCanvas", null, false).AddComponent<Canvas>();
		// LoadingScreen gets the same Weapon object that holds the player's WeaponBehavior.
		loading.PlayerWeapons = manager.FPSPlayerWeapon;
		manager.LoadingScreen = loading.gameObject;

		GameManager_Level_3 level = Obj("GameManager_Level_3").AddComponent<GameManager_Level_3>();
		// Each of these arrays holds a single bare object.
		level.PlayerCamera = new[] { Obj("PlayerCamera_1") };
		level.PlayerEffects = new[] { Obj("PlayerEffects_1") };
		level.PlayerFPS = new[] { Obj("PlayerFPS_1") };
		level.PlayerWeapons = new[] { Obj("PlayerWeapons_1") };
		level.PlayerPositions = new[] { Obj("PlayerPosition_1") };
		level.DummySoldier = Obj("DummySoldier", null, false);
		level.TerroristSoldierTable = new List<NPCController>();
		SquadManager squad = Squad(manager, "EnemySquad", SquadManager.Squad.One);
		Vector3[] positions = { new Vector3(0, 0, 25), new Vector3(20, 0, 0) };
		for (int i = 0; i < 2; i++)
		{
			NPCController terrorist = Fighter("Terrorist_" + (i + 1), NPCType.TerroristAssault, positions[i], manager);
			terrorist.IsLevel3 = true;
			terrorist.ShootPlayerRightAway = true;
			// Fighters here link to GameManager_Level_3, not to the GameManager.
			terrorist.GameManager = level;
			level.TerroristSoldierTable.Add(terrorist);
			squad.SquadRoster.Add(terrorist.gameObject);
		}
		// Index 1 is the second terrorist, at (20,0,0). Only that terrorist gets a NavMeshAgent
		// and a point in the second bunker, 5 back along x and 5 ahead along z from its start.
		level.TerroristSoldierTable[1].gameObject.AddComponent<NavMeshAgent>();
		level.TerroristSoldierTable[1].LocationToMoveToInSecondBunker = new Vector3(15, 0, 5);

		NPCController support = Fighter("Support", NPCType.CoverForSniper, new Vector3(-10, 0, 5), manager);
		support.IsLevel3 = true;
		support.ShootNPCRightAway = true;
		support.GameManager = level;
		// The terrorists already exist at this point, so the support's TargetTable can be filled
		// right away.
		support.TargetTable.AddRange(level.TerroristSoldierTable);
		level.SupportSoldierTable = new List<NPCController> { support };
	}

	private static void EnemyRun()
	{
		EnemyRunTest test = Obj("Enemy").AddComponent<EnemyRunTest>();
		test.gameObject.AddComponent<NavMeshAgent>();
		// Enemy refers to the test object itself, which also carries the NavMeshAgent.
		test.Enemy = test.gameObject;
		test.Destination = Obj("Destination");
		test.Destination.transform.position = new Vector3(0, 0, 10);
	}
}
