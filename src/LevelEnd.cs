/*
 * Builds the level end screen from the static GameManager state left by the finished level, then
 * clears that state so the next run starts from zero. Start shows the defeat reason and the earned
 * medals, and picks the background for the level. After the final level it swaps the next mission
 * button for the continue button. The button handlers load scenes according to the stored last
 * level, and continue shows the victory panel and then the final screen after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
	<summary>
	To maintain the level end screen.
	</summary>
*/
public class LevelEnd : MonoBehaviour
{
	/* 
		<summary>
		Medal count. As medals are only awarded in the level section, a script to count medals should nto be needed.
		Instead, maintain a variable with the count and pass it, unless there is some logic that needs the medal count.
		</summary>
	*/
	public List<GameObject> MedalTable;
	public Sprite Sprite_Level1_BG, Sprite_Level2_BG, Sprite_Level3_BG;
	public Sprite Sprite_Medal_Won_LevelWin;
	public GameObject ButtonPanel, ButtonsAndMedalsPanel;
	public GameObject BtnNextMission, BtnContinue, BtnMiroNix;
	public GameObject VictoryPanel;
	public GameObject PlayerCharacter, FinalScreen;
	public Text TxtDefeatReason;

	private GameManager.Level lastLevelPlayed = GameManager.Level.None;

	// Use this for initialization
	void Start ()
	{
		// These statics keep their values across scene loads, so they are cleared here before any
		// level can be loaded again.
		InvisibleWall.RPGManShot = false;
		InvisibleWall.TruckIndex = 0;
		InvisibleWall.RPGOn = false;
		Screen.fullScreen = false;
		Debug.Log("Score = " + GameManager.Score);
		Screen.lockCursor = false;
		Screen.showCursor = true;

		if(TxtDefeatReason != null)
		{
			TxtDefeatReason.text = GameManager.DefeatReason;
		}

		// Check if any medals are to be displayed.
		if(MedalTable != null && Sprite_Medal_Won_LevelWin  != null)
		{
			// MedalTable must hold at least MedalCount entries; a count of 2, for example, fills
			// the first two slots with the won sprite.
			for(int i = 0 ; i < GameManager.MedalCount ; i++)
			{
				MedalTable[i].GetComponent<Image>().sprite = Sprite_Medal_Won_LevelWin;
			}
		}

		// Copied into the field before the static is cleared below, because the replay and next
		// mission handlers read this copy later.
		lastLevelPlayed = GameManager.LastLevelPlayed;

		if(ButtonPanel != null)
		{
			if(lastLevelPlayed == GameManager.Level.Bridge)
			{
				if(Sprite_Level1_BG != null)
				{
					ButtonPanel.GetComponent<Image>().sprite = Sprite_Level1_BG;
				}
			}
			else if(lastLevelPlayed == GameManager.Level.NH1)
			{
				if(Sprite_Level2_BG != null)
				{
					ButtonPanel.GetComponent<Image>().sprite = Sprite_Level2_BG;
				}
			}
			else if(lastLevelPlayed == GameManager.Level.TigerHill)
			{
				if(Sprite_Level3_BG != null)
				{
					ButtonPanel.GetComponent<Image>().sprite = Sprite_Level3_BG;
				}
			}
		}

		GameManager.MedalCount = 0;
		GameManager.Score = 0;
		GameManager.LastLevelPlayed = GameManager.Level.None;

		// Only after the third level is the next mission button hidden and continue shown.
		if(lastLevelPlayed == GameManager.Level.TigerHill)
		{
			if(BtnNextMission != null)
			{
				BtnNextMission.SetActive(false);
			}

			// If it is the last level, make the continue button visible.
			if(BtnContinue != null)
			{
				BtnContinue.SetActive(true);
			}
		}
	}

	public void OnBtnLevelSelectClicked()
	{
		Debug.Log("Level select clicked.");
		Application.LoadLevel("LevelSelection");
	}

	public void OnBtnReplayClicked()
	{
		Debug.Log("Replay clicked.");
		// If lastLevelPlayed is None, no branch matches and no scene loads.
		if(lastLevelPlayed == GameManager.Level.Bridge)
		{
			GA.instance.track("Level1Replay");
			Application.LoadLevel("Level_1");
		}
		else if(lastLevelPlayed == GameManager.Level.NH1)
		{
			GA.instance.track("Level2Replay");
			InvisibleWall.RPGManShot = false;
			InvisibleWall.TruckIndex = 0;
			Application.LoadLevel("Level_2");
		}
		else if(lastLevelPlayed == GameManager.Level.TigerHill)
		{
			GA.instance.track("Level3Replay");
			Application.LoadLevel("Level_3.1");
		}
	}

	public void OnBtnNextMissionClicked()
	{
		Debug.Log("Next mission clicked.");
		// Set before the branch is chosen, so it is on for every path, including the return to
		// level selection.
		GameManager.LoadMissionFromLevelEnd = true;
		if(lastLevelPlayed == GameManager.Level.Bridge)
		{
			GA.instance.track("Level2Start");
			Application.LoadLevel("Level_2");
		}
		else if(lastLevelPlayed == GameManager.Level.NH1)
		{
			GA.instance.track("Level3Start");
			
			InvisibleWall.RPGManShot = false;
			InvisibleWall.TruckIndex = 0;
			Application.LoadLevel("Level_3.1");
		}
		else if(lastLevelPlayed == GameManager.Level.TigerHill)
		{
			// There is no mission after the third level, so next mission goes back to level
			// selection.
			Application.LoadLevel("LevelSelection");
		}
	}

	public void OnBtnATSSniperClicked()
	{
		// ExternalEval runs the JavaScript in the hosting web page, opening the page in a new tab.
		Application.ExternalEval("window.open('http://www.mironix.example/shooting-games/ats-sniper-game.asp?sniperherooperationkargil-gc1','_blank')");
	}

	public void OnBtnBestBusClicked()
	{
		Application.ExternalEval("window.open('http://www.mironix.example/car-games/best-bus-3d-parking-game.asp?sniperherooperationkargil-gc2','_blank')");
	}

	public void OnBtnTaxiParkingClicked()
	{
		Application.ExternalEval("window.open('http://www.mironix.example/car-games/taxi-parking-3d-india-game.asp?sniperherooperationkargil-gc3','_blank')");
	}

	// Launch MiroNix site.
	public void OnBtnMiroNixClicked()
	{
		Application.ExternalEval("window.open('http://www.mironix.example','_blank')");
	}

	public void OnBtnContinueClicked()
	{
		// Hide the game buttons and present the game finish message.
		if(ButtonsAndMedalsPanel != null)
		{
			ButtonsAndMedalsPanel.SetActive(false);
		}

		if(VictoryPanel != null)
		{
			VictoryPanel.SetActive(true);
		}

		StartCoroutine(MoveToEndScreen(4f));
	}

	/// <summary>
	/// Waits for the delay, then hides the victory panel, player character and the extra button,
	/// and shows the final screen.
	/// </summary>
	private IEnumerator MoveToEndScreen(float delay)
	{
		yield return new WaitForSeconds(delay);
		VictoryPanel.SetActive(false);
		if(PlayerCharacter != null)
		{
			PlayerCharacter.SetActive(false);
		}
		
		if(BtnMiroNix != null)
		{
			BtnMiroNix.SetActive(false);;
		}

		if(FinalScreen != null)
		{
			FinalScreen.SetActive(true);
		}

	}
}
