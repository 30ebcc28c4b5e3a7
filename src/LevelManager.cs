/*
 * Drives the level selection scene. Start reads PlayerPrefs unlock flags and per-level medal
 * counts, brightens unlocked level buttons, hides their locks and paints earned medals. Clicking a
 * mission stores its index and opens either the debrief panel with the matching TxtMission text or
 * the not-enough-medals panel. The start button then loads the scene for the stored index. The
 * help and close handlers swap which panels are visible.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

/*
	<summary>
	Class that takes care of level navigation.
	</summary>
*/

public class LevelManager : MonoBehaviour 
{
	// The panels with the buttons for level select. Linked using inspector.
	public GameObject BtnLevel1, BtnLevel2, BtnLevel3; 
	public Image Image_Level2Lock, Image_Level3Lock;
	public Sprite Sprite_Medal_Won_LevelSelection;
	public GameObject LevelSelectionPanel;

	// List of debrief panels to be opened when a certain level button is clicked.
	// Passed as objects linked with the button OnClick method.
	public GameObject DebriefPanel, NotEnoughMedalsPanel;

	public GameObject HelpPanel;

	public GameObject PlayerImage;
	// The debrief panel element which is open at this moment.
	private GameObject debriefPanelOpen;
	private int missionToPlayIndex;

	// Use this for initialization
	void Start ()
	{
		Screen.fullScreen = false;

		if(BtnLevel1 != null)
		{
			List<GameObject> mt = new List<GameObject>();
			// Collects the direct children tagged Medal in hierarchy order. The stored count says
			// how many to fill from the first; MedalCount_Bridge of 2 fills the first two. The
			// count must not exceed the number of medal children.
			foreach (Transform trans in BtnLevel1.GetComponent<Transform>().OfType<Transform>().ToList()) 
			{
				if(trans.tag == "Medal")
				{
					mt.Add(trans.gameObject);
				}
			}
			for(int i = 0 ; i < PlayerPrefs.GetInt("MedalCount_Bridge") ; i ++)
			{

				mt[i].GetComponent<Image>().sprite = Sprite_Medal_Won_LevelSelection;
			}
		}

		// Levels 2 and 3 stay faded and locked unless their flag is 1; a missing key reads as 0,
		// so they stay locked.
		if(PlayerPrefs.GetInt("Level2Unlocked") == 1)
		{
			if(BtnLevel2 != null)
			{
				BtnLevel2.GetComponent<CanvasGroup>().alpha = 1.0f;
			}

			if(Image_Level2Lock != null)
			{
				Image_Level2Lock.gameObject.SetActive(false);
			}

			if(BtnLevel2 != null)
			{
				List<GameObject> mt = new List<GameObject>();
				foreach (Transform trans in BtnLevel2.GetComponent<Transform>().OfType<Transform>().ToList()) 
				{
					if(trans.tag == "Medal")
					{
						mt.Add(trans.gameObject);
					}
				}
				for(int i = 0 ; i < PlayerPrefs.GetInt("MedalCount_NH1") ; i ++)
				{

					mt[i].GetComponent<Image>().sprite = Sprite_Medal_Won_LevelSelection;
				}
			}
		}

		if(PlayerPrefs.GetInt("Level3Unlocked") == 1)
		{
			if(BtnLevel3 != null)
			{
				BtnLevel3.GetComponent<CanvasGroup>().alpha = 1.0f;
			}

			if(Image_Level3Lock != null)
			{
				Image_Level3Lock.gameObject.SetActive(false);
			}

			if(BtnLevel3 != null)
			{
				List<GameObject> mt = new List<GameObject>();
				foreach (Transform trans in BtnLevel3.GetComponent<Transform>().OfType<Transform>().ToList()) 
				{
					if(trans.tag == "Medal")
					{
						mt.Add(trans.gameObject);
					}
				}
				for(int i = 0 ; i < PlayerPrefs.GetInt("MedalCount_TigerHill") ; i ++)
				{

					mt[i].GetComponent<Image>().sprite = Sprite_Medal_Won_LevelSelection;
				}
			}
		}
	}

	// Handle the targeted mission button pressed event.
	public void OnBtnMissionClicked(int missionIndex)
	{
		if(LevelSelectionPanel != null)
		{
			LevelSelectionPanel.SetActive(false);
		}
		// For example, missionIndex 2 builds the key "Level2Unlocked"; mission 1 needs no unlock.
		string levelToCheck = "Level" + missionIndex.ToString() + "Unlocked";
		missionToPlayIndex = missionIndex;
		// With DebriefPanel unassigned, even mission 1 falls through to the not-enough-medals
		// panel.
		if((missionIndex == 1 || PlayerPrefs.GetInt(levelToCheck) == 1) && DebriefPanel != null)
		{
			if(DebriefPanel != null)
			{
				DebriefPanel.SetActive(true);
			}

			// Looks among the panel's direct children for the text named after the mission, such
			// as TxtMission3.
			debriefPanelOpen = DebriefPanel.transform.FindChild("TxtMission" + missionIndex.ToString()).gameObject;

			if(debriefPanelOpen != null)
			{
				debriefPanelOpen.SetActive(true);
			}
		}
		else
		{
			if(NotEnoughMedalsPanel != null)
			{
				NotEnoughMedalsPanel.SetActive(true);
			}
		}
	}

	public void OnBtnDebriefPanelClosed()
	{
		if(LevelSelectionPanel != null)
		{
			LevelSelectionPanel.SetActive(true);
		}

		// Hides only the mission text that was shown, so the next click can show a different one.
		if(debriefPanelOpen != null)
		{
			debriefPanelOpen.SetActive(false);
		}

		if(DebriefPanel != null)
		{
			DebriefPanel.SetActive(false);
		}
	}

	public void OnBtnHelpClicked()
	{
		if(LevelSelectionPanel != null)
		{
			LevelSelectionPanel.SetActive(false);
		}
		if(PlayerImage != null)
		{
			PlayerImage.SetActive(false);
		}
		if(HelpPanel != null)
		{
			HelpPanel.SetActive(true);
		}
	}

	public void OnBtnHelpCloseClicked()
	{
		if(HelpPanel != null)
		{
			HelpPanel.SetActive(false);
		}
		if(LevelSelectionPanel != null)
		{
			LevelSelectionPanel.SetActive(true);
		}
		if(PlayerImage != null)
		{
			PlayerImage.SetActive(true);
		}
	}

	public void OnBtnCloseNotEnoughMedalsPanel()
	{
		if(LevelSelectionPanel != null)
		{
			LevelSelectionPanel.SetActive(true);
		}
		if(NotEnoughMedalsPanel != null)
		{
			NotEnoughMedalsPanel.SetActive(false);
		}
	}

	public void OnBtnStartMissionClicked()
	{
		if(missionToPlayIndex == 1)
		{
			GA.instance.track("Level1Start");
		}
		else if(missionToPlayIndex == 2)
		{
			GA.instance.track("Level2Start");
		}
		else if(missionToPlayIndex > 2)
		{
			GA.instance.track("Level3Start");
		}

		// Any index above 2 loads Level_3.1; indexes 1 and 2 build the names Level_1 and Level_2.
		if(missionToPlayIndex > 2)
		{
			Application.LoadLevel("Level_3.1");
		}
		else
		{
			Application.LoadLevel("Level_" + missionToPlayIndex.ToString());
		}
	}
}
