/*
 * Builds an endless run of ground ahead of the player by moving a fixed pool of scene pieces (12
 * straight platforms, three left caps, three right caps, plus rocks, spike traps, bushes and a
 * pickup) to new positions. A piece is reused only once it sits more than a set distance behind
 * the player, and a new one is instantiated only when no pooled piece is free.
 * GenerateLevelSection takes the next queued RandomPieceInfo from terrainSpawnList, and
 * PopulateTerrainSpawnList refills that queue with spike pits, gaps or flats, or with only flats
 * and a castle once castleDistance is near. headObj, lastTerrainSpawned and triggerObj carry the
 * position of the last placed piece from one section to the next. Start must run before
 * ResetObject, because it allocates the arrays and the platform pool that ResetObject repositions,
 * and ResetObject applies the per-level tuning before it redraws the timers.
 */
using UnityEngine;
using System;
using System.Collections;

public class RandomLevelGeneratorScript_SS : BaseObjectScript
{

	public GameObject triggerObj;
	public GameObject startingTerrainObj;
	public UnityEngine.Object[] terrainList;
	public UnityEngine.Object[] castleList;
	
	/// <summary>
	/// Row 0 is the width along x of each terrain index from 0 to 10, and row 1 is how far the top
	/// surface rises or drops across it. The next piece starts at the head's x plus its width, so a
	/// straight platform (index 7) at x=100 puts the next piece at x=115.
	/// </summary>
	float[][] terrainSize = new float[][] {
			new float[] { 5f, 5f, 5f, 5f, 5f, 5f, 5f, 15f,  5f, 10f, 10f}, 
			new float[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f,  0f,  0f,  1f, -1f}
	};
	
	/// <summary>
	/// Indexed by terrain number like terrainSize. Only indices 1, 4 and 7 allow a rock, and of the
	/// indices this class queues (6, 7 and 8) only the straight platform does.
	/// </summary>
	bool[] obstacleSpawnValid = new bool[] 
			{false,  true, false, false,  true, false, false,  true, false, false, false};
	
	/// <summary>
	/// Stays null until the castle scene has loaded and an object named "castle" is found.
	/// SpawnCastle instantiates a replacement if it is still null.
	/// </summary>
	private GameObject castleSpawn;
	
	/// <summary>
	/// The piece placed most recently. Every new section is measured from its position.
	/// </summary>
	private GameObject headObj;
	private GameObject capLeftA;
	private GameObject capLeftB;
	private GameObject capLeftC;
	private GameObject capRightA;
	private GameObject capRightB;
	private GameObject capRightC;
	
	/// <summary>
	/// Size of the straight-platform pool. currentPlatform cycles through it round-robin.
	/// </summary>
	private const int maxPlatforms = 12;	
	private int currentPlatform = 0;
	private GameObject[] straightPlatforms;
	private GameObject spiketrapA;
	private GameObject spiketrapB;
	private GameObject rockA;
	private GameObject rockB;
	private GameObject pickupA;
	private GameObject bush1;
	private GameObject bush2;
	private GameObject grass1;

	/// <summary>
	/// These two flags alternate which of the two rocks, or the two spike traps, is tried first, so
	/// the most recently placed one is not pulled forward again straight away.
	/// </summary>
	private bool useRockA = true;
	private bool useSpiketrapA = true;
	
	/// <summary>
	/// A rising gap is chosen only while the next spawn height is below this value.
	/// </summary>
	private float MAX_HEIGHT = 10f;
	/// <summary>
	/// Each countdown starts at 99 so nothing triggers before ResetObject draws real values from
	/// the per-level ranges. A value below zero means the timer has expired.
	/// </summary>
	private float obstacleCounter = 99f;
	private float obstacleCounterMin = 99f;
	private float obstacleCounterMax = 99f;
	
	private float spikesCounter = 99f;
	private float spikesCounterMin = 99f;
	private float spikesCounterMax = 99f;
	
	/// <summary>
	/// A separate countdown, redrawn on every successful SpawnPickup.
	/// </summary>
	private float heartCounter = 99f;
	
	/// <summary>
	/// These three are compared against a single random value in [0,1] as cumulative thresholds, in
	/// the order up, down, then plain gap.
	/// </summary>
	private float gapChance = 0.15f;
	private float gapUpChance = 0.10f;
	private float gapDownChance = 0.10f;
	/// <summary>
	/// Smash mode turns on and off in a cycle run by Update. While it is on, rocks skip the chance
	/// roll and the obstacle timer is drawn shorter.
	/// </summary>
	private bool smashModeActive = false;
	private float smashModeTimer = 0f;
	private float smashModeTimerMax = 0f;
	private float smashModeResetTime = 0f;
	/// <summary>
	/// Seconds subtracted from each obstacle countdown drawn while smash mode is active.
	/// </summary>
	private float smashModeObstTimeReducer;
	
	/// <summary>
	/// Queue of pieces still to be placed. It is refilled a whole batch at a time, only when empty.
	/// </summary>
	RandomTerrainSpawnList terrainSpawnList = new RandomTerrainSpawnList();
	
	/// <summary>
	/// Starts at the straight-platform index so the first section is measured from a 15-wide piece.
	/// </summary>
	private int lastTerrainSpawned = 7;
	/// <summary>
	/// Each of these arrays holds 13 slots, but only slot 0 is read or reset in this class.
	/// </summary>
	private int[] platsSinceLastObj;
	private float[] objSpawnChance;
	private float[] objSpawnModifier;
	
	/// <summary>
	/// 0 means not loaded, 1 means the load has started, and 2 means the castle object was found.
	/// GetIsCastleLoaded treats both 1 and 2 as loaded.
	/// </summary>
	protected int castleLoaded = 0;
	protected bool castleSpawned = false;
	/// <summary>
	/// The x position where the castle run-in starts. Loading begins 50 units earlier, so with 1500
	/// the load starts once a section would spawn past x=1450.
	/// </summary>
	protected float castleDistance = 1500f;
	/// <summary>
	/// These counts are assigned only in the scoring-type and per-level branches of
	/// SetRandomGenerationValues, so any case those branches skip keeps the value from the previous
	/// call.
	/// </summary>
	private int numMissilesToSpawn = 8;
	private int numBombsToSpawn = 2;
	private int numPuntablesToSpawn = 0;
	
	/// <summary>
	/// Holds the start of the piece being placed in GenerateLevelSection. PopulateTerrainSpawnList
	/// takes a parameter with the same name, which hides this field inside that method.
	/// </summary>
	private Vector2 newSpawnPos;
	
	private int startingSeed;
	
	public float GetHeadObjHeight(){
		return headObj.transform.position.y;
	}
	
	public int GetNumMissilesToSpawn(){
		return numMissilesToSpawn;
	}
	
	public int GetNumBombsToSpawn(){
		return numBombsToSpawn;
	}
	
	public int GetNumPuntablesToSpawn(){
		return numPuntablesToSpawn;
	}
	
