/*
 * Drives scripted soldiers by NPCType. Start picks the nav agent and the first live target, and
 * may start firing at once. Update walks rocket and assault soldiers to their spots and searches
 * for an NPC target by raycast. FixedUpdate copies the state flags into Animator bools. ShootNPC
 * and ShootPlayer fire one shot per frame while Shoot holds. ShootPlayer passes to NPCReload when
 * the magazine is empty, and NPCReload restarts shooting. Other scripts steer the soldier through
 * the public flag properties, and StopCoRoutines ends the last stored coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCController : MonoBehaviour
{
		/// <summary>
		/// Filled in Start from this object's Animator and written every FixedUpdate, so an
		/// Animator must be present.
		/// </summary>
		private Animator enemyAnimator;
		private bool shoot;
		private bool duck;
		private bool standFromCover;
		private bool run;
		private bool rpgShoot;
		private bool rpgRun;
		private bool rpgProne;

		/// <summary>
		/// Set only when VisionDepth is positive, as a world vector along negative Z; for example,
		/// VisionDepth 50 gives (0, 0, -50).
		/// </summary>
		private Vector3 SoldierVisionVector;
		/// <summary>
		/// Also the maximum length of the sight raycast in Update.
		/// </summary>
		public float VisionDepth;

		public float EnemyFieldOfView = 110.0f;

		public Transform EnemyEye;

		/// <summary>
		/// Each hit on an NPC deals a random amount from this value to twice this value; for
		/// example, 10 deals 10 to 20.
		/// </summary>
		public float DamageOnNPC;
		/// <summary>
		/// Each hit on the player deals a random amount from this value to twice this value. Start
		/// sets it to zero for the opening target when no shot has been fired yet and this is not
		/// level 3.
		/// </summary>
		public float DamageOnPlayer;

		public float viewAngle;
		public NPCType Type;

		/// <summary>
		/// Shared by the Update raycast and both shooting loops. It is read only right after the
		/// cast that fills it.
		/// </summary>
		private RaycastHit hit;

		public GameObject Rocket;

		public bool StationarySoldier;
		public bool ShootPlayerRightAway;
		public bool ShootNPCRightAway;

		public bool IsLevel3;

		private GameObject currentTarget;
		/// <summary>
		/// While false and an attack mode is set, Update keeps raycasting for a target. Setting it
		/// true stops the search.
		/// </summary>
		private bool targetNPCFound;

		public GameObject CurrentTarget_Prop {
				get {
						return currentTarget;
				}
				set {
						currentTarget = value;
				}
		}

		/// <summary>
		/// Raises the aim point: ShootNPC adds 1.8 units on level 3, and ShootPlayer adds this
		/// NPC's eye height.
		/// </summary>
		public bool ShouldRaiseEyeLevel;

		private bool terroristAttackSupport;
		private bool supportAttackTerrorist;

		public GameObject PlayerAsTarget;
		public int LossThreshold;
		public GameObject DummyTargetForAssaultTerrorists;

		/// <summary>
		/// Copied from NPCAttack in Start. Each aim point is moved on every axis by a random amount
		/// within plus or minus this value.
		/// </summary>
		private float inAccuracy;

		private float damageAmount;

		public GameObject Mesh_Marine;

		public int CurrentBunker;
		public GameManager_Level_3 GameManager;
		public List<NPCController> TargetTable;

		/// <summary>
		/// Index into TargetTable of the NPC this soldier aims at. It is set by AssessTargets and
		/// RefreshTargets.
		/// </summary>
		private int currentTargetIndex;
		private FPSRigidBodyWalker player;

		public int Bullets = 10;
		public float ReloadTime = 1.0f;
		/// <summary>
		/// Counts down by one for each shot in ShootPlayer that strikes something. It is refilled
		/// to Bullets on reload, on Start and when a target is found.
		/// </summary>
		private int bulletsLeft;
		// The coroutines last started, kept so that StopCoRoutines can stop them.
		private IEnumerator shootPlayerRoutine;
		private IEnumerator shootNPCRoutine;
		private IEnumerator reloadRoutine;

		private NavMeshAgent rpgManNavAgent;
		private NavMeshAgent assaultNavAgent;

		/// <summary>
		/// An assault soldier whose Run flag is set walks here in Update, then stops and fires at
		/// the player.
		/// </summary>
		[HideInInspector]
		public Vector3 LocationToMoveToInSecondBunker;
		public AudioClip Sound_EnemyFire;
		public AudioClip Sound_Explosion;
		/// <summary>
		/// ShootPlayer picks each shot's pitch at random between this value and 1.
		/// </summary>
		public float fireSndRandPitch = 0.86f;

		// Init.
		void Start ()
		{
				// The same agent is stored in one of two fields by Type. Only a RocketMan can use
				// the RPGRun walk, and only a TerroristAssault can use the Run walk.
				if (gameObject.GetComponent<NavMeshAgent>() != null) {
						if (Type == NPCType.RocketMan) {
								rpgManNavAgent = gameObject.GetComponent<NavMeshAgent>();
								Debug.Log ("Nav mesh(rocket) = " + rpgManNavAgent);

						} else if (Type == NPCType.TerroristAssault) {
								assaultNavAgent = gameObject.GetComponent<NavMeshAgent>();
								Debug.Log ("Nav mesh(assault) = " + assaultNavAgent);
						}
				}

				// Set damage on player to 0 for the first target, so that the player is given time to take cover.
				if (!GameConstants.FirstShotFired && TargetTable.Count > 0 && !IsLevel3) {
						DamageOnPlayer = 0.0f;
				}

				bulletsLeft = Bullets;
				enemyAnimator = gameObject.GetComponent<Animator> ();
				if (VisionDepth > 0.0f) {
						SoldierVisionVector = Vector3.forward * -VisionDepth;
				}

				// Requires an NPCAttack component on the same object.
				inAccuracy = GetComponent<NPCAttack>().inaccuracy;
				Debug.Log (SoldierVisionVector);
				// Runs before the ShootNPCRightAway branch so that currentTargetIndex already
				// points at the first active target.
				AssessTargets (false);

				if (Type == NPCType.CoverForSniper) {
						Duck = true;
						Shoot = false;
				}

				// Starts firing at the player at once. If PlayerAsTarget is unset, currentTarget
				// stays empty and ShootPlayer ends on its first check.
				if (Type == NPCType.TerroristAssault && ShootPlayerRightAway) {
						if (PlayerAsTarget) {
								player = PlayerAsTarget.GetComponent<FPSRigidBodyWalker>();
								currentTarget = PlayerAsTarget;
						}
						Shoot = true;
						Duck = false;
						StartCoroutine (shootPlayerRoutine = ShootPlayer ());
				}


				// With an empty TargetTable, currentTarget keeps its earlier value. ShootNPC then
				// stops at once if that value is null or the player.
				if (Type == NPCType.TerroristAssault || Type == NPCType.CoverForSniper) {
						if (ShootNPCRightAway) {
									if (TargetTable.Count > 0) {
											currentTarget = TargetTable [currentTargetIndex].gameObject;
									}
								 
								Shoot = true;
								Duck = false;
								StartCoroutine (shootNPCRoutine = ShootNPC ());
						}

				}

		}

		/// <summary>
		/// Takes the first entry that is non-null and active. count advances for null entries too,
		/// so it stays equal to the list index; for example, [null, inactive, active] gives 2. If
		/// no entry qualifies, currentTargetIndex keeps its previous value.
		/// </summary>
		public void AssessTargets (bool refresh = false)
		{
				int count = 0;
				if (TargetTable.Count > 0) {

						foreach (NPCController npc in TargetTable) {
								if (npc != null) {
										if (npc.gameObject.activeSelf) {
												currentTargetIndex = count;
												break;
										} 
								}
								count++;
						}
						Debug.Log ("currentTargetIndex = " + currentTargetIndex);
						// The Unity null check skips logging a destroyed entry.
						if (TargetTable [currentTargetIndex]) {
								Debug.Log ("Select " + TargetTable [currentTargetIndex].name + " for " + transform.name);
						}
				}
		}

		/// <summary>
		/// Keeps only targets whose names appear in the chosen level 2 name list and selects the
		/// first active one, else the first entry; entries not in the list are removed.
		/// </summary>
		public void RefreshTargets (bool lookInTerroristTable)
		{
				int count = 0;
				currentTargetIndex = 0;

				if (TargetTable.Count > 0) {

						// Loops over a copy because entries are removed from TargetTable during
						// the loop.
						foreach (NPCController npc in new List<NPCController> (TargetTable)) {

								if (lookInTerroristTable) {

										// An empty name list leaves TargetTable unchanged and the
										// index at 0. Null entries are kept and only counted.
										if (GameManager_Level_2.TerroristSoldierNames.Count > 0) {
												if (npc != null && GameManager_Level_2.TerroristSoldierNames.Contains (npc.name)) {
														if (npc.gameObject.activeSelf) {
																currentTargetIndex = count;
																break;
														}
												} else if (npc != null) {
														TargetTable.Remove (npc);
														// Cancels the count++ below, so count matches the
														// entry's index in the shortened list. For example,
														// with [A unlisted, B listed and active], A is
														// removed and B is picked at index 0.
														count--;
												}
										}

								} else {

										if (GameManager_Level_2.SupportSoldierNames.Count > 0) {
												if (npc != null && GameManager_Level_2.SupportSoldierNames.Contains (npc.name)) {
														if (npc.gameObject.activeSelf) {
																currentTargetIndex = count;
																break;
														}
												} else if (npc != null) {
														TargetTable.Remove (npc);
														count--;
												}
										}

								}
								count++;

						}
				}
		}

		// Debug lines.
		void OnDrawGizmos ()
		{
				Gizmos.color = Color.red;
		}

		void Update ()
		{


				// The destination is sent again every frame. Within 0.22 units the walk ends and
				// the truck timer starts.
				if (rpgRun && rpgManNavAgent) {
						if (Vector3.Distance (transform.position, GameManager_Level_2.RPGMoveLocation.position) > 0.22f) {
								rpgManNavAgent.SetDestination (GameManager_Level_2.RPGMoveLocation.position);
						} else {
								rpgRun = false;
								// Start truck timer here.
								GameTimer.StartTruckTimer = true;
						}
				}

				// Needs GameManager set. Within 0.3 units this soldier stops, turns off its agent
				// and fires at the player. It also makes the first soldier in
				// GameManager.TerroristSoldierTable fire at the player.
				if (run && assaultNavAgent && GameManager != null) {
						if (Vector3.Distance (transform.position, LocationToMoveToInSecondBunker) > 0.3f) {
								assaultNavAgent.SetDestination (LocationToMoveToInSecondBunker);
						} else {
								Shoot = true;
								Run = false;
								currentTarget = PlayerAsTarget;
								assaultNavAgent.enabled = false;
								StartCoroutine (shootPlayerRoutine = ShootPlayer ());
								GameManager.TerroristSoldierTable [0].currentTarget = PlayerAsTarget;
								// This coroutine is started on this component, not stored in that
								// soldier's shootPlayerRoutine, so that soldier's StopCoRoutines
								// does not reach it.
								StartCoroutine (GameManager.TerroristSoldierTable [0].ShootPlayer ());
						}
				}

				// Runs only while no target is found and one of the two attack modes is on.
				if ((!targetNPCFound && terroristAttackSupport) || (!targetNPCFound && supportAttackTerrorist)) {

						if (TargetTable.Count > 0 && TargetTable [currentTargetIndex] != null) {
								// Casts from eye to eye, up to VisionDepth. A sighting counts only
								// after the first shot of the game and only when the first thing
								// struck is tagged Flesh, so cover blocks it. The struck object
								// becomes the target and ShootNPC starts once, because
								// targetNPCFound turns true.
								Vector3 direction = TargetTable [currentTargetIndex].EnemyEye.transform.position - EnemyEye.position;
								Debug.DrawLine (EnemyEye.transform.position, TargetTable [currentTargetIndex].transform.position, Color.red);
								if (Physics.Raycast (EnemyEye.position, direction.normalized, out hit, VisionDepth)) {
										if (GameConstants.FirstShotFired && hit.transform.tag == "Flesh") {
												Duck = false;
												currentTarget = hit.transform.gameObject;
												targetNPCFound = true;
												bulletsLeft = Bullets;
												StartCoroutine (shootNPCRoutine = ShootNPC ());

										}
								}
						} else if (TargetTable.Count < 1) {
								// An empty table ends the search. AssessTargets then does nothing
								// because the list is empty.
								targetNPCFound = true;
								AssessTargets ();
						}



				}
		}

		/// <summary>
		/// After three seconds, the given soldier stops shooting and starts running, which its
		/// Update turns into the walk to LocationToMoveToInSecondBunker.
		/// </summary>
		private IEnumerator SummonTerrorist (int index, float timeToWait)
		{
				yield return new WaitForSeconds (3.0f);
				GameManager.TerroristSoldierTable [index].Shoot = false;
				GameManager.TerroristSoldierTable [index].Run = true;
		}



		// FixedUpdate is called once every fixed frame-rate frame.
		void FixedUpdate ()
		{

				// Writes only the parameters for this NPC's Type. For None, nothing is written.
				if (Type == NPCType.TerroristAssault || Type == NPCType.CoverForSniper) {
						enemyAnimator.SetBool ("shoot", Shoot);
						enemyAnimator.SetBool ("duck", Duck);
						enemyAnimator.SetBool ("standFromCover", StandFromCover);
						enemyAnimator.SetBool ("run", Run);
				} else if (Type == NPCType.RocketMan) {
						enemyAnimator.SetBool ("rpgShoot", rpgShoot);
						enemyAnimator.SetBool ("rpgRun", rpgRun);
						enemyAnimator.SetBool ("rpgProne", rpgProne);
				}

		}

		// To be called when NPCController is asked to shoot an NPC.
		public IEnumerator ShootNPC ()
		{
				// Fires one shot per frame while Shoot holds and the target exists and is not the
				// player. The three branches differ only in aim height: the target's pivot, the
				// pivot plus 1.8, or the pivot plus this NPC's eye height. No ammo is counted
				// here.
				while (Shoot && currentTarget != null && currentTarget.tag != "Player") {
						if (IsLevel3) {
								if (!ShouldRaiseEyeLevel) {
										Vector3 combTargetPos = new Vector3 (currentTarget.transform.position.x + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.y + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.z + Random.Range (-inAccuracy, inAccuracy));
										Vector3 targetPosDirection = combTargetPos - EnemyEye.position;

										Debug.DrawLine (EnemyEye.transform.position, combTargetPos, Color.green);

										// The Slerp factor is 50 × deltaTime, about 0.83 at 60
										// fps, so most of the turn happens in one frame. Pitch and
										// roll are then cleared to keep only yaw.
										transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (targetPosDirection), 5.0f * Time.deltaTime * 10.0f);

										// Disallow tilting.
										transform.eulerAngles = new Vector3 (0.0f, transform.eulerAngles.y, 0.0f);

										Vector3 rayOrigin = EnemyEye.position;

										// The Linecast ends at the aim point, so only the first
										// collider before it is hit. Any rigidbody is pushed along
										// the aim direction scaled by 20 / (fixedDeltaTime × 100);
										// with a 0.02 fixed step, that is 10 times the vector.
										if (Physics.Linecast (rayOrigin, combTargetPos, out hit)) {

												if (hit.rigidbody) {
														hit.rigidbody.AddForceAtPosition (20 * targetPosDirection / (Time.fixedDeltaTime * 100), hit.point);

												}

												// Damage goes only to layer 13 objects that have
												// CharacterDamage.
												if (hit.collider.gameObject.layer == 13) {
														if (hit.collider.gameObject.GetComponent<CharacterDamage>()) {
																damageAmount = Random.Range (DamageOnNPC, DamageOnNPC + DamageOnNPC);
																hit.collider.gameObject.GetComponent<CharacterDamage>().ApplyDamage (damageAmount, Vector3.zero, EnemyEye.position);

														}
												}
										}

								} else {
										Vector3 combTargetPos = new Vector3 (currentTarget.transform.position.x + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.y + 1.8f + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.z + Random.Range (-inAccuracy, inAccuracy));
										Vector3 targetPosDirection = combTargetPos - EnemyEye.position;

										Debug.DrawLine (EnemyEye.transform.position, combTargetPos, Color.green);

										transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (targetPosDirection), 5.0f * Time.deltaTime * 10.0f);

										// Disallow tilting.
										transform.eulerAngles = new Vector3 (0.0f, transform.eulerAngles.y, 0.0f);

										Vector3 rayOrigin = EnemyEye.position;

										if (Physics.Linecast (rayOrigin, combTargetPos, out hit)) {

												if (hit.rigidbody) {
														hit.rigidbody.AddForceAtPosition (20 * targetPosDirection / (Time.fixedDeltaTime * 100), hit.point);

												}

												if (hit.collider.gameObject.layer == 13) {
														if (hit.collider.gameObject.GetComponent<CharacterDamage>()) {
																damageAmount = Random.Range (DamageOnNPC, DamageOnNPC + DamageOnNPC);
																hit.collider.gameObject.GetComponent<CharacterDamage>().ApplyDamage (damageAmount, Vector3.zero, EnemyEye.position);

														}
												}
										}
								}

						} else {
								// Adds the height of this NPC's eye above its pivot to the target's
								// y, so it aims at the target's eye level wherever it stands.
								Vector3 combTargetPos = new Vector3 (currentTarget.transform.position.x + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.y + EnemyEye.transform.position.y - transform.position.y + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.z + Random.Range (-inAccuracy, inAccuracy));
								Vector3 targetPosDirection = combTargetPos - EnemyEye.position;

								Debug.DrawLine (EnemyEye.transform.position, combTargetPos, Color.green);

								transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (targetPosDirection), 5.0f * Time.deltaTime * 10.0f);

								// Disallow tilting.
								transform.eulerAngles = new Vector3 (0.0f, transform.eulerAngles.y, 0.0f);

								Vector3 rayOrigin = EnemyEye.position;

								if (Physics.Linecast (rayOrigin, combTargetPos, out hit)) {

										if (hit.rigidbody) {
												hit.rigidbody.AddForceAtPosition (20 * targetPosDirection / (Time.fixedDeltaTime * 100), hit.point);

										}

										if (hit.collider.gameObject.layer == 13) {
												if (hit.collider.gameObject.GetComponent<CharacterDamage>()) {
														damageAmount = Random.Range (DamageOnNPC, DamageOnNPC + DamageOnNPC);
														hit.collider.gameObject.GetComponent<CharacterDamage>().ApplyDamage (damageAmount, Vector3.zero, EnemyEye.position);

												}
										}
								}
						}

						// Enable sound.
						if (Type == NPCType.TerroristAssault) {
								// PlayOneShot scales the source volume, so 0.9 / audio.volume
								// makes the shot play at about 0.9 whatever the source volume.
								audio.clip = Sound_EnemyFire;
								audio.PlayOneShot (audio.clip, 0.9f / audio.volume);
						}


						yield return null;
				}

				if (currentTarget == null || currentTarget.tag == "Player") {
						yield break;
				}

		}




		// To be called when NPCController is asked to shoot the player.
		public IEnumerator ShootPlayer ()
		{
				// Loops once per frame while Shoot holds, a target exists and
				// terroristAttackSupport is off. Setting that mode therefore ends player fire.
				while (Shoot && currentTarget && !terroristAttackSupport) {


						Vector3 targetPos;
						if (ShouldRaiseEyeLevel) {
								targetPos = new Vector3 (currentTarget.transform.position.x + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.y + EnemyEye.transform.position.y - transform.position.y + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.z + Random.Range (-inAccuracy, inAccuracy));


						} else {
								targetPos = new Vector3 (currentTarget.transform.position.x + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.y + Random.Range (-inAccuracy, inAccuracy), currentTarget.transform.position.z + Random.Range (-inAccuracy, inAccuracy));

						}
						Vector3 targetDir = targetPos - EnemyEye.position;
						Debug.DrawLine (EnemyEye.transform.position, targetPos);

						// Disallow tilting.
						transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (targetDir), 5.0f * Time.deltaTime * 10.0f);
						transform.eulerAngles = new Vector3 (0.0f, transform.eulerAngles.y, 0.0f);
						// LookAt replaces the rotation just set and faces the target's pivot
						// directly, pitch included.
						transform.LookAt (currentTarget.transform);

						Vector3 rayOrigin = EnemyEye.position;
						Debug.DrawLine (rayOrigin, targetPos, Color.green);
						// Sound, ammo and damage happen only when the line hits something. With
						// Bullets 10, ten hits use up the magazine. The eleventh plays the sound,
						// starts NPCReload with no damage, and ends this loop, which the reload
						// restarts.
						if (Physics.Linecast (rayOrigin, targetPos, out hit)) {


								audio.clip = Sound_EnemyFire;
								audio.pitch = Random.Range (fireSndRandPitch, 1.0f);
								audio.PlayOneShot (audio.clip, 0.9f / audio.volume);

								Debug.DrawLine (rayOrigin, hit.point, Color.red);
								if (bulletsLeft > 0) {
										bulletsLeft--;
								} else {
										StartCoroutine (reloadRoutine = NPCReload (ReloadTime, true));
										yield break;
								}
								if (hit.collider) {
										damageAmount = Random.Range (DamageOnPlayer, DamageOnPlayer + DamageOnPlayer);
										// Damage reaches only layer 11, applied to FPSPlayer,
										// LeanColliderDamage, or both when present.
										if (hit.collider.gameObject.layer == 11) {
												if (hit.collider.gameObject.GetComponent<FPSPlayer>()) {
														hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage (damageAmount);
												}
												if (hit.collider.gameObject.GetComponent<LeanColliderDamage>()) {
														hit.collider.gameObject.GetComponent<LeanColliderDamage>().ApplyDamage (damageAmount);
												}
										}
								}
						}

						yield return null;
				}
				yield break;
		}

		/// <summary>
		/// After three seconds, makes the current target stand up and shoot. It needs an
		/// NPCController on that target.
		/// </summary>
		IEnumerator WaitInCover ()
		{
				yield return new WaitForSeconds (3.0f);
				if (currentTarget) {
						currentTarget.GetComponent<NPCController>().StandFromCover = true;
						currentTarget.GetComponent<NPCController>().Shoot = true;
						currentTarget.GetComponent<NPCController>().Duck = false;
				}
				yield break;
		}

		// NPCController should pause and wait for reloadTime seconds, then return to shooting.
		public IEnumerator NPCReload (float reloadTime, bool shootPlayer)
		{
				// Writes the backing fields that FixedUpdate passes to the Animator, so the
				// soldier ducks for the whole reload.
				standFromCover = false;
				duck = true;
				shoot = false;

				yield return new WaitForSeconds (reloadTime);

				duck = false;
				shoot = true;
				standFromCover = true;
				bulletsLeft = Bullets;

				// The restarted routine is stored again, so StopCoRoutines can still stop it.
				if (shootPlayer) {
						StartCoroutine (shootPlayerRoutine = ShootPlayer ());
				} else {
						StartCoroutine (shootNPCRoutine = ShootNPC ());
				}
				yield break;

		}

		// The order of stopping is important.
		public void StopCoRoutines (bool stopPlayerCoRoutine)
		{

				// Stops the stored reload plus either the player or the NPC shooting routine, not
				// both.
				if (stopPlayerCoRoutine) {
						StopCoroutine (reloadRoutine);
						StopCoroutine (shootPlayerRoutine);
				} else {
						StopCoroutine (reloadRoutine);
						StopCoroutine (shootNPCRoutine);

				}

		}

		public void BlowUpTruck (Vector3 truckPosition)
		{
		}

		#region Public Props

		/// <summary>
		/// Both shooting loops check this every frame, so setting it false ends them on the next
		/// pass.
		/// </summary>
		public bool Shoot {
				get {
						return shoot;
				}
				set {
						shoot = value;
				}
		}

		public bool StandFromCover {
				get {
						return standFromCover;
				}
				set {
						standFromCover = value;
				}
		}

		public bool Duck {
				get {
						return duck;
				}
				set {
						duck = value;
				}
		}

		/// <summary>
		/// With an assault nav agent and GameManager set, true makes Update walk this soldier to
		/// its second bunker spot.
		/// </summary>
		public bool Run {
				get {
						return run;
				}
				set {
						run = value;
				}
		}

		public bool RPGShoot {
				get {
						return rpgShoot;
				}
				set {
						rpgShoot = value;
				}
		}

		/// <summary>
		/// True makes Update walk a RocketMan to GameManager_Level_2.RPGMoveLocation.
		/// </summary>
		public bool RPGRun {
				get {
						return rpgRun;
				}
				set {
						rpgRun = value;
				}
		}

		public int CurrentTargetIndex {
				get {
						return currentTargetIndex;
				}
		}

		/// <summary>
		/// True turns on the NPC search in Update and stops the ShootPlayer loop.
		/// </summary>
		public bool TerroristAttackSupport {
				get {
						return terroristAttackSupport;
				}
				set {
						terroristAttackSupport = value;
				}
		}

		public bool SupportAttackTerrorist {
				get {
						return supportAttackTerrorist;
				}
				set {
						supportAttackTerrorist = value;
				}
		}

		/// <summary>
		/// Setting it false starts the Update search again when an attack mode is on.
		/// </summary>
		public bool TargetNPCFound {
				get {
						return targetNPCFound;
				}
				set {
						targetNPCFound = value;
				}
		}

		#endregion
}
