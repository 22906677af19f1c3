/*
 * Drives the Sam boss that runs ahead of the player. SamUpdate is called from outside each frame:
 * it sets his velocity from the player's, keeps him inside a window ahead of the player, counts
 * down the bomb and grenade timers and picks run animations. Damage arrives through DamageSam,
 * which lowers health only in the Sam-chunks scoring mode, sends him off screen at 3 health and
 * loads the castle at 0. Touching the player starts the EndLevel coroutine, which ends in KillSam.
 * Collision callbacks keep the isOnGround contact count and trigger jumps through jumpMeter, and
 * Invoke delays time the sounds and animations of each throw.
 */
using UnityEngine;
using System.Collections;

public class SamBossScript_SS : BaseObjectScript {
	
    /// <summary>
    /// Only RUN_OFF_SCREEN and ATTACK are ever stored in nextAction; SetNextAction drops FACE_RIGHT
    /// and FACE_LEFT.
    /// </summary>
    enum samAIEnum {
        NONE,
        FACE_RIGHT,
        FACE_LEFT,
        ATTACK,
        RUN_OFF_SCREEN
    };

	public GameObject headObj;
	public GameObject samSquibsObj;
	public GameObject bombMarker;
	public GameObject missileMarker;
	public GameObject missileLauncherObj;
	public GameObject starFX;
	public GameObject starSmallFX;
	
	private bool isDead = false;
	/// <summary>
	/// Count of terrain contacts currently overlapping, raised by enter callbacks and lowered by
	/// exit callbacks with a floor of 0, so leaving one piece of terrain while still touching
	/// another keeps Sam grounded.
	/// </summary>
	private int isOnGround;
	private int maxHealth = 5;
	private int health = 5;
	private bool runRight = true;
	private int currentAction;
	/// <summary>
	/// A pending action that takes effect once Sam drifts past maxOffset ahead of the player; see
	/// the range clamp in SamUpdate.
	/// </summary>
	private int nextAction;
	
	/// <summary>
	/// Seconds left until the next throw attempt, counted down in SamUpdate and refilled by
	/// ResetBombTimer and ResetGrenadeTimer.
	/// </summary>
	private float bombTimer;
	private float grenadeTimer;	
	
	private bool bombsEnabled;
	private bool grenadesEnabled;
	
	/// <summary>
	/// Sam's x velocity divided by the player's maximum forward speed, used to scale run animation
	/// playback.
	/// </summary>
	private float speedFraction;
	
	private float jumpSpeed = 12.0f;
	
	/// <summary>
	/// Seconds of jump left, set to jumpMeterMax by MakeSamJump and drained by Time.deltaTime; the
	/// upward speed is jumpSpeed scaled by the fraction that remains.
	/// </summary>
	private float jumpMeter;
	private float jumpMeterMax = 1.0f;
	private float fallSpeedMax = -10.0f;
	
    /// <summary>
    /// Horizontal distances ahead of the player: Sam is pushed forward to at least idealOffset.x
    /// and pulled back to at most maxOffset.x.
    /// </summary>
    private Vector2 idealOffset = new Vector3(15.0f, 0);
    private Vector2 maxOffset = new Vector3(33.0f, 20.0f);

	public void SetMaxHealth(int amount) {
		maxHealth = amount;
		// Also refills health, so calling this mid-fight heals Sam.
		health = maxHealth;
	}
	
	public int GetHealth() {
		return health > 0 ? health : 0;
	}
	
	public bool IsFacingRight() {
		return runRight;
	}
	
	private void ResetGrenadeTimer() {
		// The interval shrinks as the player goes faster, then a random point in its top quarter
		// is chosen; for example, a 4 s maximum, 2 s extra difficulty and a player speed fraction
		// of 0.5 give 3 s, so the timer lands between 2.25 and 3 s.
		float newTime = theObjectsControllerScript.GetMaxSamGrenadeSpawnTime() - 
			            theObjectsControllerScript.GetExtraSamGrenadeDifficulty()*
						thePlayerScript.GetSpeedFraction();
				
		grenadeTimer = Random.Range(newTime*0.75f, newTime);
	}
	
	private void ResetBombTimer() {
		// Same formula as ResetGrenadeTimer, using the bomb settings.
		float newTime = theObjectsControllerScript.GetMaxSamBombSpawnTime() - 
			            theObjectsControllerScript.GetExtraSamBombDifficulty()*
						thePlayerScript.GetSpeedFraction();

		bombTimer = Random.Range(newTime*0.75f, newTime);
	}
	
