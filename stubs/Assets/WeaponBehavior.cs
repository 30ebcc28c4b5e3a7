// Stand-in for the first-person-shooter kit's weapon: a sniper rifle whose one hit kills.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public int TotalBulletsUsed;
	public float range = 1000.0f;

	// One shot along the weapon's forward; the host calls it when the player fires.
	public void Fire()
	{
		TotalBulletsUsed++;
		GameConstants.FirstShotFired = true;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, range))
		{
			CharacterDamage target = hit.collider.GetComponent<CharacterDamage>();
			if (target != null)
			{
				target.ApplyDamage(target.hitPoints, transform.forward, transform.position);
			}
		}
	}
}
