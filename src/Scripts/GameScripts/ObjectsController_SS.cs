/*
 * Owns the pools of missiles, bombs and puntables that ResetObjects builds, and drives them on
 * every unpaused frame. Each pool has a spawn countdown that ticks only while at least one member
 * is inactive. When the countdown drops below zero, the first inactive member is launched and the
 * timer is rerolled. The same Update forwards per-frame updates to active missiles and puntables,
 * the heads script and Sam, and it rolls pickup spawns while pickupA is active. Sam's missile,
 * grenade and bomb handoffs draw on the same pools, treating a member that is inactive and has no
 * parent as free. Spawn countdowns stop while a castle is loaded, but the per-object updates keep
 * running.
 */
using UnityEngine;

public class ObjectsController_SS : BaseObjectScript
{
	public GameObject missilePrefab;
	public GameObject bombPrefab;
	public GameObject puntablePrefab;
	
	private MissileScript_SS[]	missileScripts;
	private SeriousBombScript_SS[]	bombScripts;
	private PuntableScript_SS[]	puntableScripts;
	
	public GameObject pickupA;
	public GameObject playerHeads;
	
	/// <summary>
	/// Seconds left until the next random launch; the spawn setters and reset methods reassign
	/// them.
	/// </summary>
	private float missileFireTime = 4.0f,
					bombFireTime = 4.0f;
	
	private float puntableSpawnTime = 4.0f;
	
	/// <summary>
	/// Subtracted from the matching maximum spawn time in proportion to the player's speed
	/// fraction, so spawns come faster as the player speeds up.
	/// </summary>
	private float extraMissileDifficulty;
	private float extraBombDifficulty;
	private float extraSamGrenadeDifficulty;
	private float extraSamBombDifficulty;
	
	private float maxMissileSpawnTime = 4.0f;
	private float missileSpawnHeightMin = 1.0f;
	private float missileSpawnHeightMax = 5.0f;
	private float redMissileChance = 0.5f;
	
	private float maxBombSpawnTime = 4.0f;
	private float bombSpawnHeightMin = 1.0f;
	private float bombSpawnHeightMax = 5.0f;
	private float redBombChance = 0.5f;
	
	/// <summary>
	/// The chance that Sam's bombs and grenades are red; each stays 0 until its setter runs.
	/// </summary>
	private float samRedBombChance;
	private float samRedGrenadeChance;
	
	private float maxBombFallSpeed = -17f;
	
	private float maxSamGrenadeSpawnTime = 5.0f;
	private float maxSamBombSpawnTime = 5.0f;
	
	private float maxPuntableSpawnTime = 4.0f;
	
	private float spawnHeight;
	
	private bool spawnPickups = true;
	/// <summary>
	/// Seconds until the next pickup roll. nonHealthPickupCounter counts rolls made while the
	/// player was hurt without a health pickup coming up. healthSpawnReducer is the current chance
	/// that a health roll really spawns one.
	/// </summary>
	private float pickupCounter = 10.0f;
	private int nonHealthPickupCounter = 0;
	private float healthSpawnReducer = 1.0f;
	
	private float pickupFrequencyModifier = .1f;
	
	/// <summary>
	/// Only random bombs are on by default; missiles and puntables stay off until their setters
	/// enable them.
	/// </summary>
	private bool fireRandomMissiles, fireRandomBombs = true, spawnRandomPuntables;
	
	
	
	public float GetSpawnHeight()
	{	
		return spawnHeight;	
	}
	
	/// <summary>
	/// Returns 0 before the first reset, while the pool arrays are still null.
	/// </summary>
	public int GetNumMissiles()
	{
		if (missileScripts != null)
			return missileScripts.Length;
		else return 0;
	}
	
	public int GetNumBombs()
	{
		if (bombScripts != null)
			return bombScripts.Length;
		else return 0;
	}
	
	public int GetNumPuntables()
	{
		if (puntableScripts != null)
			return puntableScripts.Length;
		else return 0;
	}
	
