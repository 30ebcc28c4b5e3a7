using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// In this level the following actions will occur as may be seen fit:
/// 0) Initialization for level one
///     - Freeze player movement and mouse look for 2 seconds, instantiate first three terrorists (one in trench and other two in rear)
///     
/// 1) Destruction of gramaphone by player or supporting soldier.
///     - Destroyed by player : One terrorist will rise from trench (Terrorist_4) and fire at random and then move back into trench to reload and fire again.
///         Remaining supporting soldiers will attack terrorists firing in random directions.
///         
///     - Destroyed by supporting soldier : Terrorist_4 appears in the bunker. This means that the destroyed bunker was the last remaining bunker.    
/// </summary>
public class GameManager_Level_3 : MonoBehaviour
{
    public List<NPCController> SupportSoldierTable;
    public List<NPCController> TerroristSoldierTable;

    public static List<string> SupportSoldierNames;
    /// <summary>
    /// Static; Start sets it back to 0, so a replayed level begins at the first bunker.
    /// </summary>
    public static int CurrentBunker = 0;
    public static int PerBunkerTerroristHeadCount = 0;

    public GameObject[] PlayerCamera;
    public GameObject[] PlayerEffects;
    public GameObject[] PlayerFPS;
    public GameObject[] PlayerWeapons;
    public GameObject[] PlayerPositions;
    public GameObject DummySoldier;

    public static List<string> TerroristSoldierNames = null;
    public GameObject Terrorist_4_Location;
    public GameObject Terrorist_1_Location;
    public static int TerroristsSummonedInSecondBunker = 0;
    // Use this for initialization
    void Start () {

        // Name lists are rebuilt on every start from the soldiers assigned at that moment.
        SupportSoldierNames = new List<string>();
        TerroristSoldierNames = new List<string>();
        CurrentBunker = 0;

        foreach (NPCController supportsoldier in SupportSoldierTable)
        {
            SupportSoldierNames.Add(supportsoldier.name);
        }

        foreach (NPCController terroristsoldier in TerroristSoldierTable)
        {
            TerroristSoldierNames.Add(terroristsoldier.name);
        }
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Turns off the current bunker's camera, effects, FPS and weapon, then advances the index.
    /// Each array needs an entry for every bunker cleared.
    /// </summary>
    public void BunkerClear(int bunkerToMove)
    {
        PlayerCamera[CurrentBunker].SetActive(false);
        PlayerEffects[CurrentBunker].SetActive(false);
        PlayerFPS[CurrentBunker].SetActive(false);
        PlayerWeapons[CurrentBunker].SetActive(false);

        ++CurrentBunker;

        DummySoldier.SetActive(true);
    }
}
