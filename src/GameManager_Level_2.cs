using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// There are four types of game elements (non-playable) that will be present in this level.
/// 1) Enemy trucks (numbered as 1, 2, 3).
/// 2) People present in these trucks (numbered as 1 to 24).
/// 3) Human shield soldiers (Support) that the player has to protect (numbered as 1 to 12).
/// 4) Terrorists that will attack those soldiers (numbered as 1 to 12)
/// 
/// Here the GameManager will be responsible for 3 things.
/// 1) Grabbing, storing and maintaining the references of all trucks, enemy soldiers and support soldiers.
/// 2) Control all their actions, since just like the Bridge level, their actions are all pre-scripted.
///         The only player controlled actions that will change their behavior will be:
///         a) First shot fired.
///         b) Enemy truck 1 destroyed by RPG.
///         c) Support soldiers crossed trucks 1 and 2. 
///         
///         The changes that can possibly occur for enemy soldiers due to these actions are:
///         a) Some of enemy soldiers moving from their truck to the field to attack support soldiers.
///         b) Enemies attacking support soldiers when first shot is fired.
///         c) Enemies firing random shots at truck 1 even before RPG appears.
///         d) Random shots at player after first shot is fired.
///         e) RPG appears when truck 1 is destroyed.
/// </summary>
public class GameManager_Level_2 : MonoBehaviour
{
    /// <summary>
    /// These statics outlive scene loads. Start rebuilds only the name lists, and the counters are
    /// not reset here.
    /// </summary>
    public static GameObject SecondArmyTruck;
    public static GameObject CurrentArmyTruck = null;
    public static GameObject CurrentRPGMan = null;

    //To ensure RPG man only spawns after the player has passed the first truck
    public static int AssaultTerroristsKilled = 0;
    
    public static List<string> TerroristSoldierNames;
    public static List<string> SupportSoldierNames;
    public static int NumberOfTerroristsKilled;

    public List<ArmyTruck> TruckTable;

    public static int RPGMenDead        = 0;
    private bool changeAfterFirstShot   = false;
    private bool commandToAttackSupportGiven;

    public bool ChangeAfterFirstShot
    {
        get { return changeAfterFirstShot; }
        set { changeAfterFirstShot = value; }
    }

    public bool CommandToAttackSupportGiven
    {
        get { return commandToAttackSupportGiven; }
        set { commandToAttackSupportGiven = value; }
    }
    
    private bool attackSupportSoldiers;
    public static Transform RPGMoveLocation;
    
    public static bool FirstTruckBlownUp        = false;
    public static int TrucksDead                = 0;
    public static int TrucksPassed              = 0;

    public bool AttackSupportSoldiers
    {
        get { return attackSupportSoldiers; }
        set { attackSupportSoldiers = value; }
    }


    public List<NPCController> SupportSoldierTable;
    public List<NPCController> TerroristSoldierTable;


    public GameObject RPGSpawnLocation;
    public GameObject RPGMoveToLocation;
    public GameObject TerroristRPG;
 
    public GameObject Truck_1_SpawnLocation;
    public GameObject Truck_2_SpawnLocation;

    public GameObject ArmyTruck;

    // Use this for initialization
    void Start ()
    {
        // Names are captured once at start, so soldiers destroyed later stay listed.
        SupportSoldierNames = new List<string>();
        TerroristSoldierNames = new List<string>();

        // RPGMoveToLocation must be assigned, since its transform is exposed through a static.
        RPGMoveLocation = RPGMoveToLocation.transform;

        foreach(NPCController supportsoldier in SupportSoldierTable)
        {
            SupportSoldierNames.Add (supportsoldier.name);
        }

        foreach (NPCController terroristsoldier in TerroristSoldierTable)
        {
            TerroristSoldierNames.Add(terroristsoldier.name);
        }

        // Both sides take their orders here; the support soldiers wait for the first shot.
        ChangeAfterFirstShot = true;
        AttackSupportSoldiers = true;
        CommandToAttackSupportGiven = true;
    }
	
    // Update is called once per frame
    void Update ()
    {
        // One-shot: it applies only once the flag is set and the first shot has been fired, then
        // clears the flag. Setting it before any shot just waits.
        if (ChangeAfterFirstShot && GameConstants.FirstShotFired && SupportSoldierTable.Count > 0)
        {
            foreach (NPCController supportsoldier in SupportSoldierTable)
            {
                supportsoldier.RefreshTargets(true);
                supportsoldier.Duck = false;
                supportsoldier.StandFromCover = true;
                supportsoldier.Shoot = true;
                supportsoldier.TargetNPCFound = false;  // Added to ensure when search expires, support soldier ducks and searches for target
                supportsoldier.SupportAttackTerrorist = true;
            }

            ChangeAfterFirstShot = false;
        }

        // AttackSupportSoldiers stays set. CommandToAttackSupportGiven is the one-shot trigger,
        // and the orders are reapplied each time it is set.
        if (AttackSupportSoldiers && CommandToAttackSupportGiven)
        {
            foreach (NPCController terroristsoldier in TerroristSoldierTable)
            {
                // Terrorists may already be destroyed, which Unity reports as null.
                if (terroristsoldier != null)
                {
                    terroristsoldier.RefreshTargets(false);
                    terroristsoldier.TerroristAttackSupport = true;
                    terroristsoldier.TargetNPCFound = false;    // Added to ensure when search expires, terrorist ducks and searches for support
                    terroristsoldier.Shoot = true;
                    terroristsoldier.StopCoRoutines(true);
                }
            }

            CommandToAttackSupportGiven = false;
        }
    }
}