	// Use this for initialization
	protected override void Start () {
		
		//setup animation blend groups
		//these aren't reset when this object is activated/deactivated
		
		animation["sam_throw_bomb"].layer = 2;
		// Layer 2 clips (throw, fire) sit above the layer 1 damaged and holding poses, which blend
		// over the layer 0 run and jump clips chosen in ComputeAnimations.
		animation["sam_throw_bomb"].weight = 1.0f;

		animation["sam_damaged"].layer = 1;
		animation["sam_damaged"].weight = 0.5f;
		
		animation["sam_holding_weapon_in_left_hand"].layer = 1;
		animation["sam_holding_weapon_in_left_hand"].weight = 0.75f;
		
		animation["sam_fire_weapon"].layer = 2;
		animation["sam_fire_weapon"].weight = 1.0f;
		
		//start deactivated
		if (samSquibsObj)
		{
			// Parks the explosion squibs far off screen and stops them until KillSam moves them to
			// Sam.
			samSquibsObj.transform.position = new Vector3(-150, -20, 0);
			
			samSquibsObj.animation.Stop();
		}
		
		// Sam stays live for three seconds, then is hidden until Activate.
		Invoke("Deactivate", 3.0f);
	}
	
	public void SamUpdate () 
	{
		if (!gameObject.active)
		{
			return;
		}
		
		// Set to ATTACK at the start of every update, so the throw checks below see ATTACK this
		// frame; the range clamp further down may then overwrite it with a pending nextAction.
		currentAction = (int)samAIEnum.ATTACK;
		
		if (!isDead)
		{
            float extraSpeed = 0.0f;
            float newXVelocity = 0.0f;
			float newYVelocity = 0.0f;
			
			//speed sam up if he's set to run off screen
			if (!theRandomGeneratorScript.GetIsCastleLoaded())
			{
				if (health > 0 && nextAction == (int)samAIEnum.RUN_OFF_SCREEN)
				{
					// While Sam is set to run off screen and is still alive, he gains 40% of the
					// player's x speed; with the player at 20 that makes 18 + 8 = 26.
					extraSpeed = thePlayerScript.rigidbody.velocity.x*0.4f;
				}
				
				if (grenadesEnabled)
				{
					grenadeTimer -= Time.deltaTime;
				
					if (grenadeTimer < 0.0)
					{
						if (currentAction == (int)samAIEnum.ATTACK)
						{
							StartGrenadeLaunch();
						}
					
						// The timer is refilled whether or not a launch actually started.
						ResetGrenadeTimer();
					}
				}
			
				if (bombsEnabled)
				{
					bombTimer -= Time.deltaTime;
				
					if (bombTimer < 0.0)
					{
						if (currentAction == (int)samAIEnum.ATTACK)
						{
							EquipBomb();
						}
					
						ResetBombTimer();
					}
				}
			}

			if (jumpMeter > 0)
			{
				jumpMeter -= Time.deltaTime;
				if (jumpMeter < 0)
				{
					jumpMeter = 0.0f;
				}
			}
			
			//base speed off player speed, and an added sam speed
			if (health <= 0)
			{				
				// Speed factors are 0.85 once health reaches 0, 0.735 once the castle is loaded,
				// and otherwise 0.9 plus any run-off boost.
				newXVelocity = thePlayerScript.rigidbody.velocity.x * 0.85f;
			}
			else if (theRandomGeneratorScript.GetIsCastleLoaded())
			{
				newXVelocity = thePlayerScript.rigidbody.velocity.x * 0.735f;
			}
			else
			{
				newXVelocity = (thePlayerScript.rigidbody.velocity.x * 0.9f) + extraSpeed;
			}
			
			//don't let sam move too slow
			if (newXVelocity < 8.0)
			{
				// This floor of 8 keeps Sam moving when the player is slow or stopped.
				newXVelocity = 8.0f;
			}
			
			if (jumpMeter > 0)
			{
				// With jumpMeter at 0.5 of 1.0 the upward speed is 12 × 0.5 = 6, so each jump
				// starts fast and eases off over one second.
				newYVelocity = jumpSpeed * (jumpMeter/jumpMeterMax);
			}
			else if (rigidbody.velocity.y < fallSpeedMax)
			{
				//don't fall too fast
				newYVelocity = fallSpeedMax;
			}
			else
			{
				//maintain the y velocity
				newYVelocity = rigidbody.velocity.y;
			}
			
			// The z velocity is kept as the physics left it.
			rigidbody.velocity = new Vector3(newXVelocity, newYVelocity, rigidbody.velocity.z);

			if (theRandomGeneratorScript.GetIsCastleLoaded()) {
				// In the castle Sam is only kept at least 1.25 units ahead of the player, with no
				// upper limit.
				if (transform.position.x < thePlayerScript.transform.position.x + 1.25f) {
			        transform.position = new Vector3(thePlayerScript.transform.position.x+1.25f, transform.position.y, transform.position.z);
				}
			} else {
			//always keep sam within a certain range of the player (playerpos + idealoffset and playerpos + maxoffset)
		    if (!IsFacingRight() && transform.position.x < thePlayerScript.transform.position.x + idealOffset.x + 2f) {
			        // Facing left, the lower bound sits 2 units further ahead, at player x + 17
			        // with the default offsets.
			        transform.position = new Vector3(thePlayerScript.transform.position.x+idealOffset.x + 2f, transform.position.y, transform.position.z);
			}
	        else if (transform.position.x < thePlayerScript.transform.position.x + idealOffset.x) {
		        transform.position = new Vector3(thePlayerScript.transform.position.x+idealOffset.x, transform.position.y, transform.position.z);
	        }
			else if (transform.position.x > thePlayerScript.transform.position.x + maxOffset.x) {
				// Reaching the far edge completes a pending run-off by arming grenades, or
				// otherwise promotes nextAction to currentAction, before Sam is pulled back to
				// player x + 33.
				if (nextAction == (int)samAIEnum.RUN_OFF_SCREEN)
				{
					SetGrenadesEnabled();
				}
				else {
					currentAction = nextAction;
					nextAction = (int)samAIEnum.NONE;
				}
				transform.position = new Vector3(thePlayerScript.transform.position.x+maxOffset.x, transform.position.y, transform.position.z);
			}
			}
			
			//error: sam fell
	        if (transform.position.y < -30.0f) {
				Debug.LogError("Sam fell too far down, warping him up");
		        // Warps Sam to the far edge of his range, at the player's height.
		        transform.position = new Vector3(thePlayerScript.transform.position.x+maxOffset.x, thePlayerScript.transform.position.y, transform.position.z);
			}
			
			//nudge sam up slightly while his jump meter is active on the ground, this helps him leave the ground
			if (isOnGround > 0 && jumpMeter > 0)
			{
				// The nudge repeats every update while isOnGround counts a contact and the meter
				// has not drained.
				transform.position =  new Vector3(transform.position.x, transform.position.y + 0.175f, transform.position.z); 
			}

			// For example, Sam at 18 with a player maximum of 30 gives 0.6.
			speedFraction = rigidbody.velocity.x/thePlayerScript.GetForwardSpeedMax();
			
			ComputeAnimations();			
		}
	}
	