	/// <summary>
	/// True while the castle is still loading as well as after it has loaded, which is why
	/// obstacles stop as soon as LoadCastle runs.
	/// </summary>
	public bool GetIsCastleLoaded(){
		if(castleLoaded > 0){
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Seeds Unity's random generator, fills the per-object counters, and instantiates the
	/// straight-platform pool from terrainList[7]. The platforms are placed 15 apart from x=-145 to
	/// x=-310, well behind the start, so they all count as free to reuse.
	/// </summary>
	protected override void Start(){

		base.Start();
		
		// The cast binds before %, so the tick count is first cut down to an int and the seed can
		// be negative, falling strictly between -100000 and 100000.
		startingSeed = (int)DateTime.Now.Ticks % 100000;
		UnityEngine.Random.seed = startingSeed;
		
		headObj = startingTerrainObj;

		terrainSpawnList.StartList();

		// Each counter starts at 5, so the first rock roll already carries a few platforms' worth
		// of the modifier bonus.
		platsSinceLastObj = new int[13];
		for(int i=0; i<13; ++i){
			platsSinceLastObj[i] = 5;
		}

		objSpawnChance = new float[13];
		for(int i=0; i<13; ++i){
			objSpawnChance[i] = 0f;
		}

		objSpawnModifier = new float[13];
		for(int i=0; i<13; ++i){
			objSpawnModifier[i] = 0f;
		}
		
		Vector3 vec = new Vector3(-130, 0, 0);
		
		straightPlatforms = new GameObject[maxPlatforms];
		for(int i=0; i<maxPlatforms; ++i){
			vec = new Vector3(vec.x-15, vec.y, vec.z);	
			straightPlatforms[i] = SpawnObject(terrainList[7], vec);
		}
	}

	/// <summary>
	/// Timers run down only while the game is in progress, so pauses and menus do not use them up.
	/// </summary>
	protected void Update(){
		
		if(mainScript.gameState == GameState.INGAME){
			obstacleCounter -= Time.deltaTime;
			// A counter left expired for a long time is snapped back to 0 so it cannot drift
			// without bound. The next frame's decrement makes it negative again.
			if(obstacleCounter < -1000f){
				obstacleCounter = 0;
			}
			
			spikesCounter -= Time.deltaTime;
			if(spikesCounter < -1000f){
				spikesCounter = 0;
			}
			
			heartCounter -= Time.deltaTime;
			if(heartCounter < -1000f){
				heartCounter = 0;
			}
			
			// The cycle runs only when the level gave smash mode a length above 1 second. Starting
			// from ResetSmashTimer with max 20 and reset time -10, the mode stays on while the
			// timer runs from 20 down to 0, is off from 0 to -10, and then turns on again with the
			// timer back at 20.
			if(smashModeTimerMax > 1f){
				smashModeTimer -= Time.deltaTime;
				// This test must come before the below-zero test. Any value under the negative
				// reset time is also under zero, and would otherwise switch the mode off instead
				// of starting the next cycle.
				if(smashModeTimer < smashModeResetTime){
					smashModeActive = true;
					smashModeTimer = smashModeTimerMax;
				} else if(smashModeTimer < 0){
					smashModeActive = false;
				}	
			}
		}
	}
	
	/// <summary>
	/// Returns the generator to the start of a level. It empties the piece queue, removes the
	/// castle, applies the level's tuning, draws new timers, puts the trigger back at x=35, and
	/// parks every pooled piece behind the start so each one counts as free.
	/// </summary>
	override public void ResetObject(){
		headObj = startingTerrainObj;

		lastTerrainSpawned = 7;
		// Leftover pieces from the previous run would otherwise be placed first, measured from the
		// starting terrain.
		while(terrainSpawnList.GetLength() > 0){
			terrainSpawnList.Pop();
		}

		if(castleSpawn){
			UnityEngine.Object.Destroy(castleSpawn);
		}
		
		theObjectsControllerScript.SetSpawnHeight(headObj.transform.position.y);
		
		castleLoaded = 0;
		castleSpawned = false;
		
		// This must run before the Reset*Counter calls, because those draw from the min and max
		// ranges it sets.
		SetRandomGenerationValues();
		ResetObstacleCounter();
		ResetSpikesCounter();
		ResetHeartCounter();
		ResetSmashTimer();
		
		InitCounterValue(obstacleCounter);
		InitCounterValue(spikesCounter);
		InitCounterValue(heartCounter);

		// The pooled objects are found by name on every reset, so each one must exist in the scene
		// under exactly these names, or the calls that follow will fail.
		GameObject trig = GameObject.Find("TriggerVolume_GenerateLevelSection");
		trig.transform.position = new Vector3(35, transform.position.y, transform.position.z);
		
		capLeftA = GameObject.Find("capLeftA");
		capLeftB = GameObject.Find("capLeftB");
		capLeftC = GameObject.Find("capLeftC");
		capRightA = GameObject.Find("capRightA");
		capRightB = GameObject.Find("capRightB");
		capRightC = GameObject.Find("capRightC");
		spiketrapA = GameObject.Find("spiketrapA");
		spiketrapB = GameObject.Find("spiketrapB");
		rockA = GameObject.Find("rockA");
		rockB = GameObject.Find("rockB");
		pickupA = GameObject.Find("pickupA");
		bush1 = GameObject.Find("bush1");
		bush2 = GameObject.Find("bush2");
		grass1 = GameObject.Find("grass1");


		spiketrapA.SendMessage("ResetObject");
		spiketrapB.SendMessage("ResetObject");
		
		capLeftA.transform.position = new Vector3(-50, 0, 0);
		capLeftB.transform.position = new Vector3(-60, 0, 0);
		capLeftC.transform.position = new Vector3(-65, 0, 0);
		capRightA.transform.position = new Vector3(-70, 0, 0);
		capRightB.transform.position = new Vector3(-80, 0, 0);
		capRightC.transform.position = new Vector3(-85, 0, 0);

		// Straight platforms are parked 10 apart, from x=-130 down to x=-240.
		Vector3 vec = new Vector3(-120, 0, 0);
		for(int i=0; i<maxPlatforms; ++i){
			vec = new Vector3(vec.x-10, vec.y, vec.z);	
			straightPlatforms[i].transform.position = vec;
		}
		
		spiketrapA.transform.position = new Vector3(-50, 0, 0);
		spiketrapB.transform.position = new Vector3(-60, 0, 0);
		rockA.transform.position = new Vector3(-125, 0, 0);
		rockB.transform.position = new Vector3(-130, 0, 0);
		pickupA.transform.position = new Vector3(-340, -30, 0);
		bush1.transform.position = new Vector3(-30, 0, 1);
		bush2.transform.position = new Vector3(-25, 0, -1);
		grass1.transform.position = new Vector3(-22, 0, 1);
		
		theObjectsControllerScript.DestroyObjects();
		
	} //End Reset Game
	
	/// <summary>
	/// A counter above 512 is returned unchanged. Otherwise the result is a random value scaled
	/// down to between 30% and 100% of the input, so 10 gives a value from 3 to 10.
	/// </summary>
	private float InitCounterValue(float counter){
		if(counter > 512f){
			return counter;
		}

		float randVal = UnityEngine.Random.value * counter;
		randVal = Mathf.Clamp(randVal, counter*0.30f, counter);
		return randVal;
	}
	
	/// <summary>
	/// In smash mode the countdown is drawn from [min, 1.3×min] and reduced, with a floor of 0.5 s.
	/// With min 2 and reducer 1.2 that gives 0.8 to 1.4 s. Outside smash mode it is drawn from
	/// [min, max].
	/// </summary>
	public void ResetObstacleCounter(){
		
		if(smashModeActive){
			obstacleCounter = UnityEngine.Random.Range(obstacleCounterMin, obstacleCounterMin*1.3f);
			obstacleCounter -= smashModeObstTimeReducer;
			if(obstacleCounter < 0.5f){
				obstacleCounter = 0.5f;
			}
		} else {
			obstacleCounter = UnityEngine.Random.Range(obstacleCounterMin, obstacleCounterMax);
		}
	}
	
	public void ResetSpikesCounter(){
		spikesCounter = UnityEngine.Random.Range(spikesCounterMin, spikesCounterMax);
	}
	
	public void ResetHeartCounter(){
		// This uses the integer overload of Range, which excludes its upper bound, so the result
		// is a whole number from 10 to 17.
		heartCounter = UnityEngine.Random.Range(10, 18);
	}

	/// <summary>
	/// A level with a smash length starts with the mode on, at a random point between the reset
	/// time and the maximum.
	/// </summary>
	public void ResetSmashTimer(){
		if(smashModeTimerMax > 0f){
			smashModeActive = true;
			smashModeTimer = UnityEngine.Random.Range(smashModeResetTime, smashModeTimerMax);
		} else {
			smashModeActive = false;
			smashModeTimer = 0f;
		}
	}
	
	/// <summary>
	/// Applies the tuning in layers, and each later layer overwrites the earlier ones. First come
	/// the defaults, then the level-number band, then the scoring type, and finally the individual
	/// level number. Level 41 and levels above 46 match no band and keep the defaults.
	/// </summary>
	public void SetRandomGenerationValues(){
		
		objSpawnChance[0] = 6f;
		objSpawnModifier[0] = 0.015f;
		
		obstacleCounterMin = 3f;
		obstacleCounterMax = 6f;
		
		smashModeTimerMax = 0f;
		smashModeResetTime = 0f;
		smashModeObstTimeReducer = 1.5f;		
		
		spikesCounterMin = 6f;
		spikesCounterMax = 12f;
		
		theObjectsControllerScript.SetSpawnPickups(true);
		theObjectsControllerScript.SetMaxBombFallSpeed(-17f);
		
		gapChance = 0.04f;
		gapUpChance = 0.04f;
		gapDownChance = 0.04f;

		if(theHudScript.GetCurrentLevelNum() >= 1 && theHudScript.GetCurrentLevelNum() <= 5){
			obstacleCounterMin = 3f;
			obstacleCounterMax = 5f;
			spikesCounterMin = 8f;
			spikesCounterMax = 12f;
			gapChance = 0.01f;
			gapUpChance = 0.01f;
			gapDownChance = 0.01f;
		} else if(theHudScript.GetCurrentLevelNum() >= 6 && theHudScript.GetCurrentLevelNum() <= 10){
			spikesCounterMin = 7f;
			spikesCounterMax = 12f;
			gapChance = 0.011f;
			gapUpChance = 0.011f;
			gapDownChance = 0.011f;
		} else if(theHudScript.GetCurrentLevelNum() >= 11 && theHudScript.GetCurrentLevelNum() <= 15){
			spikesCounterMin = 6.5f;
			spikesCounterMax = 11.5f;
			gapChance = 0.013f;
			gapUpChance = 0.013f;
			gapDownChance = 0.013f;
		} else if(theHudScript.GetCurrentLevelNum() >= 16 && theHudScript.GetCurrentLevelNum() <= 20){
			spikesCounterMin = 6f;
			spikesCounterMax = 11.5f;
			gapChance = 0.015f;
			gapUpChance = 0.015f;
			gapDownChance = 0.015f;
		} else if(theHudScript.GetCurrentLevelNum() >= 21 && theHudScript.GetCurrentLevelNum() <= 25){
			spikesCounterMin = 5.5f;
			spikesCounterMax = 11f;
			gapChance = 0.018f;
			gapUpChance = 0.018f;
			gapDownChance = 0.018f;
		} else if(theHudScript.GetCurrentLevelNum() >= 26 && theHudScript.GetCurrentLevelNum() <= 30){
			spikesCounterMin = 5.5f;
			spikesCounterMax = 10.5f;
			gapChance = 0.021f;
			gapUpChance = 0.021f;
			gapDownChance = 0.021f;
		} else if(theHudScript.GetCurrentLevelNum() >= 31 && theHudScript.GetCurrentLevelNum() <= 35){
			spikesCounterMin = 5.5f;
			spikesCounterMax = 10f;
			gapChance = 0.023f;
			gapUpChance = 0.023f;
			gapDownChance = 0.023f;
		} else if(theHudScript.GetCurrentLevelNum() >= 36 && theHudScript.GetCurrentLevelNum() <= 40){
			spikesCounterMin = 5f;
			spikesCounterMax = 10f;
			gapChance = 0.030f;
			gapUpChance = 0.030f;
			gapDownChance = 0.030f;
		} else if(theHudScript.GetCurrentLevelNum() >= 42 && theHudScript.GetCurrentLevelNum() <= 46){
			spikesCounterMin = 6f;
			spikesCounterMax = 11f;
			gapChance = 0.022f;
			gapUpChance = 0.022f;
			gapDownChance = 0.022f;
		}
					
		// Random missiles, bombs and puntables are switched off and the Sam bomb is cleared first,
		// so only the branches below that enable them leave them active.
		theObjectsControllerScript.SetFireRandomMissiles(false, 999f, 0f, 0f, 1f, 6f);
		theObjectsControllerScript.SetFireRandomBombs(false, 999f, 0f, 0f, 1f, 8f);
		theObjectsControllerScript.SetSpawnRandomPuntable(false, 999f);
		theObjectsControllerScript.SetSamBombInfo(-1, 0, 0);
		
		// The scoring type picks the hazard set and the object counts. The level-number switch
		// that follows can still override any of these.
		if(theHudScript.GetCurrentScoringType() == (int)LevelType.SMASH){
			obstacleCounterMin = 2f;
			obstacleCounterMax = 4f;
			
			smashModeTimerMax = 20f;
			smashModeResetTime = -10f;
			smashModeObstTimeReducer = 1.2f;
			
			numMissilesToSpawn = 0;
			numBombsToSpawn = 0;
			numPuntablesToSpawn = 0;
		} else if(theHudScript.GetCurrentScoringType() == (int)LevelType.MISS_RAND){
			theObjectsControllerScript.SetFireRandomMissiles(true, 3f, 2f, 0, 0.8f, 6f);
			numMissilesToSpawn = 6;
			numBombsToSpawn = 0;
			numPuntablesToSpawn = 0;
		} else if(theHudScript.GetCurrentScoringType() == (int)LevelType.BOMBS){
			theObjectsControllerScript.SetFireRandomBombs(true, 5f, 1f, 0f, 1f, 8f);
			numMissilesToSpawn = 0;
			numBombsToSpawn = 2;
			numPuntablesToSpawn = 0;
		} else if(theHudScript.GetCurrentScoringType() == (int)LevelType.PUNT){
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 4f);
			numMissilesToSpawn = 0;
			numBombsToSpawn = 0;
			numPuntablesToSpawn = 2;
		} else if(theHudScript.GetCurrentScoringType() == (int)LevelType.SAM){
			theObjectsControllerScript.SetSamGrenadeInfo(4f, 2f, 0.5f);
			numMissilesToSpawn = 0;
			numBombsToSpawn = 2;
			numPuntablesToSpawn = 0;
		}

		switch(theHudScript.GetCurrentLevelNum()){
		case 42:
			theObjectsControllerScript.SetFireRandomMissiles(true, 6f, 5.5f, 0f, 1f, 7f);
			theObjectsControllerScript.SetFireRandomBombs(true, 7f, 4f, 0f, 1f, 8f);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 10f);
			numMissilesToSpawn = 4;
			numBombsToSpawn = 2;
			numPuntablesToSpawn = 2;
			smashModeTimerMax = 15f;
			smashModeResetTime = -25f;
			smashModeObstTimeReducer = 0.75f;
			break;
		case 43:
			theObjectsControllerScript.SetFireRandomMissiles(true, 5f, 4f, 0.3f, 1.5f, 7f);
			theObjectsControllerScript.SetFireRandomBombs(true, 12f, 4f, 0.3f, 1f, 8f);
			theObjectsControllerScript.SetMaxBombFallSpeed(-24);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 3f);
			numMissilesToSpawn = 2;
			numBombsToSpawn = 1;
			numPuntablesToSpawn = 3;
			break;
		case 44:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3.75f, 0.30f, 1.5f, 6f);
			numMissilesToSpawn = 4;
			break;
		case 45:
			theObjectsControllerScript.SetFireRandomMissiles(true, 6f, 5.5f, 0f, 1f, 4f);
			theObjectsControllerScript.SetFireRandomBombs(true, 7f, 5f, 0f, 1f, 8f);
			numMissilesToSpawn = 4;
			numBombsToSpawn = 2;
			numPuntablesToSpawn = 0;
			break;
		case 46:
			theObjectsControllerScript.SetFireRandomMissiles(true, 6f, 5.25f, 0.25f, 1f, 5f);
			theObjectsControllerScript.SetFireRandomBombs(true, 5f, 3f, 0.25f, 1f, 8f);
			numMissilesToSpawn = 4;
			numBombsToSpawn = 2;
			numPuntablesToSpawn = 0;
			smashModeTimerMax = 20f;
			smashModeResetTime = -10f;
			smashModeObstTimeReducer = 0.75f;
			break;

