// Stand-in for the first-person-shooter kit's enemy health: at zero hit points the soldier dies,
// every squad is told and the soldier is removed.
using System.Linq;
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
	public float hitPoints = 100.0f;

	public void ApplyDamage(float damage, Vector3 direction, Vector3 attackerPosition)
	{
		if (hitPoints <= 0.0f)
		{
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0.0f)
		{
			foreach (SquadManager squad in Engine.Objects.Select(o => o.GetComponent<SquadManager>()).Where(s => s != null).ToList())
			{
				squad.UpdateSquadTable(transform, (int)squad.SquadNumber, squad.GameManager.LevelToPlay);
			}
			Destroy(gameObject);
		}
	}
}
