// Stand-in for the first-person-shooter kit's enemy attack script: only its aim spread.
using UnityEngine;

public class NPCAttack : MonoBehaviour
{
	public float inaccuracy;
}
