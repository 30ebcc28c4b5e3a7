/*
 * Start spawns one hidden warhead at LauncherPosition and hands it the launcher. FireWarhead and
 * the delayed routine reactivate that same instance and aim it at a target, so both need Start to
 * have run with both fields set. DestroyTruck counts a lost truck after a delay.
 */
using UnityEngine;
using System.Collections;

public class RPGBehavior : MonoBehaviour
{
		[HideInInspector]
		public bool ShootRPG;
		public static int TrucksBlown = 0;
		public Transform LauncherPosition;
		public GameObject PfWarhead;

		public GameManager GameManager;

		private GameObject warHead;

		// Use this for initialization
		void Start ()
		{
				if (LauncherPosition != null && PfWarhead != null) {
						warHead = Instantiate (PfWarhead, LauncherPosition.position, LauncherPosition.rotation) as GameObject;
						warHead.GetComponent<Warhead>().Launcher = LauncherPosition;
						warHead.SetActive (false);
				}
		}

		private IEnumerator TestCoRoutine (float delay)
		{
				yield return new WaitForSeconds (delay);
				Debug.Log ("Ready to fire.");

				// The truck is chosen by InvisibleWall.TruckIndex from GameManager.Truck.
				if (GameManager != null && GameManager.Truck [InvisibleWall.TruckIndex] != null) {
						warHead.SetActive (true);
						warHead.GetComponent<Warhead>().Fire (GameManager.Truck [InvisibleWall.TruckIndex].transform);
						
				}

		}

		public void FireWarhead (Transform target)
		{
				warHead.SetActive (true);
				warHead.GetComponent<Warhead>().Fire (target);
		}

		// Update is called once per frame
		void Update ()
		{

		}

		void FixedUpdate ()
		{

		}

		void OnCollisionEnter (Collision collision)
		{
		}

		private IEnumerator DestroyTruck ()
		{
				yield return new WaitForSeconds (6.0f);

				GameManager_Level_2.TrucksDead++;
				// A third lost truck loads LoseScreen. The lines after it still run in the same
				// call.
				if (GameManager_Level_2.TrucksDead > 2) {
						Application.LoadLevel ("LoseScreen");
				}
				if (!GameConstants.FirstShotFired) {
						GameConstants.FirstShotFired = true;
				}
				// Restarts the truck timer, destroys the current army truck and hides this object.
				GameTimer.StartTruckTimer = true;

				Destroy (GameManager_Level_2.CurrentArmyTruck);
				gameObject.SetActive (false);

		}

}
