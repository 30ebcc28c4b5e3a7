// Stand-in for the first-person-shooter kit's player script: hit points that damage lowers.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100.0f;

	public void ApplyDamage(float damage)
	{
		hitPoints -= damage;
	}
}
