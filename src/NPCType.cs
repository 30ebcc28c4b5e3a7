/*
 * Chooses which Animator parameters and behaviours NPCController applies.
 */
using UnityEngine;

public enum NPCType
{
		None = 0,
		TerroristAssault = 1,
		CoverForSniper = 2,
		RocketMan = 3
}
