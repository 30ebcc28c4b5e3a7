/*
 * Tracks one squad's members. Attack wakes the whole roster once, either widening every AI's
 * ranges to 120 or, for a charging squad, running each member to its destination. UpdateSquadTable
 * drops a given member from the roster. Depending on the level, an emptied roster then alerts the
 * next squad, ends the level with scores, or moves the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquadManager : MonoBehaviour
{
		public enum Squad
		{
				None,
				One,
				Two,
				Three,
				Four
		}

		public Squad SquadNumber;
		public GameManager GameManager;
		private bool squadAlerted;
		public List<GameObject> SquadRoster;
		public bool ChargingSquad;

		// Use this for initialization
		void Start ()
		{
				
		}

		public void Attack ()
		{

				// Both branches need squadAlerted false, so later calls do nothing. Every roster
				// object must have an AI component.
				if (!squadAlerted && !ChargingSquad) {
						squadAlerted = true;
						foreach (GameObject npc in SquadRoster) {
								if (!npc.activeSelf) {
										npc.SetActive (true);
								}
								AI ai_npc = npc.GetComponent<AI>();
								if (!ai_npc.enabled) {
										ai_npc.enabled = true;
								}
								ai_npc.attackRange = 120.0f;
								ai_npc.shootRange = 120.0f;
								ai_npc.listenRange = 120.0f;
						}
				} else if (!squadAlerted && ChargingSquad) {
						squadAlerted = true;
						foreach (GameObject npc in SquadRoster) {
								if (!npc.activeSelf) {
										npc.SetActive (true);

								}
								AI ai_npc = npc.GetComponent<AI>();
								// Inactive members are switched on first, so the coroutine starts
								// on a live object.
								StartCoroutine (ai_npc.RunToDestination (ai_npc.Destination.transform.position, 5.0f));
						}
				}
		}

		public void UpdateSquadTable (Transform squadMemberTransform, int squad, GameManager.Level levelToPlay)
		{

				//		If level 1;
				if (levelToPlay == GameManager.Level.Bridge) {
						// On Bridge, removing a member of a squad not yet alerted alerts the rest.
						// Removing the last member alerts the next squad through GameManager.
						if (SquadRoster.Contains (squadMemberTransform.gameObject)) {
								SquadRoster.Remove (squadMemberTransform.gameObject);
								// If the triggered squad is still unalerted.
								if (!squadAlerted) {
										squadAlerted = true;
										foreach (GameObject npc in SquadRoster) {
												npc.GetComponent<AI>().attackRange = 120.0f;
												npc.GetComponent<AI>().shootRange = 120.0f;
												npc.GetComponent<AI>().listenRange = 120.0f;
										}
								}
								if (SquadRoster.Count < 1) {
										GameManager.AlertNextSquad (squad);
								}
						}
				} else if (levelToPlay == GameManager.Level.NH1) {

						if (SquadRoster.Contains (squadMemberTransform.gameObject)) {
								// On NH1, losing the RPG man sets InvisibleWall.RPGManShot. An
								// empty roster with RPGOn off unlocks level 3 once, computes
								// scores and reports the medal count.
								if (squadMemberTransform.gameObject.GetComponent<AI>().IsRPGMan) {
										InvisibleWall.RPGManShot = true;
								}
								SquadRoster.Remove (squadMemberTransform.gameObject);
								// Display scores at the end of level2
								if (SquadRoster.Count < 1 && GameManager.LevelToPlay == GameManager.Level.NH1 && !InvisibleWall.RPGOn) {
										if (PlayerPrefs.GetInt ("Level3Unlocked") == 0) {
												PlayerPrefs.SetInt ("Level3Unlocked", 1);
										}
										GameManager.CalculateScores ();
										GA.instance.track ("Level2Win", "Medal count", GameManager.MedalCount);
								}
						}
				} else if (levelToPlay == GameManager.Level.TigerHill) {

						// Level 3 is being played now.
						// Remove the squad from a given table.

						if (SquadRoster.Contains (squadMemberTransform.gameObject)) {
								SquadRoster.Remove (squadMemberTransform.gameObject);
								if (SquadRoster.Count < 1) {
										// On TigerHill part 3, an emptied squad ends the level
										// once SquadsTakenDown is above one, and otherwise alerts
										// the next squad. In other parts it moves the player
										// instead.
										if (GameManager.TigerHillPartNumber == 3) {
												if (GameManager.SquadsTakenDown > 1) {
														//Display scores here.
														GA.instance.track ("Level3Win", "Medal count", GameManager.MedalCount);
														GameManager.CalculateScores ();
												} else {
														GameManager.AlertNextSquad (squad);
												}
										} else {
												GameManager.ChangePlayerPosition (squad);
										}
								}
						}



				}
		}
}
