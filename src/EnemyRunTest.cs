/*
 * Pressing A once sets both flags. From then on, every frame this object's NavMeshAgent is sent
 * toward Destination's current position, so it keeps following the destination if it moves.
 */
using UnityEngine;

public class EnemyRunTest : MonoBehaviour
{
		private bool canRun;
		private bool canShoot;

		public UnityEngine.GameObject Enemy;
		public UnityEngine.GameObject Destination;

		private float shootAnimSpeed = 1.0f;

		private Transform objectWithAnims;
		private NavMeshAgent navAgent;

		// Use this for initialization
		void Start ()
		{
				objectWithAnims = Enemy.GetComponent<Transform>();
				navAgent = GetComponent<NavMeshAgent>();

		}

		// Update is called once per frame
		void Update ()
		{
				// Checking canShoot means the flags are set only on the first frame A is held.
				if (Input.GetKey (KeyCode.A) && !canShoot) {
						canShoot = true;
						canRun = true;
				}


				if (canRun) {
						navAgent.SetDestination (Destination.transform.position);
				}
		}
}