	public override void ResetObject () 
	{
		base.ResetObject();
		
		isDead = false;
		health = maxHealth;
		isOnGround = 0;
		speedFraction = 0;
		currentAction = (int)samAIEnum.ATTACK;
		nextAction = (int)samAIEnum.NONE;
		bombTimer = 0.0f;
		runRight = true;
		
		// Plays the right-running pose so a reused Sam never starts facing left.
		SetFacingRight();
		
		ResetBombTimer();
		ResetGrenadeTimer();
		
		// Bombs are on whenever the controller gives a positive bomb spawn time; grenades stay off
		// until a run-off completes in SamUpdate.
		bombsEnabled = theObjectsControllerScript.GetMaxSamBombSpawnTime() > 0;
		grenadesEnabled = false;
		
		// The launcher mesh is shown again only by SetGrenadesEnabled.
		missileLauncherObj.renderer.enabled = false;
	}

    public void Activate()
    {
        gameObject.active =true;

        // Spawns at the far edge of the follow range, 5 units above the controller's spawn height.
        transform.position = new Vector3(thePlayerScript.transform.position.x+maxOffset.x, theObjectsControllerScript.GetSpawnHeight()+5, 0);
        
        ResetObject();
		
		//start deactivated
		if (samSquibsObj)
		{
			samSquibsObj.transform.position = new Vector3(-150, -20, 0);
			
			samSquibsObj.animation.Stop();
		}

        // The collision ignores for Puntable objects are set again on each activation.
        SetupCollision();
    }
	
