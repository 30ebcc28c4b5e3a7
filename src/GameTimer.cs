/*
 * Releases the level's trucks one at a time at a fixed interval. While StartTruckTimer is set, it
 * counts seconds and, every TimeForTruckSpawn seconds, clears StopTruck on the GameManager truck
 * chosen by InvisibleWall.TruckIndex.
 */
using UnityEngine;
using System;

public class GameTimer : MonoBehaviour
{
    public float TimeForRPGSpawn;
    public float TimeForTruckSpawn;
    public static bool StartTimer = false;
    public static bool StartRPGTimer = false;
    public static bool StartTruckTimer = false;
    private static float elapsedTruckTime;
    private float ElapsedRPGTime;

    private int timeStepForTruck = 1;
    private int timeStepForRPG = 1;

    public static float ElapsedTruckTime
    {
        get { return GameTimer.elapsedTruckTime; }
        set { GameTimer.elapsedTruckTime = value; }
    }

    
    public int LevelNumber = 0;

    public GameManager GameManager;
    private bool jumpTimer = false;

	// Update is called once per frame
    void Update()
    {
        if (StartTruckTimer)
        {
            GameTimer.elapsedTruckTime += Time.deltaTime;
            timeStepForTruck = Convert.ToInt32(GameTimer.elapsedTruckTime);
            // Elapsed time is rounded to whole seconds. With TimeForTruckSpawn 5, an elapsed time
            // of 4.6 s rounds to 5 and fires, and the count then restarts from 0.
            if (timeStepForTruck % TimeForTruckSpawn == 0 && timeStepForTruck != 0  && GameManager != null)
            {
                if (InvisibleWall.TruckIndex < 3 && GameManager.Truck[InvisibleWall.TruckIndex] != null)
                {
                    GameManager.Truck[InvisibleWall.TruckIndex].StopTruck = false;
                }

                GameTimer.elapsedTruckTime = 0.0f;
                timeStepForTruck = 0;
            }
        }
	}
}
