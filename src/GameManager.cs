/*
 * Runs one level's flow: the freeze at the start of a level, pausing, counting squads taken down,
 * scoring on accuracy, and loading the win, lose and menu scenes. Start reads PlayerPrefs and the
 * static LoadMissionFromLevelEnd to decide whether, after a short delay, the first-time help panel
 * or the debrief panel appears with time frozen; OnBtnCloseClicked unfreezes it. Squad kills
 * arrive through AlertNextSquad, which either orders the next SquadManager to attack or calls
 * CalculateScores, whose GameWin coroutine loads the win scene. Static fields such as Score,
 * MedalCount, LastLevelPlayed and DefeatReason carry results into the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;


public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Used as the number of hits in the accuracy formula in CalculateScores.
	/// </summary>
	public float NumberOfEnemies;
	public FPSPlayer Player;
	private bool assaultOrdered = false;
	private bool gameEnded = false;
	public UnityEngine.UI.Text OutcomeText;
	
    public enum Level
    {
        Bridge,
        NH1,
        TigerHill,
        None
    }

	/// <summary>
	/// Only Bridge gets squad lookup in Start. Only Bridge and TigerHill can end the level in
	/// AlertNextSquad.
	/// </summary>
	public  Level LevelToPlay = Level.None;

	public bool IsIntro;
	public bool IsEndScreen;

    //Screen settings for pause screen
    [HideInInspector]
    public bool IsGamePaused = false;
    public GameObject MainPanel;
    public GameObject PausePanel;
    public GameObject DebriefPanel;
    public GameObject Sprite_Pause;
    public GameObject BtnResume;
    public GameObject BtnRestartMission;
    public GameObject BtnMissionSelect;
    public GameObject BtnHelp;
    public GameObject HelpPanel;
    public GameObject FPSPlayerWeapon;

    //Squads
	public List<SquadManager> Squads;
	private GameObject SquadOne;
	private GameObject SquadTwo;
	private GameObject SquadThree;
    private GameObject SquadFour;

	private IEnumerable<Transform> SquadOneTerrorists;
	private IEnumerable<Transform> SquadTwoTerrorists;
	private IEnumerable<Transform> SquadThreeTerrorists;

	/// <summary>
	/// Filled only for Bridge: one list per squad, holding that squad's direct child transforms in
	/// hierarchy order.
	/// </summary>
	public List<List<Transform>> SquadTable = new List<List<Transform>>();

	/// <summary>
	/// Set from Squads.Count only on the Bridge level; on other levels it stays 0.
	/// </summary>
	private int totalNumberOfSquads;

    public  int TotalNumberOfSquads
    {
        get { return totalNumberOfSquads; }
    }

	/// <summary>
	/// Goes up by one on each AlertNextSquad call and is never reset within a scene.
	/// </summary>
	private int squadsTakenDown;

    public  int SquadsTakenDown
    {
        get { return squadsTakenDown; }
    }

    /// <summary>
    /// Static, so the lose scene can read the reason GameLose stored before it loaded that scene.
    /// </summary>
    public static string DefeatReason = string.Empty;

    //Truck and RPG
    public List<GameObject> RPGMen;
    public List<ArmyTruck> Truck;
    public List<GameObject> Explosion;

    //Tiger Hill Stuff
    public int TigerHillPartNumber;
    
    //Loading Screen
    public GameObject LoadingScreen;

    //Audio file references
    public AudioClip RandomChatter_NH1; //Level_NH1
    public AudioClip Bridge_Audio_1; //Bridge
    public AudioClip Bridge_Audio_2; //Bridge
    public AudioClip TigerHill_1_Audio; //Level_TigerHill
    public AudioClip TigerHill_2_Audio; //Level_TigerHill
    public AudioClip TigerHill_3_Audio; //Level_TigerHill

	//Mission Update
    public static bool LoadMissionFromLevelEnd = false;

    //Game Score and medal
    public static float Score;
    public static int MedalCount;


    /// <summary>
    /// Static, so it survives scene loads. CalculateScores overwrites it with the level just won.
    /// </summary>
    public static Level LastLevelPlayed = Level.NH1;

    //Properties
    public Level LastLevelPlayed_Prop
    {
        get { return LastLevelPlayed; }
        set { LastLevelPlayed = value; }
    }

    private GUIStyle BigFont;

	//Level 1 Timer
	
	public UnityEngine.UI.Slider Level1Timer;
	/// <summary>
	/// Becomes the slider's maxValue in Start, but only when Level1Timer is assigned.
	/// </summary>
	public float TimeAmount;
    
    //Access to Weapon
    public WeaponBehavior Weapon;

    //First time users help panel
    public GameObject FirstTimeHelpPanel;

    /// <summary>
    /// Working copies; CalculateScores publishes them to the static Score and MedalCount.
    /// </summary>
    float score = 0.0f;
    int medalCount = 0;
    /// <summary>
    /// True while the start panel is showing, so Escape cannot pause or unpause over it.
    /// OnBtnCloseClicked clears it.
    /// </summary>
    private bool ignorePauseKey = false;
    /// <summary>
    /// Tells the Escape-to-resume path to close the pause help panel first, so the four pause
    /// buttons come back for the next pause.
    /// </summary>
    private bool pauseHelpPanelOn = false;

    /// <summary>
    /// Update reads this every frame without a null check, so Player must be assigned in the scene.
    /// </summary>
    private Ironsights playerIronSights;

    void Awake()
    {
        if (Player != null)
        {
            playerIronSights = Player.GetComponent<Ironsights>();
        }     
    }

    // Use this for initialization
    void Start()
    {
        Screen.fullScreen = false;
        // timeScale outlives scene loads, so a level replayed or left from the pause screen starts unfrozen.
        Time.timeScale = 1;

        // GetInt returns 0 for a key that was never set, so the help panel shows on a first run
        // until OnBtnCloseClicked stores 1.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            GameConstants.InitialDelayOn = true;
            ignorePauseKey = true;
            StartCoroutine(LevelStartDelay(2.0f));
        }

        if (LoadMissionFromLevelEnd)
        {
            GameConstants.InitialDelayOn = true;
            ignorePauseKey = true;

            // WaitForSeconds counts scaled time. Once this 1 s delay sets timeScale to 0, the 1.5
            // s terrorist delay below stalls until the debrief panel is closed.
            StartCoroutine(LevelStartDelay(1.0f));
        }
        
        // Tiger Hill parts 2 and later set FirstShotFired after 1.5 s; part 1 and every other
        // level start with it cleared.
        if(TigerHillPartNumber > 1)
        {
            StartCoroutine(TerroristsInitialAttackDelay(1.5f));
        }
        else
        {
            GameConstants.FirstShotFired = false;
        }

        BigFont = new GUIStyle();
        BigFont.fontSize = 40;

		if(Level1Timer != null)
		{
			Level1Timer.maxValue = TimeAmount;
		}

        GameTimer.StartTimer = true;

		// GameObject.Find returns null when Squad_1, Squad_2 or Squad_3 is missing, and the next
		// line would then throw. Enumerating a Transform yields its children, so each list holds
		// that squad's members.
		if(LevelToPlay == Level.Bridge)
		{
			SquadOne = GameObject.Find("Squad_1");
			SquadTwo = GameObject.Find("Squad_2");
			SquadThree = GameObject.Find("Squad_3");
			SquadOneTerrorists = SquadOne.transform.OfType<Transform>().ToList();
            
			SquadTwoTerrorists = SquadTwo.transform.OfType<Transform>().ToList();
			
			SquadThreeTerrorists = SquadThree.transform.OfType<Transform>().ToList();

			SquadTable.Add(SquadOneTerrorists.ToList());
			SquadTable.Add(SquadTwoTerrorists.ToList());
			SquadTable.Add(SquadThreeTerrorists.ToList());

			totalNumberOfSquads = Squads.Count;
		}
    }

    IEnumerator TerroristsInitialAttackDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameConstants.FirstShotFired = true;
    }

    /// <summary>
    /// Shows the help panel, or the debrief panel when arriving from a level end, then hides the
    /// weapon and freezes time. OnBtnCloseClicked undoes all three.
    /// </summary>
    IEnumerator LevelStartDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (!LoadMissionFromLevelEnd)
        {
            FirstTimeHelpPanel.SetActive(true);
        }
        else
        {
            if (DebriefPanel != null)
            {
                DebriefPanel.SetActive(true);
            }
        }

        FPSPlayerWeapon.gameObject.SetActive(false);
        Time.timeScale = 0;
    }

	IEnumerator WaitForAudioPlayback (float time)
	{
		yield return new WaitForSeconds(time);
		// Plays the AudioSource on this GameObject once the scaled-time delay has passed.
		audio.Play();
	}

	/// <summary>
	/// Example: 12 enemies and 15 bullets give 80, which is 3 medals; 20 bullets give 60, which is
	/// 2; 25 bullets give 48, which is 1. With no Weapon assigned nothing is scored and no win
	/// scene loads.
	/// </summary>
	public void CalculateScores()
	{
        if (Weapon != null)
        {
            //Accuracy formula = ((number of hits) / (number of bullets used)) * 100
            score = (NumberOfEnemies / Weapon.GetComponent<WeaponBehavior>().TotalBulletsUsed) * 100.0f;
            Debug.Log("Total Bullets Used = " + Weapon.GetComponent<WeaponBehavior>().TotalBulletsUsed);
            Debug.Log("Number of enemies = " + NumberOfEnemies);
            Debug.Log("Final score = " + score);

            if (score >= 80)
            {
                medalCount = 3;
            }
            else if (score >= 60 && score < 80.0f)
            {
                medalCount = 2;
            }
            else if (score < 60.0f)
            {
                medalCount = 1;
            }

            Debug.Log("Medal count = " + medalCount);
            GameManager.MedalCount = medalCount;
            GameManager.Score = score;

            GameManager.LastLevelPlayed = LevelToPlay;

            // The key has the form "MedalCount_Bridge". SetInt replaces whatever was stored
            // before, even a higher count.
            PlayerPrefs.SetInt("MedalCount_" + LevelToPlay.ToString(), medalCount);
            StartCoroutine(GameWin(score, medalCount));
        }
	}

	//This actions of this method will be overridden by every other level
	public void AlertNextSquad(int squad)
	{
		squadsTakenDown++;

        // Bridge ends on the third call, when the count reaches 3; TigerHill ends on the first.
        // Any other level always takes the else branch.
        if ((squadsTakenDown > 2 && LevelToPlay == Level.Bridge) || (squadsTakenDown > 0 && LevelToPlay == Level.TigerHill))
		{
			CalculateScores();
            
            // Any win on Bridge or TigerHill unlocks level 2.
            if (PlayerPrefs.GetInt("Level2Unlocked") == 0)
            {
                PlayerPrefs.SetInt("Level2Unlocked", 1);
            }

            if (LevelToPlay == Level.Bridge)
            {
                GA.instance.track("Level1Win", "Medal count", MedalCount);
            }
            else if (LevelToPlay == Level.TigerHill)
            {
                GA.instance.track("Level3Win", "Medal count", MedalCount);
            }

			return;
		}
		else
		{
			// Drops the head of Squads and orders the new head to attack, so Squads must be listed
			// in the order the squads engage.
			Squads.Remove(Squads.First());
			Squads.First().Attack();
		}
		
		
	}

    /// <summary>
    /// Part 1 moves the player to Level_3.2 and part 2 to Level_3.3 through the LoadingScreen
    /// component; any other part only logs.
    /// </summary>
    public void ChangePlayerPosition(int squad)
    {
        if (TigerHillPartNumber == 1)
        {
            LoadingScreen.GetComponent<LoadingScreen>().ChangePlayerPosition("Level_3.2");
        }
        else if (TigerHillPartNumber == 2)
        {
            LoadingScreen.GetComponent<LoadingScreen>().ChangePlayerPosition("Level_3.3");
        }
        else
        { 
            Debug.Log("Tiger Hill completed.");
        }
    }

    IEnumerator LoadPart(string partName)
    {
        // Half a second of scaled time, so this wait stalls while the game is paused.
        yield return new WaitForSeconds(0.5f);

        Application.LoadLevel(partName);
    }

    // Update is called once per frame
    void Update()
    {
        // While FirstShotFired is set, any AssaultOrdered flag is cleared on every frame.
        if (GameConstants.FirstShotFired)
        { 
            if(GameConstants.AssaultOrdered)
                GameConstants.AssaultOrdered = false;
        }

        // Escape is ignored entirely while the player is reloading.
        if (!playerIronSights.reloading)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !IsGamePaused && !ignorePauseKey)
            {
                IsGamePaused = true;
                // timeScale 0 makes Time.deltaTime 0, which freezes deltaTime-driven movement such
                // as ArmyTruck and every WaitForSeconds coroutine.
                Time.timeScale = 0;

                // Frees the cursor so the pause panel's buttons can be clicked.
                Screen.lockCursor = false;
                Screen.showCursor = true;

                if (Sprite_Pause != null)
                {
                    Sprite_Pause.SetActive(false);
                }

                if (PausePanel != null)
                {
                    PausePanel.SetActive(true);
                }

                if (FPSPlayerWeapon != null)
                {
                    FPSPlayerWeapon.SetActive(false);
                }
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && IsGamePaused && !ignorePauseKey)
            {
               
                    IsGamePaused = false;
                    Time.timeScale = 1;

                    if (pauseHelpPanelOn)
                    {
                        OnBtnPauseScreenCloseHelpClicked();
                    }

                    if (Sprite_Pause != null)
                    {
                        Sprite_Pause.SetActive(true);
                    }
                    if (FPSPlayerWeapon != null)
                    {
                        FPSPlayerWeapon.SetActive(true);
                    }

                    Screen.lockCursor = true;
                    Screen.showCursor = false;

                    if (MainPanel != null)
                    {
                        // Escape-to-resume also hides MainPanel's Image, which OnBtnResumeClicked
                        // does not.
                        MainPanel.GetComponent<UnityEngine.UI.Image>().enabled = false;
                    }

                    if (PausePanel != null)
                    {
                        PausePanel.SetActive(false);
                    }
                
            }
        }
    }

    public void OnBtnLevelSelectClicked()
    {
        Debug.Log("Level select clicked.");
        Application.LoadLevel("LevelSelection");
    }

    public void OnBtnPauseScreenHelpClicked()
    {
        // All five references must be set; if any is missing nothing changes and pauseHelpPanelOn
        // stays false.
        if (BtnResume != null &&
            BtnRestartMission != null &&
            BtnMissionSelect != null &&
            BtnHelp != null &&
            HelpPanel != null)
        { 
            BtnResume.SetActive(false);
            BtnRestartMission.SetActive(false);
            BtnMissionSelect.SetActive(false);
            BtnHelp.SetActive(false);

            HelpPanel.SetActive(true);
        
            pauseHelpPanelOn = true;
        }
    }

    public void OnBtnPauseScreenCloseHelpClicked()
    {
        if (BtnResume != null &&
            BtnRestartMission != null &&
            BtnMissionSelect != null &&
            BtnHelp != null &&
            HelpPanel != null)
        {
            HelpPanel.SetActive(false);

            BtnResume.SetActive(true);
            BtnRestartMission.SetActive(true);
            BtnMissionSelect.SetActive(true);
            BtnHelp.SetActive(true);

            pauseHelpPanelOn = false;
        }
    }

    public void OnBtnReplayClicked()
    {
        Debug.Log("Replay clicked.");

        if (LevelToPlay == Level.Bridge)
        {
            GA.instance.track("Level1Replay", "PauseScreen");
            Application.LoadLevel("Level_1");
        }
        else if (LevelToPlay == Level.NH1)
        {
            GA.instance.track("Level2Replay", "PauseScreen");
            // InvisibleWall's statics survive scene loads, so NH1 sets them back to their starting
            // values before reloading. If LevelToPlay is None, nothing loads.
            InvisibleWall.TruckIndex = 0;
            InvisibleWall.RPGManShot = false;
            Application.LoadLevel("Level_2");
        }
        else if (LevelToPlay == Level.TigerHill)
        {
            GA.instance.track("Level3Replay", "PauseScreen");
            Application.LoadLevel("Level_3.1");
        }
    }

    /// <summary>
    /// Same as resuming with Escape, except that it neither closes the pause help panel nor hides
    /// MainPanel's Image.
    /// </summary>
    public void OnBtnResumeClicked()
    {
        IsGamePaused = false;
        Time.timeScale = 1;

        if (Sprite_Pause != null)
        {
            Sprite_Pause.SetActive(true);
        }
        if (FPSPlayerWeapon != null)
        {
            FPSPlayerWeapon.SetActive(true);
        }

        Screen.lockCursor = true;
        Screen.showCursor = false;

        if (PausePanel != null)
        {
            PausePanel.SetActive(false);
        }
    }

    //Debrief panel close button
    public void OnBtnCloseClicked()
    {
        // Undoes the freeze that LevelStartDelay applied.
        Time.timeScale = 1;

        if (!LoadMissionFromLevelEnd)
        {
            FirstTimeHelpPanel.SetActive(false);
            // Stored so that later Starts skip the help panel.
            PlayerPrefs.SetInt("FirstTime", 1);
        }
        else
        {
            Debug.Log("Debrief panel closed.");
            DebriefPanel.SetActive(false);
            // Cleared so that the next scene load does not show the debrief panel again.
            LoadMissionFromLevelEnd = false;
        }

        ignorePauseKey = false;

        FPSPlayerWeapon.gameObject.SetActive(true);
        GameConstants.InitialDelayOn = false;

        if (MainPanel != null)
        {
            MainPanel.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
    }

    public IEnumerator GameWin(float score, int medalCount)
    {
        yield return new WaitForSeconds(1.0f);

        Application.LoadLevel("LevelWin");
    }

    public IEnumerator GameLose(string defeatReason)
    {
        // Stored before the wait, so the reason is already set when LevelLose loads.
        DefeatReason = defeatReason;
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("LevelLose");
    }

    public void Replay(string scene)
    {
        GameConstants.TxtMessage = string.Empty;
        GameConstants.GameWon = false;

        // Clears the GameConstants state, then loads the given scene.
        GameConstants.Reset();

        Application.LoadLevel(scene);
    }

    public void NewGame()
    {
        Application.LoadLevel("LevelSelectScreen");
    }

    public void StartGame()
    {
        GameConstants.BombPlanted = false;
        Application.LoadLevel("Main");
    }

    public void StartLevel1()
    {
        Application.LoadLevel("Level_NH1");
    }

    public void StartLevel2()
    {
        Application.LoadLevel("Level_TigerHill");
    }

    void OnGUI()
    {
    }

}
