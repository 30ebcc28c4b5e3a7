using UnityEngine;

/// <summary>
/// Game flags shared by the scripts; statics, so they keep their values across scene loads.
/// </summary>
public static class GameConstants
{
	public static bool FirstShotFired;
	public static bool AssaultOrdered;
	public static bool InitialDelayOn;
	public static bool GameWon;
	public static bool BombPlanted;
	public static bool BlowUpTruck;
	public static string TxtMessage = string.Empty;

	public static void Reset()
	{
		FirstShotFired = false;
		AssaultOrdered = false;
		InitialDelayOn = false;
		GameWon = false;
		BombPlanted = false;
		BlowUpTruck = false;
	}
}
