/*
 * Swaps between the level selection and controls panels, showing one and hiding the other.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{

		public GameObject LevelSelectionPanel;
		public GameObject ControlsPanel;

		public void OpenSettings ()
		{
				LevelSelectionPanel.SetActive (false);
				ControlsPanel.SetActive (true);
		}

		public void CloseSettings ()
		{
				ControlsPanel.SetActive (false);
				LevelSelectionPanel.SetActive (true);

		}
}
