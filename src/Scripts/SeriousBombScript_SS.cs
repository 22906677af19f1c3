/*
 * Controls a bomb or grenade thrown at the player. It is either launched on its own by Launch, or
 * held by Sam through AttachToSam and released by LaunchFromSam. Update forces its horizontal
 * speed, caps forward and fall speed, and hides it once it falls behind or below the player.
 * Touching the player hurts the player unless the player is boosting, in which case white bombs
 * and green missiles are kicked toward Sam and other types explode; a kicked bomb that hits Sam
 * damages him. Deactivate parks it off screen and turns it off until ResetObject.
 */
using UnityEngine;

public class SeriousBombScript_SS : BaseObjectScript {

	public GameObject redMeshObj;
	public GameObject whiteMeshObj;
	public GameObject redGrenadeMeshObj;
	public GameObject greenGrenadeMeshObj;
	public GameObject fuseFXObj;
	public GameObject explosionFXObj;

    private float xVel;
    private int type;
	/// <summary>
	/// Kicks taken so far; each adds one point to later awards.
	/// </summary>
	private int numPlayerTouches;
	private bool kickedByPlayer;
	/// <summary>
	/// Seconds left during which the player trigger is ignored after a kick.
	/// </summary>
	private float kickedTimer;
	
	public float downForce;
	private bool explosionUsesPlayerVelocityX = true;
	private float playerVelocityPercent = 0.95f;
	private float fallSpeedMax = -17.0f;
	
	public int GetNumPlayerTouches() {
		return numPlayerTouches;
	}
	
	public bool GetIsKickedByPlayer() {
		return kickedByPlayer;
	}

    protected override void Start () {
		base.Start();
		
		Deactivate();
	}
	
	public void Update () {
		// The bomb is dropped once it is more than 10 units behind or 20 below the player.
		if (transform.position.x < thePlayerScript.transform.position.x - 10.0 || transform.position.y < thePlayerScript.transform.position.y - 20.0f) {
			//hard deactivate, with no kick
			Deactivate();
		}
		
		// Until the bomb is kicked, x velocity is held at xVel; after a kick, physics keeps the
		// kick speed.
		if (!rigidbody.isKinematic && !kickedByPlayer) {
        	rigidbody.velocity = new Vector3(xVel, rigidbody.velocity.y, rigidbody.velocity.z);
	    }
		
		//do not exceed max forward speed
		if (rigidbody.velocity.x > (thePlayerScript.GetForwardSpeedMin()*2.5f)) {
			rigidbody.velocity = new Vector3(thePlayerScript.GetForwardSpeedMin()*2.5f, rigidbody.velocity.y, rigidbody.velocity.z);
		}
		
		if (rigidbody.velocity.y < fallSpeedMax)
		{
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, fallSpeedMax, rigidbody.velocity.z);
		}
		