	public float GetMaxBombFallSpeed()
	{
		return maxBombFallSpeed;
	}
	
	public float GetMaxSamGrenadeSpawnTime()
	{
		return maxSamGrenadeSpawnTime;
	}
	
	public float GetMaxSamBombSpawnTime()
	{
		return maxSamBombSpawnTime;
	}
	
	public float GetExtraSamGrenadeDifficulty()
	{
		return extraSamGrenadeDifficulty;
	}
	
	public float GetExtraSamBombDifficulty()
	{
		return extraSamBombDifficulty;
	}
	
	public void SetFireRandomMissiles(bool enabled, float maxSpawnTime, float MaxExtraDifficulty, float redChance, 
										float minHeight, float maxHeight)
	{
		fireRandomMissiles = enabled;
		maxMissileSpawnTime = maxSpawnTime;
		// The first launch comes after 80% of the maximum time, so a maximum of 5 s gives a 4 s
		// wait.
		missileFireTime = maxSpawnTime * 0.8f;//give time to get ready
		extraMissileDifficulty = MaxExtraDifficulty;
		redMissileChance = redChance;
		missileSpawnHeightMin = minHeight;
		missileSpawnHeightMax = maxHeight;
	}
	
	public void SetFireRandomBombs(bool enabled, float maxSpawnTime, float MaxExtraDifficulty, float redChance, 
										float minHeight, float maxHeight)
	{
		fireRandomBombs = enabled;
		maxBombSpawnTime = maxSpawnTime;
		bombFireTime = maxSpawnTime * 0.8f;//give time to get ready
		extraBombDifficulty = MaxExtraDifficulty;
		redBombChance = redChance;
		bombSpawnHeightMin = minHeight;
		bombSpawnHeightMax = maxHeight;
	}
	
	public void SetMaxBombFallSpeed(float maxSpeed)
	{
		maxBombFallSpeed = maxSpeed;
	}
	
	
	public void SetSpawnRandomPuntable(bool enabled, float maxSpawnTime)
	{
		spawnRandomPuntables = enabled;
		maxPuntableSpawnTime = maxSpawnTime;
		puntableSpawnTime = maxSpawnTime * 0.8f;//give time to get ready
	}
	
	public void SetSamGrenadeInfo (float maxSpawnTime, float MaxExtraDifficulty, float redChance)
	{
		maxSamGrenadeSpawnTime = maxSpawnTime;
		extraSamGrenadeDifficulty = MaxExtraDifficulty;
		samRedGrenadeChance = redChance;
	}
	
	public void SetSamBombInfo (float maxSpawnTime, float MaxExtraDifficulty, float redChance)
	{
		maxSamBombSpawnTime = maxSpawnTime;
		extraSamBombDifficulty = MaxExtraDifficulty;
		samRedBombChance = redChance;
	}
	
	public void ResetAllSpawnTimers()
	{
		ResetMissileTimer();
		ResetBombTimer();
		ResetPuntableTimer();
	}
	
	private void ResetMissileTimer()
	{
		// With a maximum of 4, an extra difficulty of 2 and a speed fraction of 0.5, the upper
		// bound is 3, and the timer is rolled between 2.25 and 3.
		float maxSpawnWithDifficulty = maxMissileSpawnTime - extraMissileDifficulty * thePlayerScript.GetSpeedFraction();
		missileFireTime = Random.Range (maxSpawnWithDifficulty*0.75f, maxSpawnWithDifficulty);
	}
	
	private void ResetBombTimer()
	{
		float maxSpawnWithDifficulty = maxBombSpawnTime - extraBombDifficulty * thePlayerScript.GetSpeedFraction();
		bombFireTime = Random.Range (maxSpawnWithDifficulty*0.75f, maxSpawnWithDifficulty);
	}
	
	private void ResetPuntableTimer()
	{
		// Puntables use a fixed delay with no random spread.
		puntableSpawnTime = maxPuntableSpawnTime;
	}
	
	
	/// <summary>
	/// Overrides base Start with an empty body, so base.Start is not called from here.
	/// </summary>
	protected override void Start ()
	{

	}
	