	public void Deactivate() 
	{
		// Parks Sam off screen before hiding him.
		transform.position = new Vector3(-30, 10, 0);
		
		gameObject.active = false;
	}
	
	private void ComputeAnimations () {

		//this function handles additional animation styling
		//ground/air anims
		//grenade armed pose
		//overriding character anim

        //limb animations
		if (animation) {
            // With ground contact a run clip is chosen, healthy or damaged; in the air the jump
            // clip is used.
            if (isOnGround > 0) {
                if (IsFacingRight()) {
					if (health > 0) {
						animation.CrossFade("sam_run_right", 0.25f);
					}
					else {
						animation.CrossFade("sam_run_right_damaged", 0.2f);
					}
				}
				else {   
					if (health > 0) {
						animation.CrossFade("sam_run_right", 0.25f);
					}
					else {
						animation.CrossFade("sam_run_right_damaged", 0.2f);
					}
				}
			}
			else {   
				animation.CrossFade("sam_jump", 0.2f);
			}
			
			if (grenadesEnabled) {
				//'holding' pose
				if (!animation.IsPlaying("sam_holding_weapon_in_left_hand")) {
					// The holding pose blends on layer 1 and loops while grenades are enabled;
					// once they are cleared, its wrap mode switches to play once, so it finishes
					// and stops.
					animation.Blend("sam_holding_weapon_in_left_hand");
					animation["sam_holding_weapon_in_left_hand"].wrapMode = WrapMode.Loop;
				}
			}
			else {
				if (animation.IsPlaying("sam_holding_weapon_in_left_hand")){
					animation["sam_holding_weapon_in_left_hand"].wrapMode = WrapMode.Once;
				}
			}
			
			if ((animation["sam_run_right"] != null) && animation.IsPlaying("sam_run_right")) {
		        // Playback speed follows speedFraction but never drops below normal: 0.6 gives
		        // 2.7× on the healthy run, and the left run clip gets a negative speed, so it
		        // plays backwards.
		        animation["sam_run_right"].speed = Mathf.Clamp(speedFraction*4.5f, 1.0f, 4.5f); 
			}
			else if ((animation["sam_run_right_damaged"] != null) && animation.IsPlaying("sam_run_right_damaged")) {
		        animation["sam_run_right_damaged"].speed = Mathf.Clamp(speedFraction*4.0f, 1.0f, 4.0f); 
			}
			else if ((animation["sam_run_left"] != null) && animation.IsPlaying("sam_run_left")) {
		        animation["sam_run_left"].speed = -Mathf.Clamp(speedFraction*4.5f, 1.0f, 4.5f); 
			}
			else if ((animation["sam_run_left_damaged"] != null) && animation.IsPlaying("sam_run_left_damaged")) {
		        animation["sam_run_left_damaged"].speed = Mathf.Clamp(speedFraction*4.0f, 1.0f, 4.0f); 
			}
		}
	}
	