		if (kickedTimer > 0.0f)
		{
			kickedTimer -= Time.deltaTime;
		}
    }
	
	public void Launch(Vector3 pos) {
		ResetObject();
        transform.position = new Vector3(pos.x, pos.y, 0);
        // With a minimum of 10, xVel is 4.5 to 6.75; the integer Random.Range overloads give a y
        // speed of 10 to 19 and a whole-number torque.
        xVel = thePlayerScript.GetForwardSpeedMin()*Random.Range(0.45f,0.675f);
        rigidbody.velocity = new Vector3(xVel, Random.Range(10,20), 0);  
		rigidbody.AddRelativeTorque(Vector3.forward*Random.Range(-7000, 7000));
    }
	
	public void LaunchFromSam(){
		// Undoes AttachToSam and rebuilds the collision ignores before the throw.
		rigidbody.isKinematic = false;
		rigidbody.detectCollisions = true;
		transform.parent = null;
		transform.localScale = new Vector3(1,1,1);
		CollisionSetup();
        
		xVel = thePlayerScript.GetForwardSpeedMin()*Random.Range(0.3f,0.8f);
        rigidbody.velocity = new Vector3(xVel, Random.Range(8,20), 0);  
		rigidbody.AddRelativeTorque(Vector3.forward*Random.Range(-7000, 7000));
	}
	
	public void AttachToSam(Transform theTransform){
		ResetObject();
        // Kinematic with collisions off, the bomb rides along as a child of Sam's transform until
        // LaunchFromSam.
        rigidbody.isKinematic = true;
		rigidbody.detectCollisions = false;
        transform.position = theTransform.position;
		transform.parent = theTransform;
	}
	
	public void SetBombType(int newType) {
		type = newType;
		
		SetBombColor();
	}
	
	private void SetBombColor() {
		// All meshes are hidden first, so an unknown type leaves them all hidden.
		redMeshObj.renderer.enabled = false;
		whiteMeshObj.renderer.enabled = false;
		redGrenadeMeshObj.renderer.enabled = false;
		greenGrenadeMeshObj.renderer.enabled = false;
		
		if (type == (int)BombEnum.WHITE) {
			whiteMeshObj.renderer.enabled = true;
		}
		else if (type == (int)BombEnum.RED) {
			redMeshObj.renderer.enabled = true;
		}
		else if (type == (int)BombEnum.MISSILE_RED) {
			redGrenadeMeshObj.renderer.enabled = true;
		}
		else if (type == (int)BombEnum.MISSILE_GREEN) {
			greenGrenadeMeshObj.renderer.enabled = true;
		}
		else {
			Debug.LogError("SetBombColor failed, type is incorrect");
		}
	}
	
	public override void ResetObject () 
	{
		// The object is activated and made non-kinematic before the base reset and collision setup
		// run.
		gameObject.active = true;
        rigidbody.isKinematic = false;
		
		base.ResetObject();
		
		CollisionSetup();
        
		xVel = 0;
		// The fall cap varies by up to 12.5% either way: a controller value of -16 gives -14 to
		// -18.
		fallSpeedMax = (theObjectsControllerScript.GetMaxBombFallSpeed())*Random.Range(0.875f, 1.125f);
		kickedByPlayer = false;
		rigidbody.velocity = new Vector3(0, 0, 0);  
		
		if (constantForce) {
			constantForce.force = new Vector3(0, downForce, 0);
		}
		
		if (fuseFXObj) {
			fuseFXObj.particleEmitter.emit = true;
		}
		
		animation.Play("serious_bomb_grow");
		
		numPlayerTouches = 0;
	}
	
	private void Deactivate() {
		
		if (fuseFXObj) {
			fuseFXObj.particleEmitter.emit = false;
		}
		
        transform.position = new Vector3(-40, 20, 0);
		if (!rigidbody.isKinematic) {
			rigidbody.velocity = new Vector3(0, 0, 0);
		}  
		
		if (constantForce) {
			constantForce.force = new Vector3(0, 0, 0);
		}
		
		gameObject.active = false;
	}
	
	public void CollisionSetup() {
		//Add collision to list of objects I don't want to react to
		if (collider) {
	        // Ignores the other Puntable and SeriousBomb objects, Sam while he is active, and the
	        // player's main collider.
	        GameObject[] theArray = GameObject.FindGameObjectsWithTag("Puntable");	
			
			foreach(GameObject child in theArray) 
			{
				if (child == gameObject) {
					continue;
				}
				if (child.collider) {
					Physics.IgnoreCollision(child.collider, collider);
				}
			}
			theArray = GameObject.FindGameObjectsWithTag("SeriousBomb");	

			foreach(GameObject child in theArray) 
			{
				if (child == gameObject) {
					continue;
				}
				if (child.collider) {
					Physics.IgnoreCollision(child.collider, collider);
				}
			}
			
			if (theSamScript && theSamScript.gameObject.active && theSamScript.collider) {
				Physics.IgnoreCollision(theSamScript.collider, collider);
			}
			
			if (thePlayerScript.collider) {
				Physics.IgnoreCollision(thePlayerScript.collider, collider);
			}
        }
	}
	
	void Explode() {
		
		//play sound
		mainScript.PlayThisSound((int)AudioManager.audioIndex.SERIOUS_BOMB_HIT_PLAYER, true);
		
		if(explosionUsesPlayerVelocityX == true){
		// Particles drift at 95% of the player's x speed so the explosion keeps pace with the
		// player.
		explosionFXObj.particleEmitter.worldVelocity = new Vector3(thePlayerScript.rigidbody.velocity.x* playerVelocityPercent, 0,0);
		}
		
		explosionFXObj.particleEmitter.Emit();
		
		Deactivate();
	}
	
	private void BombHitPlayer() {
		//damage player
		thePlayerScript.DamagePlayer(1, -1, true);
		Explode();
	}
	
	
	private void BombAttackedByPlayer() {
		if (type == (int)BombEnum.WHITE || type == (int)BombEnum.MISSILE_GREEN) {
			//play sound
			mainScript.PlayThisSound((int)AudioManager.audioIndex.SERIOUS_BOMB_ATTACKED, true);
						
			//hit at a velocity such that it always goes for the sam
			float xMinVelocity = thePlayerScript.GetForwardSpeedMin();
			
			float newXVelocity;
			
			// Below half speed the kick is the full 1.9 × minimum; otherwise it is 1.7 to 1.9 ×,
			// for example 17 to 19 for a minimum of 10, which stays under the 2.5 × cap in Update.
			if (thePlayerScript.GetSpeedFraction() < 0.5f) {
				newXVelocity = xMinVelocity * 1.9f;
			}
			else {
		 		newXVelocity = Random.Range(xMinVelocity*1.7f, xMinVelocity*1.9f);
			}
			
 			float newYVelocity = Random.Range(19.0f, 25.0f);
	        rigidbody.velocity = new Vector3(newXVelocity, newYVelocity, 0);  
			rigidbody.AddRelativeTorque(Vector3.forward*Random.Range(-7000, 7000));
			
			numPlayerTouches++;
			
			//let the bomb collide with sam again
			if (theSamScript && theSamScript.gameObject.active && theSamScript.collider) {
				// Re-enables the Sam collision that CollisionSetup turned off, so OnCollisionEnter
				// can reach ComputeContactWithSam.
				Physics.IgnoreCollision(theSamScript.collider, collider, false);
			}
			
			kickedByPlayer = true;
			// One second of immunity to the player trigger stops the kicking contact from being
			// handled again.
			kickedTimer = 1.0f;
		}
		else {
			Explode();
		}
	}
	
	public void MissileHitMe() {
		//give points for this as well
		GivePlayerPoints();
		
		Explode();
	}
	
	public void PlayerKamikaziedExplode() {
		GivePlayerPoints();
		
		Explode();
	}
	
	private void ComputeContactWithPlayer() {
		
		//If player is boosting, and not impaired, kick the bomb at the sam
		if (thePlayerScript.GetBoostTime() > 0  && !thePlayerScript.IsIncapacitated()) {
			// Points are given before the kick raises numPlayerTouches, so a first kick awards 10.
			GivePlayerPoints();
			thePlayerScript.IncrementBombsKickedInAir();
			BombAttackedByPlayer();
		}
		else {
			BombHitPlayer();
		}
	}
	
	private void GivePlayerPoints() {
		//Give player 10 Points, plus one per touch
		thePlayerScript.AddBombPoints(10+numPlayerTouches, transform.position);
		
		if (theHudScript.GetCurrentScoringType() == (int)HUD_SS.scoringTypeEnum.BOMBS)
		{
			thePlayerScript.IncrementObjectiveCounter();
		}
	}
	
	private void ComputeContactWithSam() {
		// Bombs that were never kicked do nothing to Sam.
		if (kickedByPlayer) {
			
			if (type == (int)BombEnum.MISSILE_GREEN)
			{
				thePlayerScript.IncrementNumGrenadesHitSam();
			}
			
			//damage sam
			theSamScript.DamageSam();
			
			Explode();
		}
	}

	void OnTriggerEnter(Collider other) {
		// Contact is ignored during the post-kick timer or while the player is incapacitated.
		if (other.tag == "PlayerCollision" && kickedTimer <= 0.0f && !thePlayerScript.IsIncapacitated())
		{
			ComputeContactWithPlayer();
		}
	}
	
	void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Sam")
		{
			ComputeContactWithSam();
		}
        else if (collision.gameObject.tag == "TerrainDeath"){
			// Deadly terrain destroys the bomb without giving points.
			Explode();
		}
	}
}