	void Update() 
	{
		if (!mainScript.IsGamePaused())
		{
			if (!theRandomGeneratorScript.GetIsCastleLoaded())
			{
				if (fireRandomMissiles)
				{
					if (missileScripts != null)
					{
						// The break makes the timer tick once per frame however many missiles are
						// idle. If every missile is active, the countdown pauses.
						foreach (MissileScript_SS ms in missileScripts)
						{
							if (ms != null)
							{
								if (!ms.gameObject.active)
								{
									missileFireTime -= Time.deltaTime;
									break;//at least one missile isn't active so we the timer goes
								}
							}
						}
					}
					//when timer hits zero, launch if possible
					if (missileFireTime < 0.0f)
					{
						// The timer is rerolled whether or not the launch found a missile.
						LaunchMissile();
						ResetMissileTimer();
					}
				}

				if (fireRandomBombs)
				{
					if (bombScripts != null)
					{
						foreach (SeriousBombScript_SS bs in bombScripts)
						{
							if (bs != null)
							{
								if (!bs.gameObject.active)
								{
									bombFireTime -= Time.deltaTime;
									break;//at least one bomb isn't active so we the timer goes
								}
							}
						}
					}
					//when timer hits zero, launch if possible
					if (bombFireTime < 0.0f)
					{
						LaunchBomb();
						ResetBombTimer();
					}
				}
				
				if (spawnRandomPuntables)
				{
					if (puntableScripts != null)
					{
						foreach (PuntableScript_SS ps in puntableScripts)
						{
							if (ps != null)
							{
								if (!ps.gameObject.active)
								{
									puntableSpawnTime -= Time.deltaTime;
									break;
								}
							}
						}
					}
					
					if (puntableSpawnTime < 0.0f)
					{
						LaunchPuntable();
						ResetPuntableTimer();
					}
				}
			}
			
			//Missile update
			if (missileScripts != null)
			{
				foreach (MissileScript_SS ms in missileScripts)
				{
					if (ms != null)
					{
						if (ms.gameObject.active)
						{
							ms.MissileUpdate();
						}
					}
				}
			}
			
			//Puntable update
			if (puntableScripts != null)
			{
				foreach (PuntableScript_SS ps in puntableScripts)
				{
					if (ps != null)
					{
						if (ps.gameObject.active)
						{
							ps.PuntableUpdate();
						}
					}
				}
			}
			
			//Players head update
			if (theHeadsScript != null)
			{
				theHeadsScript.HeadUpdate();
			}
			
			//Sam update
			if (theSamScript != null)
			{
				theSamScript.SamUpdate();
			}
			
			//Spawn pickups
			if (pickupA != null)
			{
				if (pickupA.active)
				{
					// Pickup rolls run only while pickupA is active. The counter stops once it
					// goes below zero and is then refilled by ResetPickupCounter.
					pickupA.SendMessage ("PickupUpdate");

					if (spawnPickups)
					{
						if (pickupCounter > 0)
							pickupCounter -= Time.deltaTime;
						
						if (pickupCounter < 0)
						{
							bool shortWait = false;
							float randomNum = Random.value;
							// While the player is hurt, a roll above 0.7, or more than three hurt
							// rolls without health, starts the health branch. The health pickup
							// then spawns with chance healthSpawnReducer, which drops 0.05 per
							// spawn (1.0, 0.95, 0.90 and so on) until ResetObjects restores it.
							if (thePlayerScript.GetHealth() < thePlayerScript.GetMaxHealth())
								if (randomNum > .7f || nonHealthPickupCounter > 3)
								{
								nonHealthPickupCounter = 0;
								if (Random.value < healthSpawnReducer)
								{
									healthSpawnReducer -= 0.05f;
									theRandomGeneratorScript.SpawnPickup(0, 3.5f, 9.0f);
								}
								ResetPickupCounter(false);
								// Leaving here skips the general pickup roll for this cycle; no
								// other work follows in Update.
								return;
								}
							
							randomNum = Random.value;
							// With a modifier of 0.1, a roll above 0.825 spawns type 1. A roll
							// above 0.65 spawns type 3 if rage is over 25%. A roll above 0.475
							// spawns type 4 if the speed fraction is over 0.5. Anything else waits
							// only 5 s.
							if (randomNum > .725f + pickupFrequencyModifier)
							{
								//random band pack changing based power ups
								theRandomGeneratorScript.SpawnPickup(1, 3.5f, 9.0f);
							}
							else if (randomNum > .45f + (pickupFrequencyModifier*2) && thePlayerScript.GetRagePercent() > .25f)
							{
								theRandomGeneratorScript.SpawnPickup(3, 3.5f, 9.0f);
							}
							else if (randomNum > .175f + (pickupFrequencyModifier*3) && thePlayerScript.GetSpeedFraction() > .5f)
							{
								theRandomGeneratorScript.SpawnPickup(4, 3.5f, 9.0f);
							}
							else shortWait = true;
							
							if (thePlayerScript.GetHealth() < thePlayerScript.GetMaxHealth())
								nonHealthPickupCounter ++;
							
							ResetPickupCounter(shortWait);
						}
					}
				}
			}
		}
	}
	