	void StartGrenadeLaunch() {
		//if sam is not already throwing a bomb or in the process of throwing one
		if (theObjectsControllerScript.IsSafeToFireGrenade() && !animation.IsPlaying("sam_throw_bomb")) {
        	// The fire-weapon blend starts 0.1 s later; EquipBomb checks for this pending Invoke
        	// so a bomb throw does not overlap it.
        	Invoke("GrenadeLaunchWindup", 0.1f);	
			
			//play sound
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_SHOCKED, true);
		}
	}
		
	void GrenadeLaunchWindup() {
		animation.Blend("sam_fire_weapon", 1.0f, 0.0f);
	}
	
	void LaunchMissileFromSam() {
		theObjectsControllerScript.LaunchGrenadeFromSam();
		
		//play sound
		mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_LAUNCH_MISSILE, true);
    }
	
	void EquipBomb() {

		//if he is not in the process of throwing a different bomb
		if (!IsInvoking("GrenadeLaunchWindup") && !animation.IsPlaying("sam_fire_weapon") && theObjectsControllerScript.GiveSamABomb()) {
			Invoke("BombThrowWindup", 0.75f);
			
			//play sound
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_EQUIP_BOMB, true);
		}
	}
	
	void BombThrowWindup() {
		animation.Blend("sam_throw_bomb", 1.0f, 0.0f);
	}
	
	void BombThrowRelease() {
		theObjectsControllerScript.ReleaseBombFromSam();
	}
	
	void SetNextAction(int action) {
		// Any call clears currentAction; only RUN_OFF_SCREEN and ATTACK are kept as nextAction,
		// and the facing values change nothing else.
		currentAction = (int)samAIEnum.NONE;
		
		if (action == (int)samAIEnum.FACE_RIGHT) {
		}
		else if (action == (int)samAIEnum.FACE_LEFT) {
		}
		else if (action == (int)samAIEnum.RUN_OFF_SCREEN)
		{
			nextAction = action;
		}
		else if (action == (int)samAIEnum.ATTACK) {
			nextAction = action;
		}
	}
	
	void SetGrenadesEnabled() {
		currentAction = (int)samAIEnum.ATTACK;
		nextAction = (int)samAIEnum.NONE;
		
		// Grenades only turn on when the controller's grenade spawn time is positive, and only
		// then is the launcher shown.
		grenadesEnabled = theObjectsControllerScript.GetMaxSamGrenadeSpawnTime() > 0;
		
		if (grenadesEnabled && missileLauncherObj && missileLauncherObj.renderer) {
			missileLauncherObj.renderer.enabled = true;
		}
	}
	
	void SetFacingLeft() 
	{
		// Also drops any pending action.
		nextAction = (int)samAIEnum.NONE;
		
		runRight = false;
		animation.Play("sam_set_running_left");
	}

	void SetFacingRight()
	{
		runRight = true;
		animation.Play("sam_set_running_right");
	}
	
	public void MakeSamJump() {
		// Refills the meter, which SamUpdate turns into upward velocity.
		jumpMeter = jumpMeterMax;
	}
	
	public void SamHitObstacle() {
		//attempt to continue running forward in last known direction
		if (isOnGround == 0) 
		{
			// In the air, a hit restarts the run clip for the current facing before the jump.
			if (IsFacingRight()) {
				animation.CrossFade("sam_run_right", 0.1f);
			}
			else {
				animation.CrossFade("sam_run_left", 0.1f);
			}
		}
		
		MakeSamJump();
	}
	
	void PlayUhOhSound() {
		//play sound
		mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_UH_OH, true);
	}
	
	public void DamageSam() {
		// Hits count only while the head is being rendered by a camera.
		if (headObj.renderer.isVisible)
		{
			//play sound
			mainScript.PlayThisSound((int)AudioManager.audioIndex.DEATH_SAM, true);
			thePlayerScript.AddSamPoints(100, transform.position);

			// Health changes only in the SAM_CHUNKS scoring mode; other modes still get the sound
			// and the 100 points.
			if (theHudScript.GetCurrentScoringType() == (int)HUD_SS.scoringTypeEnum.SAM_CHUNKS)
			{
				// With maxHealth at 5, hits take it to 4, then 3, which sends Sam off screen, then
				// 2, 1 and 0, which loads the castle unless it is already loaded.
				health--;

				if (health <= 0)
				{
					health = 0;

					if (!theRandomGeneratorScript.GetIsCastleLoaded()) {
						Invoke("PlayUhOhSound", 1.0f);
					
						//load castle level
						theRandomGeneratorScript.LoadCastle();
					}
				}
				else {
					animation.CrossFade("sam_damaged", 0.1f);
					
					if (health == 3)
					{
						SetNextAction((int)samAIEnum.RUN_OFF_SCREEN);
					}
				}
				
				theHudScript.AnimateObjectiveCounter();
			}
		}
	}
	
	void KillSam(){
		// With isDead set, SamUpdate no longer moves Sam.
		isDead = true;
		thePlayerScript.IncrementNumTimesSamChunked();
		thePlayerScript.StartLevelEnd(5.0f);
		
		if (samSquibsObj)
		{
			// The squibs leave their parking spot and move to Sam's position for the explosion.
			samSquibsObj.transform.position = transform.position;
		
			samSquibsObj.animation.Play("sam_explode");
			
			if (starFX != null && starFX.particleEmitter != null)
			{
				starFX.particleEmitter.Emit();
			}
			
			if (starSmallFX != null && starSmallFX.particleEmitter != null)
			{
				starSmallFX.particleEmitter.Emit();
			}
		}
		
		mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_EXPLODE, true);
		// The death bark plays 1.75 s after the explosion sound.
		Invoke("PlayDeathBark", 1.75f);
		
		Deactivate();
	}
	
    void PlayStartBark() {
		//play sound
		float randVal = Random.value;
		// Random.value splits into four equal bands, one for each voice line.
		if (randVal > 0.75f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_START_GAME_A, true);
		}
		else if (randVal > 0.5f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_START_GAME_B, true);
		}
		else if (randVal > 0.25f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_START_GAME_C, true);
		}
		else {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_START_GAME_D, true);
		}
	}

    void PlayDeathBark() {
		//play sound
		float randVal = Random.value;
		if (randVal > 0.75f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_DEATH_A, true);
		}
		else if (randVal > 0.5f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_DEATH_B, true);
		}
		else if (randVal > 0.25f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_DEATH_C, true);
		}
		else {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_DEATH_D, true);
		}
	}

	public void PlayTaunt() {
		//play sound
		float randVal = Random.value;
		if (randVal > 0.75f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_TAUNT_A, true);
		}
		else if (randVal > 0.50f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_TAUNT_B, true);
		}
		else if (randVal > 0.25f) {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_TAUNT_C, true);
		}
		else {
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_TAUNT_D, true);
		}
	}

    /// <summary>
    /// Started by player contact, the sequence runs only when the player reports no happy-ending
    /// slow motion active; after 0.7 s it ends the level, kills Sam, explodes the player and shakes
    /// the camera.
    /// </summary>
    IEnumerator EndLevel()
	{
		//check slow mo
		if (!thePlayerScript.IsHappyEndingSlowMoActive())
		{
			thePlayerScript.StartCoroutine(thePlayerScript.StartHappyEnding());

			yield return new WaitForSeconds(0.7f);
			
			thePlayerScript.StartLevelEnd(3.0f);
			
			KillSam();
			
			thePlayerScript.MakePlayerExplode(false, (int)SegmentScript_SS.stepTypeEnum.FINAL_STEP);
			
			thePlayerScript.MakeSquibsExplode();
			
			//play sound
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SAM_EATEN, true);

			theCameraScript.SetCameraShake(1.0f, 0.8f);

		}
	}
	
	private void SetupCollision() {
		
		//Add collision to list of objects I don't want to react to
		if (collider) {
	        // Only Puntable objects found at this moment are ignored.
	        GameObject[] theArray = GameObject.FindGameObjectsWithTag("Puntable");	
			
			foreach(GameObject child in theArray) 
			{
				if (child.collider) {
					Physics.IgnoreCollision(child.collider, collider);
				}
			}
        }
	}
	
	//collision wouldve worked fine but player is often trigger to help ease collision
	void OnTriggerEnter(Collider other) {
		// Player contact ends the level; terrain raises the ground count.
		if (other.tag == "PlayerCollision")
		{
			StartCoroutine(EndLevel());
		}
		else if (other.tag == "Terrain")
		{
			isOnGround++;
		}
		
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag == "Terrain")
		{
			isOnGround--;
			
			// Floored at 0 so an exit without a matching enter cannot push the count negative.
			if (isOnGround < 0)
			{
				isOnGround = 0;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Player")
		{
			StartCoroutine(EndLevel());
		}
		else if (collision.gameObject.tag == "Terrain")
		{
			isOnGround++;	
		}
		else if (collision.gameObject.tag == "TerrainPreGap" || collision.gameObject.tag == "TerrainDeath")
		{
			// Pre-gap and deadly terrain make Sam jump on contact.
			MakeSamJump();
		}
	}
	
	void OnCollisionStay(Collision collision) {
		// While touching terrain, Sam jumps if his position is more than 1 unit below that terrain
		// object's position.
		if (collision.gameObject.tag == "Terrain")
		{
			//if bottom of sam hits the center, just jump
			if (transform.position.y < collision.gameObject.transform.position.y - 1.0f) {
				MakeSamJump();
			}
		}
	}
	
    void OnCollisionExit(Collision collision) {
		if (collision.gameObject.tag == "Terrain")
		{
			isOnGround--;
			
			if (isOnGround < 0)
			{
				isOnGround = 0;
			}
		}
    }
}
