// Stand-in for the first-person-shooter kit's enemy AI: its ranges and a run to a point.
using System.Collections;
using UnityEngine;

public class AI : MonoBehaviour
{
	public float attackRange;
	public float shootRange;
	public float listenRange;
	public GameObject objectWithAnims;
	public bool IsRPGMan;
	public GameObject Destination;

	public IEnumerator RunToDestination(Vector3 point, float speed)
	{
		while (Vector3.Distance(transform.position, point) > 0.01f)
		{
			Vector3 way = point - transform.position;
			transform.position += way.magnitude <= speed * Time.deltaTime ? way : way.normalized * speed * Time.deltaTime;
			yield return null;
		}
	}
}