	public void DoPlayerKamikazied()
	{
		ExplodeObjects(true);
	}
	
	private void ResetPickupCounter(bool useShortTime)
	{
		if (useShortTime)
			pickupCounter = 5.0f;
		else pickupCounter = Random.Range (5,10);
	}
	
	public void SetSpawnPickups(bool enabled)
	{
		spawnPickups = enabled;
	}

	public void SetSpawnHeight(float val)
	{
		spawnHeight = val;
	}
	
	/// <summary>
	/// Returns false when no missile is idle. The type is set before Launch because Launch's
	/// ResetObject takes newMissileType.
	/// </summary>
	public bool LaunchMissile()
	{
		if (missileScripts != null)
		foreach (MissileScript_SS ms in missileScripts)
		{
			if (ms != null)
			{
				if (!ms.gameObject.active)
				{
					if (Random.value < redMissileChance)
					{
						ms.SetNextMissileType(0);//red
					}
					else ms.SetNextMissileType(1);//green
						
					Vector3 spawnPos = 
						new Vector3 (thePlayerScript.transform.position.x + 30.0f, 
										spawnHeight + Random.Range (missileSpawnHeightMin, missileSpawnHeightMax),
										0);
					ms.Launch(spawnPos);
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool LaunchBomb()
	{
		if (bombScripts != null)
		foreach (SeriousBombScript_SS bs in bombScripts)
		{
			if (bs != null)
			{
				if (!bs.gameObject.active)
				{
					if (Random.value < redBombChance)
					{
						bs.SetBombType((int)BombEnum.RED);//red
					}
					else bs.SetBombType((int)BombEnum.WHITE);
					
					Vector3 spawnPos =
						thePlayerScript.transform.position + new Vector3 (Random.Range(35,37), Random.Range (bombSpawnHeightMin, bombSpawnHeightMax), 0);
				
					bs.Launch(spawnPos);
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool LaunchPuntable()
	{
		if (puntableScripts != null)
		foreach (PuntableScript_SS ps in puntableScripts)
		{
			if (ps != null)
			{
				if (!ps.gameObject.active)
				{
					Vector3 spawnPos =
						new Vector3 (thePlayerScript.transform.position.x + 35.0f, 
											spawnHeight + 1.0f,
										0);
				
					ps.Launch(spawnPos);
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool GiveSamAMissile ()
	{
		if (missileScripts != null)
			foreach (MissileScript_SS ms in missileScripts)
		{
			if (ms != null)
			{
				// Requires no parent as well as inactive, so a missile left parented to some
				// transform is never reused here.
				if (!ms.gameObject.active && ms.transform.parent == null)
				{
					if (Random.value < redMissileChance)
					{
						ms.SetNextMissileType(0);//red
					}
					else ms.SetNextMissileType(1);//green
					// AttachToSam resets the missile, which switches it active and shows the
					// chosen type.
					ms.AttachToSam(theSamScript.missileMarker.transform);
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Uses the same free-bomb test as LaunchGrenadeFromSam and GiveSamABomb, so a true result
	/// means that a call to one of them on the same frame will find a bomb.
	/// </summary>
	public bool IsSafeToFireGrenade()
	{
		if (bombScripts != null)
		foreach (SeriousBombScript_SS bs in bombScripts)
		{
			if (bs != null)
			{
				if (!bs.gameObject.active && bs.transform.parent == null)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool LaunchGrenadeFromSam()
	{
		if (bombScripts != null)
		foreach (SeriousBombScript_SS bs in bombScripts)
		{
			if (bs != null)
			{
				if (!bs.gameObject.active && bs.transform.parent == null)
				{
					if (Random.value < samRedGrenadeChance)
					{
						// Grenades reuse the bomb pool but take the missile-style bomb types.
						bs.SetBombType((int)BombEnum.MISSILE_RED);//red
					}
					else bs.SetBombType((int)BombEnum.MISSILE_GREEN);//green
					
					Vector3 spawnPos =
						new Vector3 (theSamScript.missileMarker.transform.position.x, 
										theSamScript.missileMarker.transform.position.y,
										0);
					bs.Launch(spawnPos);
					return true;
				}
			}
		}
		return false;
	}
	
	public bool GiveSamABomb ()
	{
		if (bombScripts != null)
			foreach (SeriousBombScript_SS bs in bombScripts)
		{
			if (bs != null)
			{
				if (!bs.gameObject.active && bs.transform.parent == null)
				{
					if (Random.value < samRedBombChance)
					{
						bs.SetBombType((int)BombEnum.RED);//red
					}
					else bs.SetBombType((int)BombEnum.WHITE);
					bs.AttachToSam(theSamScript.bombMarker.transform);
					
					return true;
				}
			}
		}
		return false;
	}
	
	public bool ReleaseBombFromSam()
	{
		if (bombScripts != null)
			foreach (SeriousBombScript_SS bs in bombScripts)
			{
				if (bs != null)
				{
					// Releases the first active bomb that is parented to Sam's bomb marker and
					// returns false if Sam holds none.
					if (bs.gameObject.active && 
						bs.transform.parent == theSamScript.bombMarker.transform)
					{
						bs.LaunchFromSam();
						return true;
					}
				}
			}
		return false;
	}
	

	
	public void ExplodeMissiles(bool givePoints)
	{
		if (missileScripts != null)
		foreach (MissileScript_SS ms in missileScripts)
		{
			if (ms != null)
			{
				if (ms.gameObject.active)
				{
					// PlayerKamikaziedExplode awards the missile's points before exploding it.
					ms.PlayerKamikaziedExplode();
				}
			}
		}
	}
	
	public void ExplodeBombs(bool givePoints)
	{
		if (bombScripts != null)
			foreach (SeriousBombScript_SS bs in bombScripts)
			{
				if (bs != null)
				{
					if (bs.gameObject.active)
					{
						bs.PlayerKamikaziedExplode();
					}
				}
			}
	}
	
	public void ExplodePuntables(bool givePoints)
	{
		if (puntableScripts != null)
			foreach (PuntableScript_SS ps in puntableScripts)
			{
				if (ps != null)
				{
					if (ps.gameObject.active)
					{
						ps.PlayerKamikaziedPunt();
					}
				}
			}
	}
	
	public void ResetMissiles()
	{
		// Destroys the old pool, then sizes the new one from the generator's count. Spawn points
		// step +2 in x and y from (-50, 15), so the first missile lands at (-48, 17) and the
		// second at (-46, 19). Each missile's Start then deactivates it, so the pool begins idle.
		DestroyMissiles();

		//create missiles for scene
		Vector3 spawnPos = new Vector3 (-50, 15, 0);
		
		missileScripts = new MissileScript_SS[theRandomGeneratorScript.GetNumMissilesToSpawn()];
		for (int i = 0; i < theRandomGeneratorScript.GetNumMissilesToSpawn(); i ++)
		{
			spawnPos = new Vector3 (spawnPos.x+2, spawnPos.y+2, spawnPos.z);
			GameObject theMissile = theRandomGeneratorScript.SpawnObject (missilePrefab, spawnPos);
			missileScripts[i] = theMissile.GetComponent<MissileScript_SS>();
			
			// A prefab without the script leaves a null entry; the loops in this class skip null
			// entries.
			if (!missileScripts[i] || !missileScripts[i].gameObject)
			{
				Debug.LogError ("Missile creation is broke like a joke");
			}
		}
	}
	
	public void ResetBombs()
	{
		DestroyBombs();

		//create bombs for scene
		Vector3 spawnPos = new Vector3 (-50, 15, 0);
		
		bombScripts = new SeriousBombScript_SS[theRandomGeneratorScript.GetNumBombsToSpawn()];
		for (int i = 0; i < theRandomGeneratorScript.GetNumBombsToSpawn(); i ++)
		{
			spawnPos = new Vector3 (spawnPos.x+2, spawnPos.y+2, spawnPos.z);
			GameObject theBomb = theRandomGeneratorScript.SpawnObject (bombPrefab, spawnPos);
			bombScripts[i] = theBomb.GetComponent<SeriousBombScript_SS>();
			
			if (!bombScripts[i] || !bombScripts[i].gameObject)
			{
				Debug.LogError ("Bomb creation is broke like a joke");
			}
		}
	}
	
	public void ResetPuntables()
	{
		DestroyPuntables();

		//create puntables for scene
		Vector3 spawnPos = new Vector3 (-40, 15, 0);
		
		puntableScripts = new PuntableScript_SS[theRandomGeneratorScript.GetNumPuntablesToSpawn()];
		for (int i = 0; i < theRandomGeneratorScript.GetNumPuntablesToSpawn(); i ++)
		{
			spawnPos = new Vector3 (spawnPos.x+2, spawnPos.y+2, spawnPos.z);
			GameObject thePuntable = theRandomGeneratorScript.SpawnObject (puntablePrefab, spawnPos);
			puntableScripts[i] = thePuntable.GetComponent<PuntableScript_SS>();
			
			if (!puntableScripts[i] || !puntableScripts[i].gameObject)
			{
				Debug.LogError ("Puntable creation is broke like a joke");
			}
		}
	}
	
	public void DestroyMissiles()
	{
		if (missileScripts != null)
		foreach (MissileScript_SS ms in missileScripts)
		{
			if (ms != null)
			{
				// The array keeps the destroyed entries, but Unity makes a destroyed component
				// compare equal to null, so the null checks elsewhere skip them.
				Destroy(ms.gameObject);
			}
		}
	}
	
	public void DestroyBombs()
	{
		if (bombScripts != null)
		foreach (SeriousBombScript_SS bs in bombScripts)
		{
			if (bs != null)
			{
				Destroy(bs.gameObject);
			}
		}
	}
	
	public void DestroyPuntables()
	{
		if (puntableScripts != null)
		foreach (PuntableScript_SS ps in puntableScripts)
		{
			if (ps != null)
			{
				Destroy(ps.gameObject);
			}
		}
	}
	
	public void ResetObjects()
	{
		// The pickup modifier is read from the HUD here only, and the health pickup odds go back
		// to 1 before the pools are rebuilt.
		pickupFrequencyModifier = theHudScript.ComputePickupFrequencyModifier();
		healthSpawnReducer = 1.0f;
		
		ResetMissiles();
		ResetBombs();
		ResetPuntables();
	}
	
	public void DestroyObjects()
	{
		DestroyMissiles();
		DestroyBombs();
		DestroyPuntables();
	}
	
	public void ExplodeObjects(bool givePoints)
	{
		ExplodeMissiles(givePoints);
		ExplodeBombs(givePoints);
		ExplodePuntables(givePoints);
	}

}
