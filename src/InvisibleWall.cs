/*
 * Detects trucks passing a trigger volume and runs the rocket attack on them. When a truck tagged
 * ArmyTruck enters the wall tagged InvisibleWall_1 and the current RPG man object exists, a
 * coroutine plays the shoot animation, fires a warhead at the current truck, destroys that truck
 * and advances TruckIndex. After the third truck it starts the GameManager's lose coroutine;
 * otherwise it restarts the truck timer. The static fields are shared by every wall instance and
 * are also reset from LevelEnd, because they keep their values across scene loads.
 */
using UnityEngine;
using System.Collections;

public class InvisibleWall : MonoBehaviour 
{
	/// <summary>
	/// Indexes GameManager.Truck and is shared by every wall; Start sets it back to 0 so a reloaded
	/// scene begins with the first truck.
	/// </summary>
	public static int TruckIndex = 0;
	public static bool RPGOn;
	public static bool RPGManShot;
	public static bool ExplodeNow;
	private bool truckDetected;
	private NPCController rpgNPC;
	private bool shootProjectile;
	private float projectileMoveOffset;
	public int RPGManIndex;
	public int ExplosionIndex;
	public GameManager GameManager;

	public bool TruckDetected
	{
		get{return truckDetected;}
		set{truckDetected = value;}
	}

	public bool ShootProjectile
	{
		get{return shootProjectile;}
		set{shootProjectile = value;}
	}
	void Start () 
	{
		TruckIndex = 0;
	}

	void Update () 
	{
		if(ExplodeNow)
		{
			if(this.GameManager.RPGMen[RPGManIndex] != null)
			{
				this.GameManager.GetComponent<AudioSource>().audio.Play();
				this.GameManager.Explosion[ExplosionIndex].SetActive(true);
				ExplosionIndex++;
			}
			else
			{
				if(RPGManIndex <3)
				{
					RPGManIndex++;
				}

				GameTimer.StartRPGTimer = true;
			}

			ExplodeNow = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the wall tagged InvisibleWall_1 reacts. truckDetected stops a truck that stays
		// inside from firing again until OnTriggerExit clears it.
		if(other.tag == "ArmyTruck" && gameObject.tag == "InvisibleWall_1" && !truckDetected)
		{
			truckDetected = true;
			if(this.GameManager.RPGMen[RPGManIndex] != null)
			{
				StartCoroutine(ShootRPG());
			}
			else
			{
				// With no RPG man in the slot, the truck is passed over by advancing the index,
				// capped at 3.
				if(TruckIndex <3)
				{
					TruckIndex++;
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "ArmyTruck")
		{
			truckDetected  = false;
		}
	}

	public static IEnumerator MoveTruck(float delay)
	{
		yield return new WaitForSeconds(delay);
		GameTimer.StartTruckTimer = true;
	}

	private IEnumerator ShootRPG()
	{
		float temp = .5f;
		RPGOn = true;
		if(!RPGManShot)
		{
			// Runs for about half a second of frames, with temp falling by deltaTime each frame.
			// Once temp drops below 0.25 the warhead fires, and the shootProjectile flag keeps it
			// to one shot.
			while(temp > 0)
			{
				
				this.GameManager.RPGMen[RPGManIndex].GetComponent<AI>().objectWithAnims.animation.Play("shoot");

				if(temp< .25f && !shootProjectile)
				{
					Debug.Log("Shoot projectile now.");
					this.GameManager.RPGMen[RPGManIndex].GetComponent<RPGBehavior>().FireWarhead(this.GameManager.Truck[TruckIndex].transform);
					shootProjectile = true;
				}

				temp -= (Time.deltaTime);
				yield return null;
			}
		}
		yield return new WaitForSeconds(1.5f);
		GameConstants.BlowUpTruck = true;
		Debug.Log("Blow up the truck!");
		
		// Trucks at index 0 or 1 stay for 3 seconds before being destroyed; the third is removed
		// at once.
		if(TruckIndex<2)
		{
			yield return new WaitForSeconds(3f);
		}
		else
		{
			yield return new WaitForSeconds(0f);
		}
		Destroy(this.GameManager.Truck[TruckIndex].gameObject);
		TruckIndex++;
		shootProjectile = false;

		if(!GameConstants.FirstShotFired)
		{
			GameConstants.FirstShotFired = true;
		}
		// Example: destroying the third truck moves TruckIndex from 2 to 3, which ends the level
		// as a loss and resets the index to 0.
		if(TruckIndex >= 3)
		{
			GameTimer.StartTruckTimer = false;
			TruckIndex = 0;
			GA.instance.track("Level2Lose");
			GameManager.LastLevelPlayed = this.GameManager.LevelToPlay;
			string defeatReason = "All trucks destroyed !";
			StartCoroutine(this.GameManager.GameLose(defeatReason));
		}
		else
		{
			GameTimer.StartTruckTimer = true;
		}
		GameConstants.BlowUpTruck = false;
		RPGOn = false;
		
	}
	}
