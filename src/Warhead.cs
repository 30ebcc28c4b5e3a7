/*
 * Works as a reusable homing projectile. Start records the base speed and readies it. Fire shows
 * the body and trail and sets the target. Each physics step pushes it forward and turns it fully
 * toward the target. On hitting a truck it knocks the truck, flags the explosion, and returns to
 * the hidden launcher pose with a new speed. Launcher must be set before a hit.
 */
using UnityEngine;

public class Warhead : MonoBehaviour
{
		public float WarheadVelocity;
		public GameObject WarheadBody;
		public GameObject SmokeTrail;

		private bool truckHit;
		private Transform targetTruck;
		private Rigidbody warHeadRigidBody;
		private Transform launcher;
		private float baseVelocity;

		public Transform Launcher {
				set {
						launcher = value;
				}
		}

		// Use this for initialization
		void Start ()
		{
				baseVelocity = WarheadVelocity;
				ReadyUpWarhead ();
		}

		private void ReadyUpWarhead ()
		{
				truckHit = false;
				warHeadRigidBody = transform.rigidbody as Rigidbody;
				// The speed is rolled anew from the speed set at start on each reset.
				WarheadVelocity = Random.Range (baseVelocity, baseVelocity + 1000.0f);
		}

		public void Fire (Transform target)
		{
				gameObject.SetActive (true);
				WarheadBody.SetActive (true);
				WarheadBody.GetComponent<Renderer>().enabled = true;
				SmokeTrail.SetActive (true);

				targetTruck = target;
		}

		void FixedUpdate ()
		{
				// Before Fire, or before Start has found the rigidbody, it stays put.
				if (targetTruck == null || warHeadRigidBody == null) {
						return;
				}
				// Inside FixedUpdate, deltaTime gives the fixed step, so 2000 × 0.02 yields 40
				// units per second.
				warHeadRigidBody.velocity = transform.forward * WarheadVelocity * Time.deltaTime;

				Quaternion rotation = Quaternion.LookRotation (targetTruck.position - transform.position);
				// An infinite step makes RotateTowards snap straight to the target direction every
				// physics step.
				warHeadRigidBody.MoveRotation (Quaternion.RotateTowards (transform.rotation, rotation, float.PositiveInfinity));
		}

		void OnCollisionEnter (Collision e)
		{
				if (e.gameObject.tag == "ArmyTruck" && !truckHit) {
						// Making the truck non-kinematic lets the explosion force below move it.
						targetTruck.rigidbody.isKinematic = false;
						InvisibleWall.ExplodeNow = true;
						targetTruck.GetComponent<ArmyTruck>().MoveBy = 0.0f;
						targetTruck.GetComponent<ArmyTruck>().ZOffset = 5.0f;
						truckHit = true;
						Debug.Log ("Truck hit.");
						targetTruck.rigidbody.AddExplosionForce (15.0f, e.transform.position, 5.0f, 5.0f, ForceMode.Impulse);
						SmokeTrail.SetActive (false);
						WarheadBody.GetComponent<Renderer>().enabled = false;
						ResetWarhead ();
				}
		}

		private void ResetWarhead ()
		{
				transform.position = launcher.position;
				transform.rotation = launcher.rotation;
				ReadyUpWarhead ();
				gameObject.SetActive (false);
		}
}
