/*
 * Runs the player character of an auto-running game. Each frame, Update reads touch,
 * extra-controller and keyboard input, then applies jumps and fall-speed limits. Attack input
 * fills a rage meter that boosts forward speed and, once overfilled, detonates the player. Forward
 * speed ramps toward a cap that depends on the level. Damage, death and level-end paths reset
 * combos, play effects, and start coroutines that restart or finish the level through the shared
 * HUD, camera and object-controller scripts reached via BaseObjectScript statics. Lifetime
 * counters and stat levels are loaded from PlayerPrefs in Start, written back by SavePlayerStats,
 * and scale points through the combo multiplier and score modifier. A background coroutine keeps
 * destroying objects left behind the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses isOnGround, numJumpsLeft, numJumpsMax, health, healthMax, isDead, numDeaths and score
/// without declaring them, and calls base Start, Update and RestartGame first in each override.
/// </summary>
public class PlayerScript_SS : PlayerParentScript
{
	// objects
	public GameObject deathGenericFX;
	public GameObject deathTerrainFX;
	public GameObject playerSquibsObj;
	public GameObject marker_headsPos;
	// values
	private float jumpSpeed = 18f;
	/// <summary>
	/// Seconds of held-jump lift; a jump press refills jumpMeter to this and Update drains it by
	/// Time.deltaTime.
	/// </summary>
	private float jumpMeterMax = 0.6f;
	/// <summary>
	/// Negative cap on downward speed; Update raises any faster fall back to this (or to 75% of
	/// it).
	/// </summary>
	private float fallSpeedMax = -15f;
	/// <summary>
	/// Value forwardSpeedMin is reset to on RestartGame.
	/// </summary>
	private float startingSpeed = 1f;
	/// <summary>
	/// Despite the name, this holds the current base horizontal speed: it grows every frame, is cut
	/// by SlowPlayer, and KeepForwardSpeed turns it into velocity.
	/// </summary>
	private float forwardSpeedMin = 1f;
	/// <summary>
	/// Overwritten by ComputeStatModifiers with 24 on level 1 and 42 otherwise; forwardSpeedMin is
	/// clamped to it each frame.
	/// </summary>
	private float forwardSpeedMax = 50f;
	private float boostTrailWidthMax = 3f;
	/// <summary>
	/// Counts down only once StartLevelEnd sets it; 999 keeps LevelFinished from firing before
	/// then.
	/// </summary>
	private float endLevelTimer = 999f;
	private float endLevelTimerMax = 999f;
	private int numBoostPowerMax = 3;
	/// <summary>
	/// Replaced by the HUD's value in ComputeStatModifiers; it is the divisor that turns rageTime
	/// into ragePercent.
	/// </summary>
	private float rageTimeMax = 1f;
	/// <summary>
	/// Overwritten in Start with 0.85 on mobile and 0.9 otherwise.
	/// </summary>
	private float rageOverloadThreshold = 0.87f;
	private float happyEndingMeter = 0.5f;
	private float happyEndingMeterMax = 0.5f;
	private int objectiveTarget = 999;
	/// <summary>
	/// Overwritten from PlayerPrefs in Start; spent one per stat level in IncrementStatLevel.
	/// </summary>
	private int statPoints = 20;
	private int maxStatLevel = 25;
	private float comboTimeMax = 3.5f;
	/// <summary>
	/// Fraction of rageTimeMax drained per second while not attacking; it creeps from
	/// rageFadeDeltaMin up to rageFadeDeltaMax, so an idle meter empties faster over time.
	/// </summary>
	private float rageFadeDelta = 0.1f;
	private float rageFadeDeltaMin = 0.1f;
	private float rageFadeDeltaMax = 0.35f;
	/// <summary>
	/// Cleanup only touches objects with x beyond startPos; during play it also requires them to be
	/// cleanDist units (20 for terrain) behind the player.
	/// </summary>
	private int startPos = 65;
	private int cleanDist = 15;
	// variables
	private int isJumpPressed = 0;
	private int isKamikazePressed = 0;
	/// <summary>
	/// Seconds of jump lift left; goes negative while idle, which Jump treats as no lift.
	/// </summary>
	private float jumpMeter = 0f;
	/// <summary>
	/// forwardSpeedMin / forwardSpeedMax, recomputed each frame; drives score per distance,
	/// run-animation speed, music speed and squib blending.
	/// </summary>
	private float speedFraction = 0f;
	private float inAirTimer = 0f;
	/// <summary>
	/// Last x position credited for distance, advanced in 2-unit steps.
	/// </summary>
	private float distanceTracker = 0;
	private int numBoostPower = 0;
	/// <summary>
	/// Seconds of rage; only ragePercent is clamped to 0..1, so callers clamp rageTime themselves.
	/// </summary>
	private float rageTime = 0f;
	private float ragePercent = 0f;
	/// <summary>
	/// While true, a fresh attack press or right-side touch calls PlayerKamikazied.
	/// </summary>
	private bool rageOverloadActive = false;
	private bool happyEndingSlowMoActive = false;
	/// <summary>
	/// Set to 0.4 by BoostPlayer and counted down to a floor of -1; while positive the attack
	/// collider is active and damage is blocked.
	/// </summary>
	private float boostTime = 0f;
	private bool isboosting = false;
	private bool needAttackBoost = false;
	/// <summary>
	/// Set to 1.5 by DamagePlayer and counted down; above 0.5 the player counts as incapacitated
	/// and attack input is ignored.
	/// </summary>
	private float justDamagedTime = 0f;
	private int totalDistanceRun = 0;
	private int totalDamageTaken = 0;
	private int totalPlayerSuicides = 0;
	/// <summary>
	/// Kept true between entering and leaving a TerrainDeath collider so Update keeps calling Jump
	/// to push the player out.
	/// </summary>
	private bool isTouchingDeathObject = false;
	/// <summary>
	/// Set once by StartLevelEnd; it freezes input, scoring and further damage until CleanGame
	/// clears it.
	/// </summary>
	protected bool castleHit = false;
	private int currentCastleNum = 0;
	private int objectiveCounter = 0;
	public GameObject attackCollisionObj;
	private bool playAttackSound = false;
	public GameObject fireEmitterObj;
	public GameObject dustEmitterObj;
	public GameObject explodeEmitterObj;
	public GameObject boostAttackEmitterObj;
	public GameObject rageFXEmitterObjA;		// acts like line
	public GameObject rageFXEmitterObjB;		// acts like sphere around player
	public GameObject rageFXMarkerA;
	public GameObject rageFXMarkerB;
	/// <summary>
	/// Cached from the emitter objects in Start; all are enabled but not emitting until other
	/// methods switch them on.
	/// </summary>
	private ParticleEmitter myFireEmitter;
	private ParticleEmitter myDustEmitter;
	private ParticleEmitter myExplodeEmitter;
	private ParticleEmitter myBoostAttackEmitter;
	private ParticleEmitter myRageFXEmitterA;
	private ParticleEmitter myRageFXEmitterB;
	private TrailRenderer myBoostTrailEmitter;
	public GameObject boostTrailEmitterObj;
	// player stats (dynamic)
	public GameObject playerAnimObj;
	/// <summary>
	/// Counted only while airborne and reset whenever a terrain contact starts or ends, so the
	/// achievement checks measure a single stretch in the air.
	/// </summary>
	private int missilesKickedInAir;
	private int bombsKickedInAir;
	private int numGrenadesHitSam;
	private int playerXP;
	private int playerLevel;
	/// <summary>
	/// Indexed by EnumScript.Stats; allocated in Start, so nothing that reads it may run before
	/// Start.
	/// </summary>
	private float[] statModifiers;
	private int[] statLevels;
	// player stats (persistant)
	private int missilesKicked;
	private int bombsKicked;
	private int obstaclesSmashed;
	private int puntablesPunted;
	private int numMissilesHitObstacles;
	private int numFrogsHitMissiles;
	private int samDamageDealt;
	private int numTimesSamChunked;
	private int pickupsPickedUp;
	// combos (dynamic)
	private float comboTime = 0f;
	private int numCombos = 0;
	// sound
	public AudioClip jumpAudioClip;
	// misc/enums
	public enum INPUT {
		NONE,
		NEWLYDOWN,
		HELD,
		NEWLYUP,
		MAXOPTIONS
	};
	// touch screen
	private bool leftScreenIsBeingTouched = false;
	private bool rightScreenIsBeingTouched = false;
	// other
	private bool gameIsEnding = false;

	// get
	public int GetNumMaxStatLevel()
	{
		return maxStatLevel;
	}
	public int GetNumMissilesKicked()
	{
		return missilesKicked;
	}
	public int GetNumBombsKicked()
	{
		return bombsKicked;
	}
	public int GetNumObstaclesSmashed()
	{
		return obstaclesSmashed;
	}
	public int GetNumPuntablesPunted()
	{
		return puntablesPunted;
	}
	public int GetNumMissilesHitObstacles()
	{
		return numMissilesHitObstacles;
	}
	public int GetNumFrogsHitMissiles()
	{
		return numFrogsHitMissiles;
	}
	public int GetNumSamDamageDealt()
	{
		return samDamageDealt;
	}
	public int GetNumTimesSamChunked()
	{
		return numTimesSamChunked;
	}
	public int GetNumPickupsPickedUp()
	{
		return pickupsPickedUp;
	}
	public void IncrementPickupCounter()
	{
		pickupsPickedUp++;
	}
	public void IncrementTotalDamageTaken()
	{
		totalDamageTaken++;
	}
	/// <summary>
	/// After the count passes 50, every further increment calls AwardAchievement again.
	/// </summary>
	public void IncrementMissileHitObstacleNum()
	{
		numMissilesHitObstacles++;
		if (numMissilesHitObstacles > 50) {
			BaseObjectScript.theAchievementScript.AwardAchievement(9);
		}
	}
	public void IncrementFrogsHitMissilesNum()
	{
		numFrogsHitMissiles++;
		if (numFrogsHitMissiles > 50) {
			BaseObjectScript.theAchievementScript.AwardAchievement(7);
		}
	}
	public void IncrementMissilesKickedInAir()
	{
		// Only counted while airborne; the counter resets on touching or leaving terrain.
		if (isOnGround == 0) {
			missilesKickedInAir++;
			if (missilesKickedInAir == 4) {
				BaseObjectScript.theAchievementScript.AwardAchievement(12);
			}
		}
	}
	public void IncrementBombsKickedInAir()
	{
		if (isOnGround == 0) {
			bombsKickedInAir++;
			if (bombsKickedInAir == 5) {
				BaseObjectScript.theAchievementScript.AwardAchievement(13);
			}
		}
	}
	public void IncrementNumGrenadesHitSam()
	{
		numGrenadesHitSam++;
		if (numGrenadesHitSam == 3) {
			BaseObjectScript.theAchievementScript.AwardAchievement(22);
		}
	}
	/// <summary>
	/// Both thresholds are tested on every call, so past 75 both awards are requested each time.
	/// </summary>
	public void IncrementNumTimesSamChunked()
	{
		numTimesSamChunked++;
		if (numTimesSamChunked >= 3) {
			BaseObjectScript.theAchievementScript.AwardAchievement(20);
		}
		if (numTimesSamChunked >= 75) {
			BaseObjectScript.theAchievementScript.AwardAchievement(21);
		}
	}
	public float GetComboTime()
	{
		return comboTime;
	}
	/// <summary>
	/// Integer division gives one extra step per 5 combos, capped at 5: 12 combos gives 1 + 2 = 3,
	/// and 20 or more gives 5.
	/// </summary>
	public int GetComboMultiplier()
	{
		int retVal = 1 + (numCombos / 5);
		if (retVal > 5) {
			retVal = 5;
		}
		return retVal;
	}
	/// <summary>
	/// Every combo refills the combo timer to its full duration.
	/// </summary>
	public void IncreaseNumCombos(int amount)
	{
		numCombos += amount;
		comboTime = comboTimeMax;
	}
	public bool IsHappyEndingSlowMoActive()
	{
		return happyEndingSlowMoActive;
	}
	/// <summary>
	/// Because damage sets justDamagedTime to 1.5, this stays true for about the first second after
	/// a hit, and permanently once dead.
	/// </summary>
	public bool IsIncapacitated()
	{
		if (isDead || justDamagedTime > 0.5f) {
			return true;
		}
		return false;
	}
	public bool IsCastleHit()
	{
		return castleHit;
	}
	public float GetEndLevelTimer()
	{
		return endLevelTimer;
	}
	public float GetEndLevelTimerMax()
	{
		return endLevelTimerMax;
	}
	public float GetInAirTime()
	{
		return inAirTimer;
	}
	public float GetRagePercent()
	{
		return ragePercent;
	}
	public float GetBoostTime()
	{
		return boostTime;
	}
	public int GetNumBoostPower()
	{
		return numBoostPower;
	}
	public int GetNumBoostPowerMax()
	{
		return numBoostPowerMax;
	}
	public float GetJumpSpeed()
	{
		return jumpSpeed;
	}
	public float GetJumpMeterMax()
	{
		return jumpMeterMax;
	}
	public float GetFallSpeedMax()
	{
		return fallSpeedMax;
	}
	public float GetSpeedFraction()
	{
		return speedFraction;
	}
	public float GetForwardSpeedMin()
	{
		return forwardSpeedMin;
	}
	public float GetForwardSpeedMax()
	{
		return forwardSpeedMax;
	}
	public int GetTotalDistanceRun()
	{
		return totalDistanceRun;
	}
	public int GetTotalDamageTaken()
	{
		return totalDamageTaken;
	}
	public int GetTotalPlayerSuicides()
	{
		return totalPlayerSuicides;
	}
	public int GetPlayerLevel()
	{
		return playerLevel;
	}
	public float GetScoreModifier()
	{
		return statModifiers[(int)(EnumScript.Stats.SCORE)];
	}
	public int GetStatPoints()
	{
		return statPoints;
	}
	public int GetStatLevels(int stat)
	{
		return statLevels[stat];
	}
	/// <summary>
	/// Spends one point per level; at the cap it clamps the level and spends nothing. Every
	/// successful raise recomputes modifiers and saves at once.
	/// </summary>
	public void IncrementStatLevel(int stat, bool playSound)
	{
		if (statPoints > 0) {
			if (statLevels[stat] >= maxStatLevel) {
				statLevels[stat] = maxStatLevel;
				BaseObjectScript.theHudScript.AddSystemMessage("You cannot raise stats above the maximum level");
			}
			else {
				statLevels[stat]++;
				statPoints--;
				ComputeStatModifiers();
				SavePlayerStats();
				if (playSound) {
					BaseObjectScript.mainScript.PlayThisSound(11, true);
				}
			}
		}
		else {
			BaseObjectScript.theHudScript.AddSystemMessage("You need more stat points before you can do that");
		}
	}
	/// <summary>
	/// Zeroes every stat level and the player level without refunding stat points, then saves.
	/// </summary>
	public void ZeroOutAttributes()
	{
		for (int i = 0; i < (int)(EnumScript.Stats.MAX); i++) {
			statLevels[i] = 0;
		}
		playerLevel = 0;
		ComputeStatModifiers();
		SavePlayerStats();
	}
	/// <summary>
	/// Derives speed cap, rage capacity, combo window and score multiplier. Example: COMBO level 10
	/// gives 3.5 + 10 × 0.18 = 5.3s of combo time, and 3 bonuses give a score modifier of 1 + 3 ×
	/// 0.2 = 1.6.
	/// </summary>
	public void ComputeStatModifiers()
	{
		// jump
		statModifiers[(int)(EnumScript.Stats.JUMP)] = 1f;
		// forward speed
		if (BaseObjectScript.theHudScript.GetCurrentLevelNum() == 1) {
			forwardSpeedMax = 24f;
		}
		else {
			forwardSpeedMax = 42f;
		}
		// rage
		rageTimeMax = BaseObjectScript.theHudScript.ComputeMaxRageMeterTime();
		// combo meter time
		comboTimeMax = 3.5f + (statLevels[(int)(EnumScript.Stats.COMBO)] * 0.18f);
		// overall score modifier
		int numBonusesAchieved = BaseObjectScript.theHudScript.GetNumBonusesAchieved() + BaseObjectScript.theHudScript.GetNumPerfectBonusesAchieved();
		statModifiers[(int)(EnumScript.Stats.SCORE)] = 1f + (numBonusesAchieved * 0.2f);
	}
	/// <summary>
	/// awardType 1 is for clearing a stage and 2 for a bonus; any other value shows the generic
	/// message. Points are saved immediately.
	/// </summary>
	public void AwardStatPoints(int amount, int awardType)
	{
		statPoints += amount;
		if (awardType == 1) {
			BaseObjectScript.theHudScript.AddSystemMessageWithOptions("You gained " + amount + " coin for clearing the stage", (int)(Screen.height * Random.Range(0.5f, 0.7f)), 6f);
		}
		else if (awardType == 2) {
			BaseObjectScript.theHudScript.AddSystemMessageWithOptions("You gained " + amount + " coin for achieving the bonus", (int)(Screen.height * Random.Range(0.5f, 0.7f)), 6f);
		}
		else {
			BaseObjectScript.theHudScript.AddSystemMessage("You've gained " + amount + " coin(s)");
		}
		SavePlayerStats();
		BaseObjectScript.mainScript.PlayThisSound(13, true);
	}

	// methods
	public void SetObjectiveTarget(int target)
	{
		objectiveTarget = target;
		objectiveCounter = 0;
	}
	public void IncrementObjectiveCounter()
	{
		objectiveCounter++;
		BaseObjectScript.mainScript.PlayThisSound(9, true);
		BaseObjectScript.theHudScript.AnimateObjectiveCounter();
	}
	/// <summary>
	/// Becomes negative if the counter passes the target.
	/// </summary>
	public int GetRemainingObjectiveTarget()
	{
		return objectiveTarget - objectiveCounter;
	}
	public int GetObjectiveTarget()
	{
		return objectiveTarget;
	}
	public int GetObjectiveCounter()
	{
		return objectiveCounter;
	}
	public void SetJumpSpeed(float value)
	{
		jumpSpeed = value;
	}
	public void SetJumpMeterMax(float value)
	{
		jumpMeterMax = value;
	}
	public void SetFallSpeedMax(float value)
	{
		fallSpeedMax = value;
	}
	public void SetForwardSpeedMin(float value)
	{
		forwardSpeedMin = value;
	}
	public bool RageOverloadActive()
	{
		return rageOverloadActive;
	}
	/// <summary>
	/// Branch order matters. Recent damage (over 0.1s left) forces overload off. Otherwise,
	/// crossing above the threshold turns it on, and dropping below it while on resets the fade
	/// rate. A ragePercent exactly equal to the threshold leaves the flag unchanged.
	/// </summary>
	public void SetRageTime(float amount)
	{
		rageTime = amount;
		SetRagePercent();

		if (justDamagedTime > 0.1f) {
			rageOverloadActive = false;
		}
		else if (ragePercent > rageOverloadThreshold) {
			rageOverloadActive = true;
		}
		else if (rageOverloadActive && ragePercent < rageOverloadThreshold) {
			// Resetting the fade rate makes the meter drain slowly again right after overload
			// ends.
			rageFadeDelta = rageFadeDeltaMin;
			rageOverloadActive = false;
			SetRagePercent();
		}

		BaseObjectScript.theHudScript.UpdateRageMeter();
	}
	/// <summary>
	/// Example: rageTime 3 with rageTimeMax 4 gives 0.75; values outside 0..1 are clamped.
	/// </summary>
	private void SetRagePercent()
	{
		ragePercent = rageTime / rageTimeMax;
		ragePercent = Mathf.Clamp(ragePercent, 0f, 1f);
	}
	/// <summary>
	/// pctAmount is a fraction of the full meter, so 0.1 adds 10% of rageTimeMax.
	/// </summary>
	public void IncreaseRageTime(float pctAmount)
	{
		SetRageTime(rageTime + (rageTimeMax * pctAmount));
	}
	/// <summary>
	/// Slows time as rage goes past the threshold. With threshold 0.9 and rage 0.95: (1 - 0.95) /
	/// (1 - 0.9) = 0.5. A full meter gives 0, which is clamped up to 0.33.
	/// </summary>
	public float ComputeRageTimeScale()
	{
		if (!isDead) {
			if (GetRagePercent() > rageOverloadThreshold) {
				if (rageOverloadThreshold > 0) {
					return Mathf.Clamp((1f - GetRagePercent()) / (1f - rageOverloadThreshold), 0.33f, 1f);
				}
			}
		}
		return 1f;
	}
	/// <summary>
	/// While the ending slow-motion runs, returns meter / max, clamped to 0.33..1; a meter of 0.25
	/// of 0.5 gives 0.5.
	/// </summary>
	public float ComputeHappyEndingTimeScale()
	{
		if (happyEndingSlowMoActive) {
			return Mathf.Clamp(happyEndingMeter / happyEndingMeterMax, 0.33f, 1f);
		}
		return 1f;
	}
	/// <summary>
	/// The slower of the two effects wins.
	/// </summary>
	public float ComputeTimeScale()
	{
		float rageTimeScale = ComputeRageTimeScale();
		float happyEndingTimeScale = ComputeHappyEndingTimeScale();
		return (rageTimeScale < happyEndingTimeScale) ? rageTimeScale : happyEndingTimeScale;
	}
	public int GetCastleNum()
	{
		return currentCastleNum;
	}
	public void SetCastleNum(int num)
	{
		currentCastleNum = num;
	}
	
	// system
	protected override void Start()
	{
		base.Start();
		// Two jumps between ground contacts allow a double jump.
		numJumpsMax = 2;
		health = 3;
		// fire emitter
		myFireEmitter = fireEmitterObj.GetComponent<ParticleEmitter>();
		// Each emitter is switched on but left silent; ComputeTrail and the damage paths toggle
		// emit later.
		myFireEmitter.emit = false;
		myFireEmitter.enabled = true;
		// dust emitter
		myDustEmitter = dustEmitterObj.GetComponent<ParticleEmitter>();
		myDustEmitter.emit = false;
		myDustEmitter.enabled = true;
		// explode emitter
		myExplodeEmitter = explodeEmitterObj.GetComponent<ParticleEmitter>();
		myExplodeEmitter.emit = false;
		myExplodeEmitter.enabled = true;
		// boost attack emitter
		myBoostAttackEmitter = boostAttackEmitterObj.GetComponent<ParticleEmitter>();
		myBoostAttackEmitter.emit = false;
		myBoostAttackEmitter.enabled = true;
		// rage fx emitter
		myRageFXEmitterA = rageFXEmitterObjA.GetComponent<ParticleEmitter>();
		myRageFXEmitterA.emit = false;
		myRageFXEmitterA.enabled = true;
		myRageFXEmitterB = rageFXEmitterObjB.GetComponent<ParticleEmitter>();
		myRageFXEmitterB.emit = false;
		myRageFXEmitterB.enabled = true;
		// boost trail
		myBoostTrailEmitter = boostTrailEmitterObj.GetComponent<TrailRenderer>();
		myBoostTrailEmitter.enabled = false;
		// player 
		playerAnimObj.animation["kamikaze_run"].speed = 0.5f;
		playerAnimObj.animation["kamikaze_attack"].speed = 2f;
		// The explosion clips are placed on layer 1 so Blend can mix them over the base layer; the
		// fast variants start at a low weight.
		playerSquibsObj.animation["kamikaze_squibber_explode_slow"].layer = 1;
		playerSquibsObj.animation["kamikaze_squibber_explode_slow"].weight = 1f;
		playerSquibsObj.animation["kamikaze_squibber_explode_slowB"].layer = 1;
		playerSquibsObj.animation["kamikaze_squibber_explode_slowB"].weight = 1f;
		playerSquibsObj.animation["kamikaze_squibber_explode_slowC"].layer = 1;
		playerSquibsObj.animation["kamikaze_squibber_explode_slowC"].weight = 1f;
		playerSquibsObj.animation["kamikaze_squibber_explode_fast"].layer = 1;
		playerSquibsObj.animation["kamikaze_squibber_explode_fast"].weight = 0.1f;
		playerSquibsObj.animation["kamikaze_squibber_explode_fastB"].layer = 1;
		playerSquibsObj.animation["kamikaze_squibber_explode_fastB"].weight = 0.1f;
		// camera
		BaseObjectScript.theCameraScript.PlayerSpawnedDoSetup();
		SetPlayerStats();
		// Started once here; it keeps restarting itself for the life of the component.
		StartCoroutine(CleanObjects());
		if (BaseObjectScript.theHudScript.IsMobileDeviceActive()) {
			rageOverloadThreshold = 0.85f;
		}
		else {
			rageOverloadThreshold = 0.9f;
		}
		// get player stats
		missilesKicked = PlayerPrefs.GetInt("missilesKicked");
		bombsKicked = PlayerPrefs.GetInt("bombsKicked");
		obstaclesSmashed = PlayerPrefs.GetInt("obstaclesSmashed");
		puntablesPunted = PlayerPrefs.GetInt("puntablesPunted");
		numMissilesHitObstacles = PlayerPrefs.GetInt("numMissilesHitObstacles");
		numFrogsHitMissiles = PlayerPrefs.GetInt("numFrogsHitMissiles");
		samDamageDealt = PlayerPrefs.GetInt("samDamageDealt");
		numTimesSamChunked = PlayerPrefs.GetInt("numTimesSamChunked");
		pickupsPickedUp = PlayerPrefs.GetInt("pickupsPickedUp");
		playerXP = PlayerPrefs.GetInt("playerXP");
		playerLevel = PlayerPrefs.GetInt("playerLevel");
		numDeaths = PlayerPrefs.GetInt("numDeaths");
		totalDistanceRun = PlayerPrefs.GetInt("totalDistanceRun");
		totalDamageTaken = PlayerPrefs.GetInt("totalDamageTaken");
		totalPlayerSuicides = PlayerPrefs.GetInt("totalPlayerSuicides");
		statPoints = PlayerPrefs.GetInt("statPoints");
		statLevels = new int[(int)(EnumScript.Stats.MAX)];
		for (int iii = 0; iii < (int)(EnumScript.Stats.MAX); iii++) {
			// Missing keys read as 0, so a fresh install starts with all stats at level 0.
			statLevels[iii] = PlayerPrefs.GetInt("statLevels" + iii);
		}
		statModifiers = new float[(int)(EnumScript.Stats.MAX)];
		for (int iii = 0; iii < (int)(EnumScript.Stats.MAX); iii++) {
			statModifiers[iii] = PlayerPrefs.GetFloat("statModifiers" + iii);
		}
		ComputeStatModifiers();
	}
	/// <summary>
	/// Outside the GAME state only the attack sound keeps fading or playing, at menu volume;
	/// physics, input and timers are skipped.
	/// </summary>
	protected override void Update()
	{
		if (BaseObjectScript.mainScript.gameState != (int)EnumScript.GameStates.GAME) {
			ComputeAttackAudio(true);
			return;
		}

		base.Update();
		
		if (!isDead) {
			// Drained every frame, even when no jump is active.
			jumpMeter -= Time.deltaTime;

			// buttons & mouse
			if (isJumpPressed == (int)(INPUT.NEWLYDOWN)) {
				isJumpPressed = (int)(INPUT.NONE);
			}
			if (isKamikazePressed == (int)(INPUT.NEWLYDOWN)) {
				isKamikazePressed = (int)(INPUT.NONE);
			}

			// touch screen
			bool leftCurrentlyTouched = false;
			bool rightCurrentlyTouched = false;
			// The lower 75% of the left half is the jump zone and the lower 75% of the right half
			// is the kamikaze zone. Touches outside both fall through to the pause check in the
			// top-left corner.
			foreach (Touch touch in Input.touches) {
				if (touch.position.x < (Screen.width * 0.5f)) {
					// left
					if (touch.position.y < (Screen.height * 0.75f)) {
						// A Moved touch counts as a new press if that side was untouched last
						// frame, such as a finger sliding in from elsewhere.
						if (touch.phase == TouchPhase.Began || (!leftScreenIsBeingTouched && touch.phase == TouchPhase.Moved)) {
							isJumpPressed = (int)(INPUT.NEWLYDOWN);
						}
						else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
							isJumpPressed = (int)(INPUT.HELD);
						}
						else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
							isJumpPressed = (int)(INPUT.NEWLYUP);
						}
						leftCurrentlyTouched = true;
						continue;
					}
				}
				else if (touch.position.x > (Screen.width * 0.5f)) {
					// right
					if (touch.position.y < (Screen.height * 0.75f)) {
						if (touch.phase == TouchPhase.Began || (!rightScreenIsBeingTouched && touch.phase == TouchPhase.Moved)) {
							isKamikazePressed = (int)(INPUT.NEWLYDOWN);
						}
						else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
							isKamikazePressed = (int)(INPUT.HELD);
						}
						else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
							isKamikazePressed = (int)(INPUT.NEWLYUP);
						}
						rightCurrentlyTouched = true;
						continue;
					}
				}
				if (BaseObjectScript.mainScript.gameState == (int)(EnumScript.GameStates.GAME)) {
					if (touch.position.x < (Screen.width * 0.125f)) {
						if (touch.position.y > (Screen.height * 0.9f) && touch.phase == TouchPhase.Began) {
							BaseObjectScript.theHudScript.SetGamePaused(true);
						}
					}
				}
			}
			// Edge-triggered: it fires only on the frame the right side becomes touched, not while
			// it is held.
			if (rageOverloadActive && !rightScreenIsBeingTouched && rightCurrentlyTouched) {
				PlayerKamikazied();
			}

			// xperia play
			if (BaseObjectScript.theHudScript.IsXperiaOpen()) {
				// jump
				if (Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.JoystickButton3) || 
					Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)) {
					isJumpPressed = (int)(INPUT.NEWLYDOWN);
					leftCurrentlyTouched = true;
				}
				else if (Input.GetKey(KeyCode.JoystickButton1) || Input.GetKey(KeyCode.JoystickButton3) || 
						Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) {
					isJumpPressed = (int)(INPUT.HELD);
					leftCurrentlyTouched = true;
				}
				else if (Input.GetKeyUp(KeyCode.JoystickButton1) || Input.GetKeyUp(KeyCode.JoystickButton3) || 
						Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow)) {
					isJumpPressed = (int)(INPUT.NEWLYUP);
					leftCurrentlyTouched = true;
				}
				// kamikaze
				if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.JoystickButton0) || 
					Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.JoystickButton2)) {
					isKamikazePressed = (int)(INPUT.NEWLYDOWN);
					rightCurrentlyTouched = true;
				}
				else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.JoystickButton0) || 
						Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.JoystickButton2)) {
					isKamikazePressed = (int)(INPUT.HELD);
					rightCurrentlyTouched = true;
				}
				else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.JoystickButton0) || 
						Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.JoystickButton2)) {
					isKamikazePressed = (int)(INPUT.NEWLYUP);
					rightCurrentlyTouched = true;
				}
			}
			// These become last frame's state for the next Update's edge checks.
			leftScreenIsBeingTouched = leftCurrentlyTouched;
			rightScreenIsBeingTouched = rightCurrentlyTouched;

			// keyboard & gamepad
			bool jumpButton = false;
			bool attackButton = false;
			// After the castle is hit, all keyboard input is ignored.
			if (Input.GetButton("Jump") && !IsCastleHit()) {
				jumpButton = true;
			}
			if (Input.GetButton("Attack") && !IsCastleHit()) {
				attackButton = true;
			}
			if (rageOverloadActive && Input.GetButtonDown("Attack") && !IsCastleHit()) {
				PlayerKamikazied();
			}
			// A click in the top-left 15% × 10% of the screen pauses the game instead of jumping.
			if (Input.GetButtonDown("Jump") && !IsCastleHit()) {
				bool pausePressed = false;
				if (BaseObjectScript.mainScript.gameState == (int)(EnumScript.GameStates.GAME)) {
					if (Input.mousePosition.x < (Screen.width * 0.15f)) {
						if (Input.mousePosition.y > (Screen.height * 0.9f)) {
							BaseObjectScript.theHudScript.SetGamePaused(true);
							pausePressed = true;
						}
					}
				}
				if (!pausePressed && numJumpsLeft > 0) {
					// Jumping without attack held ends the boost, which stops the boost-hover
					// branch in Jump.
					if (!attackButton) {
						isboosting = false;
					}
					jumpMeter = jumpMeterMax;
					numJumpsLeft--;
					if (BaseObjectScript.mainScript.GetSoundEnabled()) {
						// The pitch is reset only when a jump remains after this one, so it is
						// reset on a first jump but not on a double jump.
						if (numJumpsLeft >= 1) {
							audio.pitch = 1f;
						}
						audio.PlayOneShot(jumpAudioClip);
					}
				}
			}
			else if (Input.GetButtonUp("Jump") && !IsCastleHit()) {
				// Releasing jump cuts the lift short, so jump height depends on how long the
				// button is held.
				jumpMeter = 0;
			}

			// jump
			if (jumpMeter > 0 || (isboosting && boostTime > 0.25f) || (needAttackBoost && rigidbody.velocity.y < 1f) || isTouchingDeathObject) {
				Jump(jumpButton);
			}
			else {
				// Holding jump with the pointer in the upper half limits the fall to 75% of the
				// cap: with -15 the player falls no faster than -11.25, otherwise no faster than
				// -15.
				if (Input.GetButton("Jump")) {
					if (Input.mousePosition.y > (Screen.height / 2)) {
						if (rigidbody.velocity.y < (fallSpeedMax * 0.75f)) {
							rigidbody.velocity = new Vector3(rigidbody.velocity.x, fallSpeedMax * 0.75f, rigidbody.velocity.z); 
						}
					}
					else if (rigidbody.velocity.y < fallSpeedMax) {
						rigidbody.velocity = new Vector3(rigidbody.velocity.x, fallSpeedMax, rigidbody.velocity.z); 
					}
				}
				else if (rigidbody.velocity.y < fallSpeedMax) {
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, fallSpeedMax, rigidbody.velocity.z); 
				}
			}
			// attack
			ComputeAttack(attackButton);
			// movement
			KeepForwardSpeed();
			// animation
			if (!castleHit) {
				// && binds tighter than ||, so this reads as "no happy-ending or reborn clip
				// playing" OR "reborn playing past 0.8s". A clip is then chosen: attack while
				// boosting, run on the ground, jump with jumps left, otherwise double jump.
				if (!playerAnimObj.animation.IsPlaying("kamikaze_happy_ending") && 
					!playerAnimObj.animation.IsPlaying("kamikaze_happy_endingB") && 
					!playerAnimObj.animation.IsPlaying("kamikaze_happy_endingC") && 
					!playerAnimObj.animation.IsPlaying("kamikaze_happy_endingD") && 
					!playerAnimObj.animation.IsPlaying("kamikaze_reborn") || (playerAnimObj.animation.IsPlaying("kamikaze_reborn") && 
					playerAnimObj.animation["kamikaze_reborn"].time > 0.8f)) {
					if (boostTime > 0) {
						playerAnimObj.animation.CrossFade("kamikaze_attack", 0.15f);
					}
					else if (isOnGround > 0) {
						if (playerAnimObj.animation.IsPlaying("kamikaze_doublejump")) {
							playerAnimObj.animation.CrossFade("kamikaze_run", 0.15f);
						}
						else {
							playerAnimObj.animation.CrossFade("kamikaze_run", 0.2f);
						}
					}
					else if (numJumpsLeft > 0) {
						playerAnimObj.animation.CrossFade("kamikaze_jump", 0.2f);
					}
					else {
						playerAnimObj.animation.CrossFade("kamikaze_doublejump", 0.3f);
					}
				}
			}
			
			// etc - player move forward
			speedFraction = forwardSpeedMin / forwardSpeedMax;
			// After the castle hit, speed decays by 0.1% per frame to a floor of 8. The end timer
			// runs down and x velocity is set directly, since KeepForwardSpeed ignores castleHit.
			if (castleHit) {
				if (forwardSpeedMin > 8f)
					forwardSpeedMin = forwardSpeedMin * 0.999f;
				else
					forwardSpeedMin = 8f;
				endLevelTimer -= Time.deltaTime;
				if (endLevelTimer < 0) {
					LevelFinished();
				}
				rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
			}

			// in air compute
			if (isOnGround > 0) {
				// A flight longer than 20s earns the achievement when the player lands.
				if (inAirTimer > 20f) {
					BaseObjectScript.theAchievementScript.AwardAchievement(16);
				}
				inAirTimer = 0f;
			}
			else {
				inAirTimer += Time.deltaTime;
			}

			// etc - speed up
			if (!castleHit) {
				// Speed grows by a band-dependent rate per second: at 12 it gains 2.75/s, at 38 it
				// gains 0.1/s, and at 40 or above 0.5/s. BoostPlayer resets boostTime to 0.4
				// earlier in this frame, so holding attack suspends this ramp unless speed is
				// under 8.
				if (boostTime < 0.4f || forwardSpeedMin < 8) {
					float amount = 0.5f;
					if (forwardSpeedMin < 10f) {
						amount = 7.5f;
					}
					else if (forwardSpeedMin < 15) {
						amount = 2.75f;
					}
					else if (forwardSpeedMin < 20) {
						amount = 1.2f;
					}
					else if (forwardSpeedMin < 25) {
						amount = 0.75f;
					}
					else if (forwardSpeedMin < 30) {
						amount = 0.45f;
					}
					else if (forwardSpeedMin < 35) {
						amount = 0.25f;
					}
					else if (forwardSpeedMin < 40) {
						amount = 0.1f;
					}
					forwardSpeedMin += Time.deltaTime * amount;
				}
			}
			if (forwardSpeedMin > forwardSpeedMax) {
				forwardSpeedMin = forwardSpeedMax;
			}
			
			// anim
			if (IsCastleHit()) {
				// Example: speedFraction 0.5 plays the run at 2.5× normally, or 1.75× after the
				// castle hit.
				playerAnimObj.animation["kamikaze_run"].speed = Mathf.Clamp(speedFraction * 3.5f, 0.25f, 3);
			}
			else {
				playerAnimObj.animation["kamikaze_run"].speed = Mathf.Clamp(speedFraction * 5.0f, 1f, 5);
			}
			
			// dist and points for dist
			float distDif = transform.position.x - distanceTracker;
			// At most 2 units are credited per frame, so a larger jump in position is caught up
			// over later frames.
			if (distDif > 2f) {
				totalDistanceRun += 2;
				distanceTracker += 2;
				// only add to score if we're not using the random level generator
				if (!BaseObjectScript.theRandomGeneratorScript.GetIsCastleLoaded()) {
					if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.OBSTACLE) || 
						BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.MISSILE) || 
						BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.BOMB) || 
						BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.PUNTABLE) || 
						BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.DIST)) {
						// Example: speedFraction 0.5 with multiplier 3 adds 1.5 points per 2 units
						// run.
						IncreaseScore(speedFraction * GetComboMultiplier());
					}
				}
			}
			if (distanceTracker > 0) {
				distanceTracker = distanceTracker * 1f;
			}
		}

		// audio
		ComputeAttackAudio(false);

		// boost timers and animation
		if (boostTime > -1) {
			boostTime -= Time.deltaTime;
			if (isDead || boostTime <= -1f) {
				boostTime = -1;
			}
			if (isDead || boostTime <= 0.3f) {
				myBoostAttackEmitter.emit = false;
			}
			if (isDead || boostTime <= 0) {
				myBoostTrailEmitter.enabled = false;
			}
			if (boostTime > 0 && !attackCollisionObj.active) {
				attackCollisionObj.active = true;
			}
			else if (boostTime < 0 && attackCollisionObj.active) {
				attackCollisionObj.active = false;
			}
		}
		
		// damage
		if (justDamagedTime > 0) {
			justDamagedTime -= Time.deltaTime;
			if (isDead || justDamagedTime <= 0f) {
				justDamagedTime = 0f;
			}
		}

		// trail
		ComputeTrail();
		
		// move music ambience with player speed
		BaseObjectScript.mainScript.SetMusicSpeed(speedFraction);

		// cap max height
		if (transform.position.y > 40f) {
			transform.position = new Vector3(transform.position.x, 40f, transform.position.z);
		}
	}
	public bool IsJumpAvailable()
	{
		if (numJumpsLeft > 0) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// With stored boost power, an attack is ready once boostTime falls to 0.1; without it, only
	/// after the boost has fully expired.
	/// </summary>
	public bool IsAttackAvailable()
	{
		if (numBoostPower >= 1 && boostTime <= 0.1) {
			return true;
		}
		else if (boostTime <= 0) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// During a boost or pending attack boost, releasing jump sets vertical speed to 0.5 for a
	/// near-level glide. A death object gives a full jump. Otherwise lift scales with the meter, so
	/// 0.3 of 0.6 gives 18 × 0.5 = 9.
	/// </summary>
	private void Jump(bool isJumpHeld)
	{
		float thisJumpSpeed;
		if (!isJumpHeld && ((isboosting && boostTime > 0.25f) || needAttackBoost)) {
			thisJumpSpeed = 0.5f;
		}
		else {
			if (isTouchingDeathObject) {
				thisJumpSpeed = jumpSpeed;
			}
			else {
				thisJumpSpeed = jumpSpeed * (jumpMeter / jumpMeterMax);
			}
		}
		needAttackBoost = false;
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, thisJumpSpeed, rigidbody.velocity.z);
		if (isJumpHeld) {
			BaseObjectScript.theHudScript.SetJumpButtonVisible(false);
		}
	}
	/// <summary>
	/// Holding attack adds real seconds to rage and boosts; past 105% of the meter the player
	/// detonates. Releasing it after the boost ends drains rage at rageTimeMax × rageFadeDelta per
	/// second, so a delta of 0.1 drains 10% per second. During the first second after damage
	/// nothing changes.
	/// </summary>
	private void ComputeAttack(bool isAttackPressed)
	{
		if (justDamagedTime <= 0.5f) {
			if (isAttackPressed) {
				rageFadeDelta = rageFadeDeltaMin;
				SetAttackSoundEnabled(true);
				SetRageTime(rageTime + Time.deltaTime);
				// Example: with rageTimeMax 4 the player detonates once held attack pushes
				// rageTime past 4.2.
				if (rageTime > (rageTimeMax * 1.05f)) {
					PlayerKamikazied();
				}
				else {
					BoostPlayer();
				}
				BaseObjectScript.theHudScript.SetAttackButtonVisible(false);
			}
			else if (boostTime < 0 && rageTime > 0) {
				if (rageOverloadActive) {
					rageFadeDelta = 0.1f;
				}
				else {
					if (rageFadeDelta < rageFadeDeltaMax) {
						rageFadeDelta += (BaseObjectScript.theHudScript.GetTimeDelta() * 0.025f);
						if (rageFadeDelta > rageFadeDeltaMax) {
							rageFadeDelta = rageFadeDeltaMax;
						}
					}
				}
				SetRageTime(rageTime - (BaseObjectScript.theHudScript.GetTimeDelta() * rageTimeMax * rageFadeDelta));
				if (rageTime < 0) { // rageTime can go negative, so clamp it explicitly
					SetRageTime(0f);
				}
			}
		}
		// The attack sound is turned off whenever attack is not held, even while damaged.
		if (!isAttackPressed) {
			SetAttackSoundEnabled(false);
		}
	}
	public void SetAttackSoundEnabled(bool enabled)
	{
		playAttackSound = enabled;
	}
	/// <summary>
	/// The volume target is ragePercent, or 1 on menus. From a floor of 0.1 it rises 20% per frame
	/// (0.1, 0.12, 0.144, …) up to the target. When the sound is off it fades 5% per frame and
	/// stops below 0.05.
	/// </summary>
	private void ComputeAttackAudio(bool mainMenuActive)
	{
		if (BaseObjectScript.mainScript.GetSoundEnabled()) {
			if (playAttackSound && BaseObjectScript.mainScript.gameState != (int)(EnumScript.GameStates.PAUSED)) {
				float volume;
				if (mainMenuActive) {
					volume = 1f;
				}
				else {
					volume = GetRagePercent();
				}
				if (boostAttackEmitterObj.audio.volume < 0.1f) {
					boostAttackEmitterObj.audio.volume = 0.1f;
				}
				if (boostAttackEmitterObj.audio.volume < volume) {
					boostAttackEmitterObj.audio.volume = boostAttackEmitterObj.audio.volume * 1.2f;
					if (boostAttackEmitterObj.audio.volume > volume) {
						boostAttackEmitterObj.audio.volume = volume;
					}
				}
				else {
					boostAttackEmitterObj.audio.volume = volume;
				}
				if (!boostAttackEmitterObj.audio.isPlaying) {
					boostAttackEmitterObj.audio.Play();
				}
			}
			else if (!playAttackSound && boostAttackEmitterObj.audio.isPlaying) {
				boostAttackEmitterObj.audio.volume = boostAttackEmitterObj.audio.volume * 0.95f;
				if (boostAttackEmitterObj.audio.volume < 0.05f) {
					boostAttackEmitterObj.audio.Stop();
				}
			}
		}
	}
	/// <summary>
	/// Always leaves one jump available. A new boost (not boosting, or the timer nearly run out)
	/// turns on the emitter and adds 10% rage when rage is under 80%. Each call adds one unit per
	/// second of speed and refreshes the timer to 0.4.
	/// </summary>
	private void BoostPlayer()
	{
		if (numJumpsLeft < 1) {
			numJumpsLeft = 1;
		}
		if (boostTime < 0.2f || !isboosting) {
			isboosting = true;
			myBoostAttackEmitter.emit = true;
			if (GetRagePercent() < 0.8f) {
				SetRageTime(rageTime + (rageTimeMax * 0.1f));
			}
		}
		forwardSpeedMin += Time.deltaTime;
		boostTime = 0.4f;
	}
	/// <summary>
	/// Rage adds up to 20% extra speed: base 30 at full rage gives an x velocity of 36.
	/// </summary>
	private void KeepForwardSpeed()
	{
		if (!isDead) {
			rigidbody.velocity = new Vector3(forwardSpeedMin * (1f + (GetRagePercent() * 0.2f)), rigidbody.velocity.y, rigidbody.velocity.z);
		}
	}
	public void OnObstacleHit(int damage)
	{
		// The slow-down and combo reset are skipped while boosting or recently hit; DamagePlayer
		// applies the same guard to health.
		if (!isDead) {
			// don't get hit by stuff consecutively
			if (boostTime <= 0f && justDamagedTime <= 0f) {
				SlowPlayer();
				comboTime = 0;
				numCombos = 0;
			}
			DamagePlayer(damage, (int)(EnumScript.PlayerDamageType.OBSTACLE), false);
		}
	}
	/// <summary>
	/// The ending clip is chosen by rage band. The meter drains by Time.deltaTime, pauses 1.2s,
	/// then refills by the HUD's time delta. While the flag is set, ComputeHappyEndingTimeScale
	/// follows this meter. WaitForSeconds(0f) yields about one frame per step.
	/// </summary>
	public IEnumerator StartHappyEnding()
	{
		happyEndingSlowMoActive = true;
		happyEndingMeter = happyEndingMeterMax;
		if (GetRagePercent() > 0.75f) {
			playerAnimObj.animation.CrossFade("kamikaze_happy_endingC", 0.1f);
		}
		else if (GetRagePercent() > 0.5f) {
			playerAnimObj.animation.CrossFade("kamikaze_happy_endingD", 0.1f);
		}
		else if (GetRagePercent() > 0.25f) {
			playerAnimObj.animation.CrossFade("kamikaze_happy_endingB", 0.1f);
			BaseObjectScript.theHudScript.LogFlurryEvent((int)(EnumScript.Flurry.HAPPY), BaseObjectScript.theHudScript.GetCurrentLevelNum());
		}
		else {
			playerAnimObj.animation.CrossFade("kamikaze_happy_ending", 0.1f);
		}
		while (happyEndingMeter > 0f) {
			happyEndingMeter -= (Time.deltaTime);
			yield return new WaitForSeconds(0f);
		}
		happyEndingMeter = 0f;
		yield return new WaitForSeconds(1.2f);
		while (happyEndingMeter < happyEndingMeterMax) {
			happyEndingMeter += BaseObjectScript.theHudScript.GetTimeDelta();
			yield return new WaitForSeconds(0f);
		}
		happyEndingSlowMoActive = false;
	}
	/// <summary>
	/// Only the first call has an effect. A dead player gets just the level-end camera, with no
	/// banner, timer or music fade.
	/// </summary>
	public void StartLevelEnd(float timerAmount)
	{
		if (!castleHit) {
			castleHit = true;

			// move camera once level is finished
			BaseObjectScript.theCameraScript.EnableLevelEndCamera();

			if (!isDead) {
				SlowPlayer();
				BaseObjectScript.theHudScript.ShowWinBanner(UnityEngine.Random.Range(0, 5));
				endLevelTimerMax = timerAmount;
				endLevelTimer = timerAmount;
				BaseObjectScript.mainScript.StartFadingOutCurrentMusic();
			}
		}
	}
	/// <summary>
	/// Fire and dust appear only on the ground above speeds 35 and 10. Trail tint moves from (0.35,
	/// 0.5, 0.5) at no rage to (0.7, 0.2, 0.2) at full rage.
	/// </summary>
	private void ComputeTrail()
	{
		if (!isDead && isOnGround > 0 && forwardSpeedMin > 35f) {
			myFireEmitter.emit = true;
			myFireEmitter.worldVelocity = new Vector3(forwardSpeedMin * 0.9f, 1, 0);
		}
		else {
			myFireEmitter.emit = false;
		}
		if (!isDead && isOnGround > 0 && forwardSpeedMin > 10f) {
			myDustEmitter.emit = true;
			myDustEmitter.worldVelocity = new Vector3(forwardSpeedMin * 0.9f, 1, 0);
		}
		else {
			myDustEmitter.emit = false;
		}

		Color thisColor = new Color(Mathf.Clamp(ragePercent, 0.35f, 0.7f), Mathf.Clamp(1-ragePercent, 0.2f, 0.5f), Mathf.Clamp(1-ragePercent, 0.2f, 0.5f), 0.65f);
		if (boostTime > 0) {
			myBoostTrailEmitter.enabled = true;
			float thisBTFrac;
			// The trail narrows in the last 0.3s of a boost: boostTime 0.2 gives a width of 3 ×
			// 0.4 = 1.2, with the far end at 30% of that.
			if (boostTime < 0.3f) {
				thisBTFrac = boostTime * 2f;
			}
			else {
				thisBTFrac = 1f;
			}
			myBoostTrailEmitter.startWidth = boostTrailWidthMax * thisBTFrac;
			myBoostTrailEmitter.endWidth = myBoostTrailEmitter.startWidth * 0.3f;
			myBoostTrailEmitter.renderer.material.SetColor("_TintColor", thisColor);
		}

		if (myBoostAttackEmitter.emit) {
			myBoostAttackEmitter.renderer.material.SetColor("_TintColor", thisColor);
		}

		// attach the rage fx emitters to character's hands
		if (justDamagedTime <= 0.2f) {
			rageFXEmitterObjA.transform.position = rageFXMarkerA.transform.position;
			rageFXEmitterObjB.transform.position = rageFXMarkerB.transform.position;
		}
		// compute size of rage fx emitters
		if (!isDead && (ragePercent > 0.5 || happyEndingSlowMoActive)) {
			float colorPercent;
			if (happyEndingSlowMoActive) {
				colorPercent = 1;
			}
			else {
				colorPercent = ragePercent;
			}
			if (!myRageFXEmitterA.emit) {
				myRageFXEmitterA.emit = true;
			}
			if (!myRageFXEmitterB.emit) {
				myRageFXEmitterB.emit = true;
			}
			// Example: 75% rage gives particle size 0.75 × 1.4 - 0.55 = 0.5 and emission 0.75 × 40
			// - 10 = 20; the happy ending uses 1 for 0.85 and 30.
			myRageFXEmitterA.minSize = ((colorPercent * 1.4f) - 0.55f);
			myRageFXEmitterA.maxSize = myRageFXEmitterA.minSize;
			myRageFXEmitterB.minSize = myRageFXEmitterA.minSize;
			myRageFXEmitterB.maxSize = myRageFXEmitterA.minSize;
			myRageFXEmitterA.minEmission = (int)((colorPercent * 40f) - 10f);
			myRageFXEmitterA.maxEmission = myRageFXEmitterA.minEmission;
			myRageFXEmitterB.maxEmission = myRageFXEmitterB.minEmission = myRageFXEmitterA.minEmission;
		}
		else {
			if (myRageFXEmitterA.emit) {
				myRageFXEmitterA.emit = false;
			}
			if (myRageFXEmitterB.emit) {
				myRageFXEmitterB.emit = false;
			}
		}
	}

	// collisions w/ terrain and player death objects
	private void OnTriggerEnter(Collider other)
	{
		// Trigger volumes tagged AutoBoost give a boost with no input, and add no rage once rage
		// is at or above 80%.
		if (other.tag == "AutoBoost") {
			BoostPlayer();
		}
	}
	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Terrain" || collision.gameObject.tag == "TerrainPreGap") {
			// Counts overlapping terrain contacts, so moving across adjacent pieces keeps the
			// player grounded until the last one is left.
			isOnGround++;
			numJumpsLeft = numJumpsMax;
			missilesKickedInAir = 0;
			bombsKickedInAir = 0;
		}
		else if (collision.gameObject.tag == "TerrainDeath") {
			// Death terrain damages with slow-down, and the flag keeps Update pushing the player
			// upward.
			DamagePlayer(1, (int)(EnumScript.PlayerDamageType.TERRAIN), true);
			isTouchingDeathObject = true;
		}
	}
	private void OnCollisionExit(Collision collision)
	{
		if (collision.gameObject.tag == "Terrain" || collision.gameObject.tag == "TerrainPreGap") {
			isOnGround--;
			// Clamped so an exit without a matching enter cannot make the count negative.
			if (isOnGround < 0) {
				isOnGround = 0;
			}
			missilesKickedInAir = 0;
			bombsKickedInAir = 0;
		}
		else if (collision.gameObject.tag == "TerrainDeath") {
			isTouchingDeathObject = false;
		}
	}

	// damage/death
	private void PlayerKamikazied()
	{
		// KAMIKAZE damage bypasses the boost and recent-damage guard in DamagePlayer.
		totalPlayerSuicides++;
		BaseObjectScript.theHudScript.SetPlayerSuicidedThisRound();
		BaseObjectScript.theHudScript.MakeRageMeterBounce();
		BaseObjectScript.theObjectsControllerScript.DoPlayerKamikazied();
		BaseObjectScript.theCameraScript.SetCameraShake(1, 0.8f);
		DamagePlayer(1, (int)(EnumScript.PlayerDamageType.KAMIKAZE), true);
		// This runs after DamagePlayer set justDamagedTime, so SetRageTime fills the meter without
		// re-entering overload. The reset coroutine clears it 0.8s later if the player survived.
		SetRageTime(rageTimeMax);
		BaseObjectScript.mainScript.PlayThisSound(8, true);
	}
	private void SlowPlayer()
	{
		// Keeps 40% of speed: 30 becomes 12. The rigidbody is slowed at once instead of waiting
		// for KeepForwardSpeed.
		forwardSpeedMin = forwardSpeedMin * 0.4f;
		if (rigidbody.velocity.x > forwardSpeedMin) {
			rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
		}
	}
	public void Pickup_SlowDown()
	{
		forwardSpeedMin = forwardSpeedMin * 0.5f;
		if (rigidbody.velocity.x > forwardSpeedMin) {
			rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
		}
	}
	/// <summary>
	/// The rage emitters go silent at once; particles and rage are cleared only after 0.8s and only
	/// if the player survived.
	/// </summary>
	private IEnumerator ResetRageTimeAfterDamage()
	{
		myRageFXEmitterA.emit = false;
		myRageFXEmitterB.emit = false;
		yield return new WaitForSeconds(0.8f);
		if (!isDead) {
			myRageFXEmitterA.ClearParticles();
			myRageFXEmitterB.ClearParticles();
			rageOverloadActive = false;
			SetRageTime(0f);
		}
	}
	public void DamagePlayer(int damage, int damageType, bool slowPlayer)
	{
		// Ignored after the castle hit. Damage applies when it is over 9, is a kamikaze, or is
		// positive while the player is neither boosting nor recently hit. The health icons refresh
		// even when the hit is ignored.
		if (!castleHit) {
			if (damage > 9 || damageType == (int)(EnumScript.PlayerDamageType.KAMIKAZE) || 
				(boostTime <= 0f && justDamagedTime <= 0f && damage > 0)) {
				health -= damage;
				IncrementTotalDamageTaken();
				BaseObjectScript.theHudScript.SetPlayerWasDamagedThisRound();
				BaseObjectScript.theObjectsControllerScript.ResetAllSpawnTimers();
				justDamagedTime = 1.5f;
				BaseObjectScript.theHudScript.EnableDamageOverlay();
				BaseObjectScript.theHudScript.LogFlurryEvent((int)(EnumScript.Flurry.DAMAGED), BaseObjectScript.theHudScript.GetCurrentLevelNum());
				comboTime = 0;
				numCombos = 0;
				if (slowPlayer) {
					SlowPlayer();
				}
				// Reaching 0 kills the player; otherwise they respawn in place with the reborn
				// animation and the rage meter resets.
				if (health <= 0) {
					KillPlayer(damageType);
				}
				else {
					StartCoroutine(ResetRageTimeAfterDamage());
					MakePlayerExplode(true, damageType);
				}
				MakeSquibsExplode();
			}
		}
		BaseObjectScript.theHudScript.UpdateHealthIcons_JustDamaged();
	}
	public override void KillPlayer(int damageType)
	{
		// Guarded by isDead so overlapping hits start only one end or restart coroutine.
		if (!isDead) {
			BaseObjectScript.theHeadsScript.DetachHead();
			PrepPlayerForDeath(damageType);
			if (BaseObjectScript.theHudScript.IsChallengeLevelActive()) {
				StartCoroutine(WaitThenEndLevel());
			}
			else {
				StartCoroutine(WaitThenRestartLevel());
				BaseObjectScript.theHudScript.LogFlurryEvent((int)(EnumScript.Flurry.DIED), BaseObjectScript.theHudScript.GetCurrentLevelNum());
			}
		}
	}
	public void MakePlayerExplode(bool playRebornAnim, int damageType)
	{
		// The head is cloned and detached for the effect, then reset on the visible body.
		BaseObjectScript.theHeadsScript.CloneAndDetachHead();
		PlayDamageFX(damageType);
		if (playRebornAnim) {
			playerAnimObj.animation.Play("kamikaze_reborn");
		}
		else {
			playerAnimObj.animation.Play("kamikaze_hidden");
		}
		BaseObjectScript.theHeadsScript.ResetHead();
	}
	public void MakeSquibsExplode()
	{
		BaseObjectScript.mainScript.PlayThisSound(7, true);
		// One of three slow explosion clips is picked at full weight, with a fast clip mixed in at
		// speedFraction × 0.85. For example, 0.5 gives 0.425; below 0.05 a random 0.05–0.1 is
		// used.
		if (playerSquibsObj) {
			playerSquibsObj.transform.position = transform.position;
			playerSquibsObj.animation.Stop();

			// randomized explosion
			float rVal = Random.value;
			if (rVal < 0.33f) {
				playerSquibsObj.animation.Blend("kamikaze_squibber_explode_slow", 1f, 0f);
			}
			else if (rVal < 0.66f) {
				playerSquibsObj.animation.Blend("kamikaze_squibber_explode_slowB", 1f, 0f);
			}
			else {
				playerSquibsObj.animation.Blend("kamikaze_squibber_explode_slowC", 1f, 0f);
			}
			float aVal = speedFraction * 0.85f; // HARD CODED VALUE HERE!!!
			if (aVal < 0.05f) {
				aVal = Random.Range(0.05f, 0.1f);
			}
			rVal = Random.value;
			if (rVal > 0.5f) {
				playerSquibsObj.animation.Blend("kamikaze_squibber_explode_fast", aVal, 0);
			}
			else {
				playerSquibsObj.animation.Blend("kamikaze_squibber_explode_fastB", aVal, 0);
			}
		}
	}

	// game over
	private void LevelFinished()
	{
		// Ends the level: the HUD finishes it, play moves to PREMENU, lifetime achievements are
		// checked, and stats are saved.
		Debug.Log("Level " + BaseObjectScript.theHudScript.GetCurrentLevelNum() + " - objectiveCounter: " + objectiveCounter + " / " + objectiveTarget);
		BaseObjectScript.theHudScript.LevelFinished();
		BaseObjectScript.mainScript.GoToState((int)(EnumScript.GameStates.PREMENU));
		AwardStatAchievements();
		SavePlayerStats();
	}

	// xp and levels
	public int GiveXP(int amount)
	{
		// Returns the amount unchanged. The level-up check happens 2s later and may repeat up to
		// three times.
		playerXP += amount;
		StartCoroutine(CheckForLevelUp(3));
		Debug.Log("Awarded: " + amount + " XP.  Total XP now: " + playerXP);
		return amount; // added for activechallenges hud logic retVal
	}
	public void GiveBonusXP(int amount)
	{
	}
	public IEnumerator LevelUp(int awardType, float delay)
	{
		yield return new WaitForSeconds(delay);
		playerLevel++;
		AwardStatPoints(1, awardType);
		BaseObjectScript.theHudScript.PlayerLeveledUp();
	}
	public void GiveCoins(int amount, bool isBonus)
	{
	}
	/// <summary>
	/// The total XP for the next level is the current level plus one: level 4 needs 5 XP in total.
	/// </summary>
	private int GetTotalXPNeededForNextLevel()
	{
		return playerLevel + 1;
	}
	public int GetPlayerXP()
	{
		return playerXP;
	}
	public int GetRemainingXPNeededForNextLevel()
	{
		return (GetTotalXPNeededForNextLevel() - playerXP);
	}
	/// <summary>
	/// Each check that finds enough XP starts a level-up and schedules another check 2s later, up
	/// to numChecks levels. Example: 10 XP at level 0 with 3 checks gives levels 1, 2 and 3 over
	/// about 6s, then stops.
	/// </summary>
	private IEnumerator CheckForLevelUp(int numChecks)
	{
		yield return new WaitForSeconds(2f);
		bool goUp = false;
		if (playerXP >= GetTotalXPNeededForNextLevel()) {
			StartCoroutine(LevelUp(3, 0f));
			goUp = true;
		}
		numChecks--;
		if ((numChecks > 0) && goUp) {
			StartCoroutine(CheckForLevelUp(numChecks));
		}
	}

	// saving
	private void AwardStatAchievements()
	{
		// distance
		if (totalDistanceRun >= 804672) { // 500 miles
			BaseObjectScript.theAchievementScript.AwardAchievement(19);
		}

		// mane punter
		if (puntablesPunted >= 5000) {
			BaseObjectScript.theAchievementScript.AwardAchievement(8);
		}

		// gift of hermes ("Missile Smasher")
		if (missilesKicked >= 5000) {
			BaseObjectScript.theAchievementScript.AwardAchievement(10);
		}

		// bomb fishing ("Bomb Slammer")
		if (bombsKicked >= 5000) {
			BaseObjectScript.theAchievementScript.AwardAchievement(6);
		}

		// castle crusher
		if (obstaclesSmashed >= 5000) {
			BaseObjectScript.theAchievementScript.AwardAchievement(11);
		}

		// helpful bully (replaces HERO)
		if (numMissilesHitObstacles >= 50) {
			BaseObjectScript.theAchievementScript.AwardAchievement(9);
		}

		// royal pain
		if (numFrogsHitMissiles >= 50) {
			BaseObjectScript.theAchievementScript.AwardAchievement(7);
		}

		// spear on the side of caution
		if (totalDamageTaken >= 20) {
			BaseObjectScript.theAchievementScript.AwardAchievement(14);
		}

		// spearanoid
		if (totalDamageTaken >= 500) {
			BaseObjectScript.theAchievementScript.AwardAchievement(15);
		}
	}
	/// <summary>
	/// Key names must match those read in Start; stat arrays use the key plus the index, as in
	/// "statLevels0".
	/// </summary>
	private void SavePlayerStats()
	{
		PlayerPrefs.SetInt("missilesKicked", missilesKicked);
		PlayerPrefs.SetInt("bombsKicked", bombsKicked);
		PlayerPrefs.SetInt("obstaclesSmashed", obstaclesSmashed);
		PlayerPrefs.SetInt("puntablesPunted", puntablesPunted);
		PlayerPrefs.SetInt("numMissilesHitObstacles", numMissilesHitObstacles);
		PlayerPrefs.SetInt("numFrogsHitMissiles", numFrogsHitMissiles);
		PlayerPrefs.SetInt("samDamageDealt", samDamageDealt);
		PlayerPrefs.SetInt("numTimesSamChunked", numTimesSamChunked);
		PlayerPrefs.SetInt("pickupsPickedUp", pickupsPickedUp);
		PlayerPrefs.SetInt("playerXP", playerXP);
		PlayerPrefs.SetInt("playerLevel", playerLevel);
		PlayerPrefs.SetInt("numDeaths", numDeaths);
		PlayerPrefs.SetInt("totalDistanceRun", totalDistanceRun);
		PlayerPrefs.SetInt("totalDamageTaken", totalDamageTaken);
		PlayerPrefs.SetInt("totalPlayerSuicides", totalPlayerSuicides);
		PlayerPrefs.SetInt("statPoints", statPoints);
		for (int iii = 0; iii < (int)(EnumScript.Stats.MAX); iii++) {
			PlayerPrefs.SetInt("statLevels" + iii, statLevels[iii]);
		}
		for (int iii = 0; iii < (int)(EnumScript.Stats.MAX); iii++) {
			PlayerPrefs.SetFloat("statModifiers" + iii, statModifiers[iii]);
		}
	}

	// other
	private IEnumerator WaitThenEndLevel()
	{
		// Waits 2.5s; if CleanGame cleared the flag during the wait, the level is not finished.
		gameIsEnding = true;
		yield return new WaitForSeconds(2.5f);
		if (gameIsEnding) {
			LevelFinished();
			isDead = false;
		}
	}
	private IEnumerator WaitThenRestartLevel()
	{
		gameIsEnding = true;
		yield return new WaitForSeconds(2.5f);
		if (gameIsEnding) {
			RestartGame();
		}
	}
	private void PrepPlayerForDeath(int damageType)
	{
		// Physics, rendering and speed are shut down so the body stays put and invisible until
		// RestartGame.
		isDead = true;
		health = 0;
		PlayDamageFX(damageType);
		SetAttackSoundEnabled(false);
		SetRenderMeshVisible(false);
		rigidbody.detectCollisions = false;
		rigidbody.useGravity = false;
		rigidbody.velocity = new Vector3(0f, 0f, 0f);
		forwardSpeedMin = 0f;
		speedFraction = 0f;
		numDeaths++;
		BaseObjectScript.theHudScript.SetPlayerDiedThisRound();
		BaseObjectScript.theHudScript.ShowLoseBanner(UnityEngine.Random.Range(0, 5));
		BaseObjectScript.theCameraScript.SetDeathPos();
		// In SAM scoring mode the opponent taunts 1.4s after the death.
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.SAM)) {
			BaseObjectScript.theSamScript.Invoke("PlayTaunt", 1.4f);
		}
	}
	/// <summary>
	/// Resets per-run state and clears level objects. Physics stays off with speed 0 and the player
	/// parked at (2, 1, 0); RestartGame turns physics back on afterward.
	/// </summary>
	public void CleanGame()
	{
		playerAnimObj.animation["kamikaze_run"].speed = 0.5f;
		playerAnimObj.animation.Play("kamikaze_run");
		playerSquibsObj.transform.position = new Vector3(-100f, -30f, 0f);
		playerSquibsObj.animation.CrossFade("kamikaze_squibber_idle");
		isDead = false;
		gameIsEnding = false;
		castleHit = false;
		playAttackSound = false;
		isTouchingDeathObject = false;
		distanceTracker = 0;
		isOnGround = 0;
		isboosting = false;
		myDustEmitter.emit = false;
		myFireEmitter.emit = false;
		myBoostTrailEmitter.enabled = false;
		SetRageTime(0f);
		rageOverloadActive = false;
		happyEndingSlowMoActive = false;
		happyEndingMeter = happyEndingMeterMax;
		boostTime = 0;
		needAttackBoost = false;
		justDamagedTime = 0f;
		jumpMeter = 0f;
		isJumpPressed = (int)(INPUT.NONE);
		isKamikazePressed = (int)(INPUT.NONE);
		endLevelTimer = 99999;
		endLevelTimerMax = 99999;
		numGrenadesHitSam = 0;
		comboTime = 0f;
		numCombos = 0;
		rigidbody.useGravity = false;
		rigidbody.detectCollisions = false;
		rigidbody.velocity = new Vector3(0f, 0f, 0f);
		forwardSpeedMin = 0f;
		transform.position = new Vector3(2f, 1f, 0f);
		BaseObjectScript.theObjectsControllerScript.DestroyObjects();
		ResetObjects();
	}
	public override void RestartGame()
	{
		// Order matters: CleanGame zeroes speed and disables physics, and the lines after it
		// restore them. Modifiers are recomputed before SetPlayerStats refreshes the HUD.
		base.RestartGame();
		Debug.Log("RestartGame", gameObject);
		CleanGame();
		score = 0f;
		objectiveCounter = 0;
		BaseObjectScript.theHudScript.RestartLevel();
		rigidbody.useGravity = true;
		rigidbody.detectCollisions = true;
		forwardSpeedMin = startingSpeed;
		SetRenderMeshVisible(true);
		BaseObjectScript.theCameraScript.ResetObject();
		BaseObjectScript.theHeadsScript.ResetHead();
		ComputeStatModifiers();
		SetPlayerStats();
		BaseObjectScript.theObjectsControllerScript.ResetObjects();
	}
	private void SetPlayerStats()
	{
		// Health is refilled to the HUD-computed maximum on start and every restart.
		healthMax = BaseObjectScript.theHudScript.ComputeMaxHealth();
		health = healthMax;
		rageFadeDeltaMin = BaseObjectScript.theHudScript.ComputeRageFadeDeltaMin();
		BaseObjectScript.theHudScript.UpdateHealthIcons();
		BaseObjectScript.theHudScript.UpdateRageMeter();
	}
	
	// clean objects
	private void ResetObjects()
	{
		// Reset mode removes every matching object past startPos, wherever the player is.
		CleanRandomLevelGenerator(true);
		CleanTerrain(true);
		CleanObstacleDamage(true);
		CleanPickup(true);
		CleanEnvironment(true);
		CleanSquib(true);
	}
	private void CleanTerrain(bool isReset)
	{
		GameObject[] goArr = GameObject.FindGameObjectsWithTag("Terrain");
		foreach (GameObject go in goArr) {
			// During play, only pieces past x 65 and more than 20 units behind the player go. With
			// the player at x 200, terrain between 65 and 180 is destroyed.
			if ((isReset && go.transform.position.x > startPos) || (!isReset && go.transform.position.x > startPos && go.transform.position.x < transform.position.x - cleanDist - 5)) {
				Destroy(go);
			}
		}
		goArr = GameObject.FindGameObjectsWithTag("TerrainPreGap");
		foreach (GameObject go in goArr) {
			if ((isReset && go.transform.position.x > startPos) || (!isReset && go.transform.position.x > startPos && go.transform.position.x < transform.position.x - cleanDist - 5)) {
				Destroy(go);
			}
		}
	}
	private void CleanObstacleDamage(bool isReset)
	{
		GameObject[] goArr = GameObject.FindGameObjectsWithTag("ObstacleDamage");
		foreach (GameObject go in goArr) {
			// Objects with these exact names are never removed here.
			if (go.name != "spiketrapA" && go.name != "spiketrapB" && go.name != "rockA"
					&& go.name != "rockB") {
				if ((isReset && go.transform.position.x > startPos) || (!isReset && go.transform.position.x > startPos && go.transform.position.x < transform.position.x - cleanDist)) {
					Destroy(go);
				}
			}
		}
	}
	private void CleanPickup(bool isReset)
	{
		GameObject[] goArr = GameObject.FindGameObjectsWithTag("Pickup");
		foreach (GameObject go in goArr) {
			if (go.name != "haystackA" && go.name != "haystackB" && go.name != "hayFX" 
					&& go.name != "pickupA" && go.name != "attackBoostA"
					&& go.name != "cornA" && go.name != "cornFX"
					&& go.name != "hutA" && go.name != "hutFX"
					&& go.name != "scarecrowA" && go.name != "scarecrowFX") {
				if ((isReset && go.transform.position.x > startPos) || (!isReset && go.transform.position.x > startPos && go.transform.position.x < transform.position.x - cleanDist)) {
					// Active chests are deactivated rather than destroyed; other pickups get a
					// MyDestructor message first, which they need not handle.
					if ((go.name == "chestA" || go.name == "chestB" || go.name == "chestC") && go.active) {
						go.SendMessage("DeactivateChest");
					}
					else {
						go.SendMessage("MyDestructor", SendMessageOptions.DontRequireReceiver);
						Destroy(go);
					}
				}
			}
		}
	}
	private void CleanEnvironment(bool isReset)
	{
		GameObject[] goArr = GameObject.FindGameObjectsWithTag("Environment");
		foreach (GameObject go in goArr) {
			if (go.name != "barnA" 
					&& go.name != "bush1" && go.name != "bush2" && go.name != "bush3" && go.name != "bush4"
					&& go.name != "grass1" && go.name != "grass2" && go.name != "grass3" && go.name != "grass4") {
				if ((isReset && go.transform.position.x > startPos) || (!isReset && go.transform.position.x > startPos && go.transform.position.x < transform.position.x - cleanDist)) {
					Destroy(go);
				}
			}
		}
	}
	private void CleanSquib(bool isReset)
	{
		GameObject[] goArr = GameObject.FindGameObjectsWithTag("Squib");
		foreach (GameObject go in goArr) {
			if ((isReset && go.transform.position.x > startPos) || (!isReset && go.transform.position.x > startPos && go.transform.position.x < transform.position.x - cleanDist)) {
				// Active animals are deactivated rather than destroyed.
				if ((go.name == "animalA" || go.name == "animalB" || go.name == "animalC") && go.active) {
					go.SendMessage("DeactivateAnimal");
				}
				else {
					Destroy(go);
				}
			}
		}
	}
	private void CleanRandomLevelGenerator(bool isReset)
	{
		if (isReset) {
			BaseObjectScript.theRandomGeneratorScript.ResetObject();
		}
	}
	private IEnumerator CleanObjects()
	{
		// Each category is cleaned 0.5s apart, a full cycle every 2s; terrain cleanup is not part
		// of this loop.
		CleanObstacleDamage(false);
		yield return new WaitForSeconds(0.5f);
		CleanPickup(false);
		yield return new WaitForSeconds(0.5f);
		CleanEnvironment(false);
		yield return new WaitForSeconds(0.5f);
		CleanSquib(false);
		yield return new WaitForSeconds(0.5f);
		// A fresh coroutine is started instead of looping, so cleaning continues for the life of
		// the component.
		StartCoroutine(CleanObjects());
	}
	
	// add pickups
	public void AddHealth(int amount)
	{
		// Capped at healthMax.
		health += amount;
		if (health > healthMax) {
			health = healthMax;
		}
		BaseObjectScript.theHudScript.UpdateHealthIcons_JustGainedHealth();
	}
	public void OnPickupEvent_Meat(int amount)
	{
		// Capped at numBoostPowerMax, which is 3.
		numBoostPower += amount;
		if (numBoostPower >= numBoostPowerMax) {
			numBoostPower = numBoostPowerMax;
		}
		BaseObjectScript.theHudScript.UpdateRageMeter();
	}
	
	// effects and scoring
	private void PlayDamageFX(int damageType)
	{
		// Kamikaze deaths burst the attached explode emitter with the player's speed; every other
		// type spawns a prefab at the player, using the generic one for unknown types.
		GameObject instanceObj = null;
		if (damageType == (int)(EnumScript.PlayerDamageType.GENERIC)) {
			instanceObj = (GameObject)Instantiate(deathGenericFX);
		}
		else if (damageType == (int)(EnumScript.PlayerDamageType.TERRAIN)) {
			instanceObj = (GameObject)Instantiate(deathTerrainFX);
		}
		else if (damageType == (int)(EnumScript.PlayerDamageType.KAMIKAZE)) {
			myExplodeEmitter.worldVelocity = new Vector3(forwardSpeedMin * 0.95f, 1, 0);
			myExplodeEmitter.Emit();
		}
		else {
			instanceObj = (GameObject)Instantiate(deathGenericFX);
		}
		if (instanceObj != null) {
			instanceObj.transform.position = transform.position;
		}
	}
	public void AddSmashPoints(int amount, Vector3 objPos)
	{
		// The lifetime counter always increases, but TERRAIN, HAY and CORN levels award no points
		// for smashes. A matching scoring type also adds to the bonus score.
		obstaclesSmashed++;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.TERRAIN) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.HAY) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.CORN)) {
			return;
		}
		int thisAmount = GetModifiedScore(amount);
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.OBSTACLE)) {
			SetBonusScore(GetBonusScore() + thisAmount);
		}
		AddPoints(thisAmount, objPos);
	}
	public void AddBombPoints(int amount, Vector3 objPos)
	{
		// Bombs give no points on TERRAIN, HAY and HUT levels; BOMB levels also add them to the
		// bonus.
		bombsKicked++;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.TERRAIN) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.HAY) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.HUT)) {
			return;
		}
		int thisAmount = GetModifiedScore(amount);
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.BOMB)) {
			SetBonusScore(GetBonusScore() + thisAmount);
		}
		AddPoints(thisAmount, objPos);
	}
	public void AddMissilePoints(int amount, Vector3 objPos)
	{
		// Missiles give no points on TERRAIN, CORN and HUT levels; MISSILE levels also add them to
		// the bonus.
		missilesKicked++;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.TERRAIN) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.CORN) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.HUT)) {
			return;
		}
		int thisAmount = GetModifiedScore(amount);
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.MISSILE)) {
			SetBonusScore(GetBonusScore() + thisAmount);
		}
		AddPoints(thisAmount, objPos);
	}
	public void AddPuntablePoints(int amount, Vector3 objPos)
	{
		// Puntables give no points on HAY, CORN and HUT levels; PUNTABLE levels also add them to
		// the bonus.
		puntablesPunted++;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.HAY) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.CORN) || 
				BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.HUT)) {
			return;
		}
		int thisAmount = GetModifiedScore(amount);
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.PUNTABLE)) {
			SetBonusScore(GetBonusScore() + thisAmount);
		}
		AddPoints(thisAmount, objPos);
	}
	public void AddSamPoints(int amount, Vector3 objPos)
	{
		samDamageDealt++;
		// These points count only in SAM scoring mode, where they always go to the bonus as well.
		if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)(EnumScript.ScoringType.SAM)) {
			int thisAmount = GetModifiedScore(amount);
			SetBonusScore(GetBonusScore() + thisAmount);
			AddPoints(thisAmount, objPos);
		}
	}
	private int GetModifiedScore(int amount)
	{
		// Example: 10 base points × multiplier 3 × modifier 1.4 = 42, truncated to an int; after
		// the castle hit every award is 0.
		if (castleHit) {
			amount = 0;
		}
		else {
			amount = (int)(amount * GetComboMultiplier() * statModifiers[(int)(EnumScript.Stats.SCORE)]);
		}
		return amount;
	}
	private void AddPoints(int amount, Vector3 objPos)
	{
		if (isDead) {
			return;
		}
		// Points still score while recently damaged, but only undamaged hits build combos. Every
		// award drains 2.5% of the rage meter.
		if (justDamagedTime <= 0) {
			IncreaseNumCombos(1);
		}
		SetRageTime(rageTime - (rageTimeMax * 0.025f));
		IncreaseScore_WithFloatingText(amount, objPos);
	}
	private void IncreaseScore(float amount)
	{
		score += amount;
	}
	private void IncreaseScore_WithFloatingText(float amount, Vector3 objPos)
	{
		// Zero or negative awards add neither score nor floating text.
		if (amount <= 0) {
			return;
		}
		IncreaseScore(amount);
		Vector3 screenPos = BaseObjectScript.theCameraScript.camGameObj.camera.WorldToScreenPoint(objPos);
		// The point is clamped to the inner 80% of the screen, then y is flipped to a top-left
		// origin and raised 10%. With height 800 and y 700: 800 - 700 - 80 = 20.
		screenPos.x = Mathf.Clamp(screenPos.x, Screen.width * 0.1f, Screen.width * 0.9f);
		screenPos.y = Mathf.Clamp(screenPos.y, Screen.height * 0.1f, Screen.height * 0.9f);
		screenPos.y = Screen.height - screenPos.y - (Screen.height * 0.1f);
		BaseObjectScript.theHudScript.AddFloatingText(string.Empty + amount, screenPos, false);
	}
	
	// debug
	private void DEBUG_SpeedUp()
	{
		// Adds 5 to speed, capped at forwardSpeedMax.
		forwardSpeedMin += 5f;
		if (forwardSpeedMin > forwardSpeedMax) {
			forwardSpeedMin = forwardSpeedMax;
		}
	}
	private void DEBUG_SlowDown()
	{
		// Cuts speed by 20%, floors it at 0, and lowers the rigidbody's x velocity to match.
		forwardSpeedMin = forwardSpeedMin * 0.8f;
		if (forwardSpeedMin < 0) {
			forwardSpeedMin = 0;
		}
		if (rigidbody.velocity.x > forwardSpeedMin) {
			rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
		}
	}
}
