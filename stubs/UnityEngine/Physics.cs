// Stand-in for the Unity engine: box colliders, rigidbodies, rays, triggers and collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	// An axis-aligned box around the object's position.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void MoveRotation(Quaternion rotation)
		{
			transform.rotation = rotation;
		}

		/// <summary>
		/// The position and mass are ignored here: no torque is added, and the change is force
		/// times the fixed step as if the mass were 1. Unity divides by the mass and also spins the
		/// body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			if (!isKinematic)
			{
				velocity += force * Time.fixedDeltaTime;
			}
		}

		// An impulse away from the point, falling off to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			float falloff = Math.Max(0, 1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius);
			if (!isKinematic)
			{
				velocity += (transform.position - from).normalized * explosionForce * falloff;
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;

		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<Tuple<BoxCollider, BoxCollider>> Contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		// The nearest solid box the ray enters within maxDistance; a box the ray starts in is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			// Triggers are skipped here, while Unity's default query settings let a raycast hit
			// them.
			foreach (BoxCollider box in Engine.Active<BoxCollider>().Where(b => !b.isTrigger))
			{
				float enter = 0, exit = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] min = { box.Min.x, box.Min.y, box.Min.z }, max = { box.Max.x, box.Max.y, box.Max.z };
				for (int axis = 0; axis < 3; axis++)
				{
					if (Math.Abs(d[axis]) < 1e-8f)
					{
						exit = o[axis] < min[axis] || o[axis] > max[axis] ? -1 : exit;
						continue;
					}
					float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo.collider = box;
					hitInfo.point = origin + direction * enter;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, (end - start).normalized, out hitInfo, Vector3.Distance(start, end));
		}

		private static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
		}

		// One fixed step: bodies move by their velocity, then triggers and first touches are told.
		internal static void Step()
		{
			// No gravity is applied, unlike Unity for a body using gravity. Only enter messages
			// and OnTriggerExit are sent, never OnCollisionExit or any Stay message.
			foreach (Rigidbody body in Engine.Active<Rigidbody>().Where(r => !r.isKinematic))
			{
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			}
			List<BoxCollider> boxes = Engine.Active<BoxCollider>();
			foreach (Tuple<BoxCollider, BoxCollider> contact in Contacts.ToList())
			{
				if (!boxes.Contains(contact.Item1) || !boxes.Contains(contact.Item2) || !Overlap(contact.Item1, contact.Item2))
				{
					Contacts.Remove(contact);
					if ((contact.Item1.isTrigger || contact.Item2.isTrigger) && boxes.Contains(contact.Item1) && boxes.Contains(contact.Item2))
					{
						Tell(contact.Item1, contact.Item2, "OnTriggerExit");
					}
				}
			}
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody bodyA = a.rigidbody, bodyB = b.rigidbody;
					bool trigger = a.isTrigger || b.isTrigger;
					bool bodies = trigger ? (bodyA != null || bodyB != null) : ((bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic));
					if (a.gameObject != b.gameObject && bodies && Overlap(a, b) && Contacts.Add(Tuple.Create(a, b)))
					{
						Tell(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
					}
				}
			}
		}

		private static void Tell(BoxCollider a, BoxCollider b, string message)
		{
			bool trigger = message != "OnCollisionEnter";
			foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Send(behaviour, message, trigger ? (object)b : new Collision { gameObject = b.gameObject });
			}
			foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Send(behaviour, message, trigger ? (object)a : new Collision { gameObject = a.gameObject });
			}
		}
	}
}
