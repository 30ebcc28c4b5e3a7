// Stand-in for the first-person-shooter kit's lean collider: it passes damage on to the player.
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour
{
	public FPSPlayer FPSPlayerComponent;

	public void ApplyDamage(float damage)
	{
		FPSPlayerComponent.ApplyDamage(damage);
	}
}