		case 1:
			theObjectsControllerScript.SetSpawnPickups(false);
			objSpawnChance[0] = 10f;
			smashModeTimerMax = 0f;
			smashModeResetTime = 0f;
			break;
		case 2:
			theObjectsControllerScript.SetFireRandomMissiles(true, 6f, 1.5f, 0f, 2.5f, 6f);
			objSpawnChance[0] = 9f;
			break;
		case 3:
			theObjectsControllerScript.SetFireRandomMissiles(true, 3f, 1.5f, 0f, 1.5f, 6f);
			objSpawnChance[0] = 1f;
			break;
		case 4:
			theObjectsControllerScript.SetFireRandomBombs(true, 5f, 2f, 0f, 1f, 8f);
			objSpawnChance[0] = 1f;
			break;
		case 5:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 2f, 0f, 1.5f, 6f);
			theObjectsControllerScript.SetSamGrenadeInfo(5.5f, 1.5f, 0.5f);
			theSamScript.SetMaxHealth(6);
			numMissilesToSpawn = 2;
			break;
		case 6:
			spikesCounterMin = 5f;
			spikesCounterMax = 8f;
			smashModeTimerMax = 20f;
			smashModeResetTime = -5f;
			break;
		case 7:
			theObjectsControllerScript.SetFireRandomMissiles(true, 6f, 4.75f, 0f, 2f, 8f);
			numMissilesToSpawn = 2;
			objSpawnChance[0] = 8f;
			spikesCounterMin = 5f;
			spikesCounterMax = 10f;
			break;
		case 8:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4.5f, 3.25f, 0f, 3f, 8f);
			theObjectsControllerScript.SetFireRandomBombs(true, 12f, 1f, 0f, 1f, 5f);
			numBombsToSpawn = 1;
			break;
		case 9:
			theObjectsControllerScript.SetFireRandomBombs(true, 4.5f, 2.5f, 0f, 1f, 5f);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 5f);
			numPuntablesToSpawn = 1;
			break;
		case 10:
			theObjectsControllerScript.SetSamBombInfo(5f, 2.5f, 0f);
			theSamScript.SetMaxHealth(7);
			numBombsToSpawn = 3;
			obstacleCounterMin = 5f;
			obstacleCounterMax = 7f;
			break;
		case 11:
			theObjectsControllerScript.SetFireRandomMissiles(true, 3f, 1.25f, 0f, 1f, 6f);
			numMissilesToSpawn = 2;
			break;
		case 12:
			theObjectsControllerScript.SetFireRandomBombs(true, 4f, 1f, 0f, 1f, 8f);
			numBombsToSpawn = 2;
			break;
		case 13:
			theObjectsControllerScript.SetFireRandomMissiles(true, 2f, 1.75f, 0f, 4f, 7f);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 4f);
			numPuntablesToSpawn = 2;
			break;
		case 14:
			theObjectsControllerScript.SetFireRandomBombs(true, 5f, 2f, 0f, 1f, 8f);
			theObjectsControllerScript.SetMaxBombFallSpeed(-24);
			smashModeTimerMax = 20f;
			smashModeResetTime = -10f;
			break;
		case 15:
			// In demo mode, or when the full game is locked, this level gets a Sam with 6 health
			// instead of 11.
			if( theHudScript.IsDemoActive() || !theHudScript.IsFullGameUnlocked() ){
				theObjectsControllerScript.SetFireRandomMissiles(true, 3.5f, 2f, 0.1f, 0.8f, 7f);
				theSamScript.SetMaxHealth(6);
			} else {
				theObjectsControllerScript.SetFireRandomMissiles(true, 3.5f, 2f, 0.3f, 0.8f, 7f);
				theSamScript.SetMaxHealth(11);
			}
			numMissilesToSpawn = 3;
			break;
		case 16:
			theObjectsControllerScript.SetFireRandomBombs(true, 7f, 3f, 0f, 1f, 5f);
			numBombsToSpawn = 2;
			break;
		case 17:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3f, 0f, 4f, 6f);
			numMissilesToSpawn = 3;
			spikesCounterMin = 5f;
			spikesCounterMax = 9f;
			break;
		case 18:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3.3f, 0f, 5f, 8f);
			smashModeTimerMax = 20f;
			smashModeResetTime = -7f;
			break;
		case 19:
			theObjectsControllerScript.SetFireRandomBombs(true, 6f, 2f, 0f, 1f, 5f);
			obstacleCounterMin = 2.5f;
			obstacleCounterMax = 4.5f;
			break;
		case 20:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3f, 0f, 3.5f, 9f);
			theObjectsControllerScript.SetSamGrenadeInfo(5.5f, 1.5f, 0.2f);
			theObjectsControllerScript.SetSamBombInfo(7f, 2.5f, 0.5f);
			theSamScript.SetMaxHealth(13);
			numMissilesToSpawn = 3;
			numBombsToSpawn = 4;
			obstacleCounterMin = 4f;
			obstacleCounterMax = 6f;
			break;
		case 21:
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 3f);
			numPuntablesToSpawn = 2;
			break;
		case 22:
			theObjectsControllerScript.SetFireRandomMissiles(true, 5f, 4.5f, 0f, 1.5f, 6f);
			numMissilesToSpawn = 4;
			spikesCounterMin = 5f;
			spikesCounterMax = 9f;
			break;
		case 23:
			theObjectsControllerScript.SetFireRandomMissiles(true, 2f, 1.7f, 0f, 4f, 8f);
			smashModeTimerMax = 15f;
			smashModeResetTime = -10f;
			break;
		case 24:
			theObjectsControllerScript.SetFireRandomBombs(true, 5f, 3f, 0.6f, 1f, 8f);
			theObjectsControllerScript.SetMaxBombFallSpeed(-24);
			numBombsToSpawn = 3;
			break;
		case 25:
			theObjectsControllerScript.SetSamBombInfo(5f, 3.5f, 0.6f);
			theSamScript.SetMaxHealth(12);
			numBombsToSpawn = 2;
			break;
		case 26:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4.5f, 3.5f, 0.25f, 1.5f, 7f);
			numMissilesToSpawn = 3;
			spikesCounterMin = 4f;
			spikesCounterMax = 7f;
			break;
		case 27:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3f, 0.4f, 2f, 6f);
			numMissilesToSpawn = 3;
			spikesCounterMin = 5f;
			spikesCounterMax = 8f;
			break;
		case 28:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4.5f, 4f, 0.3f, 3f, 7f);
			theObjectsControllerScript.SetFireRandomBombs(true, 5f, 3f, 0f, 1f, 8f);
			numBombsToSpawn = 2;
			break;
		case 29:
			theObjectsControllerScript.SetFireRandomBombs(true, 4.5f, 3.0f, 0.5f, 1f, 8f);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 3f);
			numBombsToSpawn = 4;
			numPuntablesToSpawn = 1;
			break;	
		case 30:
			theObjectsControllerScript.SetFireRandomMissiles(true, 5f, 4.25f, 0.6f, 3.5f, 7f);
			theObjectsControllerScript.SetSamBombInfo(4f, 2.5f, 0.6f);
			theSamScript.SetMaxHealth(18);
			numMissilesToSpawn = 3;
			numBombsToSpawn = 2;
			obstacleCounterMin = 4f;
			obstacleCounterMax = 7f;
			break;
		case 31:
			theObjectsControllerScript.SetFireRandomMissiles(true, 3f, 2.2f, 0.6f, 1f, 3f);
			numMissilesToSpawn = 4;
			break;
		case 32:
			theObjectsControllerScript.SetFireRandomBombs(true, 4f, 3f, 0.1f, 1f, 8f);
			numBombsToSpawn = 2;
			spikesCounterMin = 4f;
			spikesCounterMax = 9f;
			break;
		case 33:
			theObjectsControllerScript.SetFireRandomMissiles(true, 1.75f, 1.4f, 0f, 4.5f, 7f);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 2f);
			numPuntablesToSpawn = 2;
			break;
		case 34:
			theObjectsControllerScript.SetFireRandomBombs(true, 4f, 3f, 0.3f, 1f, 8f);
			theObjectsControllerScript.SetMaxBombFallSpeed(-24);
			numBombsToSpawn = 3;
			smashModeTimerMax = 15f;
			smashModeResetTime = -7f;
			break;
		case 35:
			theObjectsControllerScript.SetFireRandomMissiles(true, 2.5f, 2.2f, 0.5f, 2.25f, 4f);
			numMissilesToSpawn = 5;
			theSamScript.SetMaxHealth(20);
			break;
		case 36:
			theObjectsControllerScript.SetFireRandomBombs(true, 3f, 2.5f, 0f, 1f, 8f);
			numBombsToSpawn = 3;
			spikesCounterMin = 4f;
			spikesCounterMax = 7f;
			break;
		case 37:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3f, 0.4f, 3.5f, 7f);
			theObjectsControllerScript.SetFireRandomBombs(true, 4f, 2f, 0.3f, 1f, 8f);
			numMissilesToSpawn = 3;
			numBombsToSpawn = 2;
			break;
		case 38:
			theObjectsControllerScript.SetFireRandomMissiles(true, 3.5f, 3.1f, 0.5f, 1.25f, 3.5f);
			smashModeTimerMax = 25f;
			smashModeResetTime = -10f;
			break;
		case 39:
			theObjectsControllerScript.SetFireRandomBombs(true, 3f, 2.5f, 0.1f, 1f, 8f);
			theObjectsControllerScript.SetSpawnRandomPuntable(true, 3f);
			numBombsToSpawn = 4;
			numPuntablesToSpawn = 1;
			break;
		case 40:
			theObjectsControllerScript.SetFireRandomMissiles(true, 4f, 3.25f, 0.7f, 1f, 7f);
			theObjectsControllerScript.SetSamBombInfo(4f, 2.5f, 0.5f);
			theSamScript.SetMaxHealth(20);
			numMissilesToSpawn = 4;
			numBombsToSpawn = 2;
			obstacleCounterMin = 4f;
			obstacleCounterMax = 7f;
			break;
		}
		
		// Sam is deactivated every time, so a Sam left active by a previous level does not carry
		// over. It is turned back on only for the SAM scoring type.
		DeactivateSam();
		if(theHudScript.GetCurrentScoringType() == (int)LevelType.SAM){
			ActivateSam();
		}

	} //end SetRandomGenerationValues()

	/// <summary>
	/// A negative distance pushes the castle so far along x that no section will reach it.
	/// </summary>
	public void SetCastleDistance(int castleDist){
		if(castleDist < 0){
			castleDistance = 9999999f;
		} else{
			castleDistance = castleDist;
		}
	}

	public float GetCastleDistance(){
		return castleDistance;
	}

	/// <summary>
	/// Places one queued piece after the current head. If the piece asks for it, this also places
	/// spikes, a castle or a rock on top of the piece. Pieces come off the queue one per call, and
	/// a new batch is generated only when the queue is empty.
	/// </summary>
	private void GenerateLevelSection(){
		// The new piece starts where the last one ends. For example, a right cap (width 5, height
		// change 0) at (40, 2) gives a start of (45, 2).
		Vector3 spawnPos = headObj.transform.position;
		spawnPos.x += terrainSize[0][lastTerrainSpawned];
		spawnPos.y += terrainSize[1][lastTerrainSpawned];

		newSpawnPos = new Vector2(spawnPos.x, spawnPos.y);
		
		if(!terrainSpawnList.IsPieceAvailable()){
			PopulateTerrainSpawnList(newSpawnPos);
		}

		RandomPieceInfo nextPiece = terrainSpawnList.Pop();
		
		// Index 11 would read past the end of both 11-entry lookup tables, so such a piece is
		// rejected before anything is placed.
		if(nextPiece.terrainNum == 11){
			Debug.LogError ("GenerateLevelSelection ERROR: nextPiece invalid: " + nextPiece.terrainNum);
			return;
		}
		
		// Gap pieces carry their own extra offset, which moves them forward and up or down past
		// the plain end of the last piece.
		newSpawnPos.x += nextPiece.extraSpawnDist.x;
		newSpawnPos.y += nextPiece.extraSpawnDist.y;

		// A piece that carries spikes, or that is marked as empty, gets no bush.
		bool spawnObjects = true;
		if(nextPiece.objectToSpawn == 0 || nextPiece.objectToSpawn == 1){
			spawnObjects = false;
		}
		
		SpawnTerrain(nextPiece.terrainNum, newSpawnPos, nextPiece.extraSpawnDist.x, spawnObjects);
		
		// SpawnTerrain has already updated lastTerrainSpawned, so the height used here is that of
		// the piece just placed.
		Vector3 objSpawnPos = new Vector3(newSpawnPos.x, newSpawnPos.y + terrainSize[1][lastTerrainSpawned], 0f);
		
		switch(nextPiece.objectToSpawn){
			case 0: //Nothing
				break;
			case 1: //Spikes
				// A spike pit also pushes the next rock back by a quarter second.
				obstacleCounter += 0.25f;
				// A trap is moved only when it is more than 15 units behind the player. When
				// neither trap is free, the pit is left without spikes. It is placed 2 to 5 units
				// into the piece.
				if(useSpiketrapA){
					if(spiketrapA.transform.position.x < thePlayerScript.transform.position.x - 15){
						objSpawnPos = new Vector3(objSpawnPos.x + UnityEngine.Random.Range(2f, 5f), objSpawnPos.y, objSpawnPos.z);
						spiketrapA.transform.position = objSpawnPos;
						spiketrapA.SendMessage("ResetObject");
					} else if(spiketrapB.transform.position.x < thePlayerScript.transform.position.x - 15){
						objSpawnPos = new Vector3(objSpawnPos.x + UnityEngine.Random.Range(2f, 5f), objSpawnPos.y, objSpawnPos.z);
						spiketrapB.transform.position = objSpawnPos;
						spiketrapB.SendMessage("ResetObject");
					}
				} else {
					if(spiketrapB.transform.position.x < thePlayerScript.transform.position.x - 15){
						objSpawnPos = new Vector3(objSpawnPos.x + UnityEngine.Random.Range(2f, 5f), objSpawnPos.y, objSpawnPos.z);
						spiketrapB.transform.position = objSpawnPos;
						spiketrapB.SendMessage("ResetObject");
					}
				}				
				useSpiketrapA = !useSpiketrapA;
				break;
			case 12: //Castle
				SpawnCastle(objSpawnPos);
				break;
			case 14: //Obstacle counter
				// Pieces queued with 14 try for a rock only once the obstacle timer has expired.
				// If the try fails, the timer stays negative and the next such piece tries again.
				if(obstacleCounter < 0){
					if(SpawnRandomObstacle(objSpawnPos)){
						ResetObstacleCounter();
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Moves the single pickup to the head piece's x, at a random height between minY and maxY
	/// above it, and sets its type. This happens only when the pickup is more than 7 units behind
	/// the player. It returns false before ResetObject has found the pickup and whenever the pickup
	/// is still ahead.
	/// </summary>
	public bool SpawnPickup(int pickupType, float minY, float maxY){
		
		if(pickupA == null){
			return false;
		}
		
		if(pickupA.transform.position.x < thePlayerScript.transform.position.x - 7){
			Vector3 spawnLoc = new Vector3(headObj.transform.position.x, headObj.transform.position.y + UnityEngine.Random.Range(minY, maxY), 0);
			pickupA.transform.position = spawnLoc;
			pickupA.SendMessage("ResetObject");
			pickupA.SendMessage("SetType", pickupType);
			ResetHeartCounter();
			return true;
		}
		
		return false;
	}	
	
	/// <summary>
	/// Places a rock only on a piece that allows one and only while no castle is loading. Outside
	/// smash mode it first rolls a chance.
	/// </summary>
	protected bool SpawnRandomObstacle(Vector3 pos){
		if(!obstacleSpawnValid[lastTerrainSpawned]){
			return false;
		}
		
		if(GetIsCastleLoaded()){
			return false;
		}
		
		Vector3 spawnPos;
		float randVal = UnityEngine.Random.Range(0, 10f);
		
		// Draws a number from 0 to 10 and needs it below the base chance plus a bonus for every
		// platform placed since the last rock. With the default base 6 and modifier 0.015, 20
		// platforms give 6.3, about a 63% chance. Level 3's base of 1 gives about 13%.
		if(smashModeActive || (randVal < (objSpawnChance[0] + (platsSinceLastObj[0] * objSpawnModifier[0])))){
			// The x range keeps the rock 2.5 units from the piece's start and 3 units from its
			// end. On a 15-wide flat that is 2.5 to 12.
			spawnPos = new Vector3(UnityEngine.Random.Range(2.5f, terrainSize[0][lastTerrainSpawned]-3), 0, 0);
			spawnPos +=  pos;
			
			if(useRockA){
				if(rockA.transform.position.x < thePlayerScript.transform.position.x - 10){
					rockA.transform.position = spawnPos;
					rockA.SendMessage("ResetObject");
				} else if(rockB.transform.position.x < thePlayerScript.transform.position.x - 10){
					rockB.transform.position = spawnPos;
					rockB.SendMessage("ResetObject");
				}
			} else {
				if(rockB.transform.position.x < thePlayerScript.transform.position.x - 10){
					rockB.transform.position = spawnPos;
					rockB.SendMessage("ResetObject");
				}
			}
			// The preferred rock flips and the platform count resets even if neither rock was far
			// enough behind to move, and the method still returns true.
			useRockA = !useRockA;
			
			platsSinceLastObj[0] = 0;
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Queues the next batch of pieces, which always ends with a plain flat. Near the castle it
	/// queues only flats. Otherwise, in order of priority, it queues a spike pit, a rising gap, a
	/// falling gap or a plain gap, or else just the flat.
	/// </summary>
	private void PopulateTerrainSpawnList(Vector2 newSpawnPos){
		float randVal = 0f;
		// castleLoaded becomes 1 inside LoadCastle, so the load is started only once per run.
		if(castleLoaded == 0 && newSpawnPos.x > castleDistance-50){
			LoadCastle();
		}
		
		if(newSpawnPos.x > castleDistance || GetIsCastleLoaded()){

			//ADD A FLAT TO THE LEVEL SO THAT THE CASTLE DOESN'T SPAWN MID-GROUND.
			if(!castleSpawned){
				// The first batch in this branch marks its second flat with 12, so the castle is
				// placed on it. Every batch after that adds one more flat.
				AddTerrainInfoToList(7, 14, new Vector2(0, 0));
				AddTerrainInfoToList(7, 12, new Vector2(0, 0));
				castleSpawned = true;
			} else {
				AddTerrainInfoToList(7, 14, new Vector2(0, 0));
			}
		} else {
		
			float xOffset = 0f;
			float yOffset = 0f;
		
			// A single draw is tested against the cumulative gap chances. With each chance at
			// 0.04, values below 0.04 give a rise, below 0.08 a drop, and below 0.12 a plain gap.
			randVal = UnityEngine.Random.value;
			
			// Spike pit: a right cap, then a left cap 1 or 2 units ahead and 3 or 4 units lower
			// that carries the spike trap, then a right cap and a left cap back up. It is skipped
			// when the ground is already at or below -1.
			if(spikesCounter <= 0f && newSpawnPos.y > -1f){
				AddTerrainInfoToList(8, 14, new Vector2(0,0));
				ResetSpikesCounter();
				
				xOffset = UnityEngine.Random.Range(1.1f, 2.1f);
				xOffset = Mathf.Round(xOffset);
				yOffset = UnityEngine.Random.Range(-4.2f, -2.5f);
				yOffset = Mathf.Round(yOffset);
					
				AddTerrainInfoToList(6, 1, new Vector2(xOffset, yOffset));
				AddTerrainInfoToList(8, 14, new Vector2(0,0));
				
				xOffset = UnityEngine.Random.Range(1.1f, 2.1f);
				xOffset = Mathf.Round(xOffset);
				// yOffset is negative at this point, so the climb back is at least as high as the
				// drop. A drop of -3 gives a rise drawn from 3 to 4.3 and rounded to 3 or 4.
				yOffset = UnityEngine.Random.Range(-yOffset, 4.3f);
				yOffset = Mathf.Round(yOffset);
					
				AddTerrainInfoToList(6, 14, new Vector2(xOffset, yOffset));
			} else if(randVal < gapUpChance && (newSpawnPos.y < MAX_HEIGHT)){
				// Rising gap: a right cap, then a left cap 3 to 6 units ahead and 2 or 3 units
				// higher.
				AddTerrainInfoToList(8, 14, new Vector2(0,0));
					
				xOffset = UnityEngine.Random.Range(3f, 6f);
				xOffset = Mathf.Round(xOffset);
				yOffset = UnityEngine.Random.Range(2.2f, 3.3f);
				yOffset = Mathf.Round(yOffset);
					
				AddTerrainInfoToList(6, 14, new Vector2(xOffset, yOffset));
			} else if(randVal < (gapUpChance+gapDownChance) && (newSpawnPos.y > 2)){
					
				// Falling gap, used only above height 2: a left cap 3 to 7 units ahead and 2 to 4
				// units lower. When a rise was rolled at or above MAX_HEIGHT, the draw can fall
				// through to this branch or to the next one.
				AddTerrainInfoToList(8, 14, new Vector2(0,0));
				
				xOffset = UnityEngine.Random.Range(3f, 7f);
				xOffset = Mathf.Round(xOffset);
				yOffset = UnityEngine.Random.Range(-4.2f, -2.2f);
				yOffset = Mathf.Round(yOffset);
					
				AddTerrainInfoToList(6, 14, new Vector2(xOffset, yOffset));
			} else if(randVal < (gapUpChance+gapDownChance+gapChance)){
				
				AddTerrainInfoToList(8, 14, new Vector2(0,0));
				
				// The gap width is scaled by the player's min/max forward speed, so with a ratio
				// of 0.5 the draw of 10 to 20 becomes 5 to 10.
				float speedRatio = thePlayerScript.GetForwardSpeedMin()/thePlayerScript.GetForwardSpeedMax();
				
				xOffset = UnityEngine.Random.Range(10f, 20f) * speedRatio;
				
				// Narrower gaps get a small rise of 1 or 2. Widths from 8.5 up to 10 get a rise of
				// 1 to 3, and wider gaps keep a height change of 0.
				if(xOffset < 8.5){
					yOffset = UnityEngine.Random.Range(0.90f, 2.40f);
					yOffset = Mathf.Round(yOffset);
				} else if(xOffset < 10){
					yOffset = UnityEngine.Random.Range(1.2f, 3.20f);
					yOffset = Mathf.Round(yOffset);
				}
				
				xOffset = Mathf.Round(xOffset);
				
				// A gap that rounds to 13 or more is split by a lower left-cap island that carries
				// spikes. With a width of 14, the island sits 2 ahead and the final gap shrinks to
				// 4.
				if(xOffset > 12.5){
					// These are integer arguments, so the result is a whole number from -5 to -2.
					float yOff = UnityEngine.Random.Range(-5, -1);
					yOff = Mathf.Round(yOff);
					AddTerrainInfoToList(6, 1, new Vector2((xOffset-10)*0.5f, yOff));
	
					AddTerrainInfoToList(8, 14, new Vector2(0,0));
					
					xOffset -= 10f;
					// This rise is not rounded. With an island drop of -3, it is drawn from 1 to
					// 3.
					yOffset = UnityEngine.Random.Range(-yOff-2f, -yOff);
				}
					
				AddTerrainInfoToList(6, 14, new Vector2(xOffset, yOffset));	
			}
			
			// Every non-castle batch ends on a flat that can carry a rock.
			AddTerrainInfoToList(7, 14, new Vector2(0,0));
		}			
	}
	
	/// <summary>
	/// Builds one queue entry. The value 14 is never written into objectToSpawn, so pieces queued
	/// with 14 keep whatever ClearInfo left there.
	/// </summary>
	private void AddTerrainInfoToList(int newTerrain, int spawnObjNum, Vector2 offset){
		RandomPieceInfo pieceInfo;
		pieceInfo = new RandomPieceInfo();
		pieceInfo.ClearInfo();
		pieceInfo.terrainNum = newTerrain;
		if(spawnObjNum != 14){
			pieceInfo.objectToSpawn = spawnObjNum;
		}
		pieceInfo.extraSpawnDist.x = offset.x;
		pieceInfo.extraSpawnDist.y = offset.y;
		
		terrainSpawnList.Add(pieceInfo);	
	}

	/// <summary>
	/// Places piece num at pos and makes it the new head. It then advances the generation trigger
	/// by the piece's width plus its extra gap, so the trigger stays the same distance ahead of the
	/// head. Returns false only if no object could be placed.
	/// </summary>
	protected bool SpawnTerrain(int num, Vector3 pos, float xExtraDist, bool spawnObjects){

		// Negative indices are clamped to 0.
		int terrainNum = (num >= 0) ? num : 0;
		headObj = WarpAvailableTerrainPiece(terrainNum, pos);
		// The fallback object is instantiated from the prefab list and never joins the pool, so it
		// is never reused.
		if(!headObj){
			Debug.LogError ("WarpAvailableTerrainPiece FAILED, spawning new piece: " + terrainNum);
			headObj = SpawnObject(terrainList[terrainNum], pos);
		}
		
		lastTerrainSpawned = terrainNum;
		if(headObj){
			// Only right caps get a bush, and only when the piece carries no spikes.
			if(spawnObjects && num == 8){
				SpawnRandomBush(pos);
			}
			IncrementTerrainCounter(1);
			theObjectsControllerScript.SetSpawnHeight(headObj.transform.position.y);
			MoveTrigger(terrainSize[0][lastTerrainSpawned] + xExtraDist);
			return true;
		} else {
			return false;
		}
	}	
	
	/// <summary>
	/// Returns a free pooled piece, moved to pos, or null. A piece is free once it is more than 15
	/// units behind the player. Straight platforms advance the round-robin index before the check,
	/// so a busy slot returns null instead of searching the other slots. Caps take the first free
	/// one of A, B and C.
	/// </summary>
	private GameObject WarpAvailableTerrainPiece(int num, Vector3 pos){
		switch(num){
			case 7:
				currentPlatform++;
				if(currentPlatform >= maxPlatforms){
					currentPlatform = 0;
				}
				
				if(straightPlatforms[currentPlatform].transform.position.x < thePlayerScript.transform.position.x - 15){
					straightPlatforms[currentPlatform].transform.position = pos;
					return straightPlatforms[currentPlatform];
				} else {
					return null;
				}
			case 6:
				if(capLeftA.transform.position.x < thePlayerScript.transform.position.x - 15){
					capLeftA.transform.position = pos;
					return capLeftA;
				} else if(capLeftB.transform.position.x < thePlayerScript.transform.position.x - 15){
					capLeftB.transform.position = pos;
					return capLeftB;
				} else if(capLeftC.transform.position.x < thePlayerScript.transform.position.x - 15){
					capLeftC.transform.position = pos;
					return capLeftC;
				} else {
					return null;
				}
			case 8:
				if(capRightA.transform.position.x < thePlayerScript.transform.position.x - 15){
					capRightA.transform.position = pos;
					return capRightA;
				} else if(capRightB.transform.position.x < thePlayerScript.transform.position.x - 15){
					capRightB.transform.position = pos;
					return capRightB;
				} else if(capRightC.transform.position.x < thePlayerScript.transform.position.x - 15){
					capRightC.transform.position = pos;
					return capRightC;
				} else {
					return null;
				}
			// Indices with no pool always get null here, so SpawnTerrain instantiates them.
			case 9:
				return null;
			case 10:
				return null;
			default:
				return null;
		}
	}
	
	/// <summary>
	/// The jungle theme uses bush2 and every other theme uses bush1. The bush is moved only when it
	/// is more than 10 units behind the player, and otherwise stays where it is.
	/// </summary>
	protected void SpawnRandomBush(Vector3 pos){
		if(theHudScript.IsJungleThemeActive()){
			if(bush2.transform.position.x < thePlayerScript.transform.position.x - 10){
				bush2.transform.position = pos;
			}
		} else {
			if(bush1.transform.position.x < thePlayerScript.transform.position.x - 10){
				bush1.transform.position = pos;
			}
		}
		
	}	
	
	/// <summary>
	/// Instantiates a copy of obj and moves it to pos. The cast gives null for an asset that is not
	/// a GameObject.
	/// </summary>
	public GameObject SpawnObject(UnityEngine.Object obj, Vector3 pos){
		var newObj = UnityEngine.Object.Instantiate(obj) as GameObject;
		newObj.transform.position = new Vector3(pos.x, pos.y, pos.z);
		return newObj;
	}
	
	private void ActivateSam(){
		if(theSamScript != null){
			theSamScript.Activate();
		} else {
			Debug.LogError("ActivateSam() error, theSamScript is null");
		}
	}
	
	private void DeactivateSam(){
		if(theSamScript != null){
			theSamScript.Deactivate();
		} else {
			Debug.LogError("DeactivateSam() error, theSamScript is null");
		}
	}
	
	/// <summary>
	/// Marks the castle as loading, which also stops rocks and near-castle gaps, and starts the
	/// additive scene load. Sam is activated if it is not already active.
	/// </summary>
	public void LoadCastle(){
		castleLoaded = 1;
		StartCoroutine(StartCastleSpawn());
		
		if(!theSamScript.gameObject.active){
			ActivateSam();
		}
	}
	
	/// <summary>
	/// Loads a castle scene additively, tells the player which castle number was used, and waits
	/// for the load to finish.
	/// </summary>
	private IEnumerator StartCastleSpawn(){
		var randCastle = UnityEngine.Random.value;
		
		if(randCastle < 0f){
			var async = Application.LoadLevelAdditiveAsync("LC_castle_inflated");
			thePlayerScript.SetCastleNum(0);
			yield return async;
		} else if(randCastle < 0f){
			var async = Application.LoadLevelAdditiveAsync("LC_castle_cardboard");
			thePlayerScript.SetCastleNum(1);
			yield return async;
		} else {
			var async = Application.LoadLevelAdditiveAsync("LC_castle_propped");
			thePlayerScript.SetCastleNum(2);
			yield return async;
		}
		
		// After the load, the castle is found by name. If no object is named "castle",
		// castleLoaded stays at 1, which still counts as loaded.
		castleSpawn = GameObject.Find("castle");
		
		if(castleSpawn){
			castleLoaded = 2;
		}
	}
	
	/// <summary>
	/// Puts the castle on the flat queued for it, instantiating castleList[0] if the scene copy is
	/// not yet available.
	/// </summary>
	private void SpawnCastle(Vector3 pos){
		if(!castleSpawn){ //this shouldn't really happen
			Debug.LogError("castleSpawn not valid, need to instantiate a new castle");
			castleSpawn = UnityEngine.Object.Instantiate(castleList[0]) as GameObject;
		} 
		castleSpawn.transform.position = pos;
	}
	
	private void MoveTrigger(float dist){
		triggerObj.transform.position = new Vector3(triggerObj.transform.position.x + dist, triggerObj.transform.position.y, triggerObj.transform.position.z);		
	}
	
	/// <summary>
	/// Adds the amount to every per-object platform counter, and SpawnTerrain calls it once for
	/// each placed piece. Of these counters, only slot 0 is reset, by a rock spawn.
	/// </summary>
	private void IncrementTerrainCounter(int amount){
		for(int i=0; i<13; ++i){
			platsSinceLastObj[i] += amount;
		}
	}
}
