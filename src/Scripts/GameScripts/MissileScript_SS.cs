/*
 * Runs one pooled missile that flies along x, reacts to what it touches, and deactivates itself
 * when it explodes or drifts out of a window around the player. A controller picks the next type
 * with SetNextMissileType, then starts the missile with Launch, or with AttachToSam followed later
 * by LaunchFromSam, and calls MissileUpdate every frame. Types 0 and 1 slow down and damage a
 * player who is not boosting. A boosting touch makes type 0 explode and turns type 1 into type 2.
 * Type 2 speeds up and explodes on Sam, on unbroken obstacles or on terrain.
 */
using UnityEngine;

public class MissileScript_SS : BaseObjectScript 
{
	public bool playSound = true;
	public bool emitTailParticles = true;
	public bool emitExplosionParticles = true;
	private bool explosionUsesPlayerVelocityX = true;
	private float playerVelocityPercent = 0.95f;
	private float velocity = 0.0f;
	
	private int newMissileType;
	private int missileType;
	
	public GameObject meshA_red;
	public GameObject meshB_greenL;
	public GameObject meshC_greenR;
	public GameObject smokeFXObj_left;
	public GameObject smokeFXObj_right;
	
	public GameObject explosionFXObj;
	
	private float acceleration = 10.0f;

	private int numPlayerTouches;
	/// <summary>
	/// Counts the terrain triggers the missile overlaps right now, so while it sits inside two
	/// colliders, leaving one of them still reads as in terrain.
	/// </summary>
	private int isInTerrain;
	
	/// <summary>
	/// Static, so all missiles share the rotation and scale captured by whichever Start ran last;
	/// LaunchFromSam restores them after the missile was parented.
	/// </summary>
	private static Quaternion originalRotation;
	private static Vector3 originalScale;
	
	
	protected override void Start()
	{
		base.Start ();
		
		originalRotation = transform.rotation;
		originalScale = transform.localScale;
		
		Deactivate();
	}
	
	public void MissileUpdate()
	{
		// Only free missiles move here; a missile parented to Sam's marker rides along with its
		// parent instead.
		if (gameObject.active && transform.parent == null)
		{
			var heightAdjust = 0.0f;
			
			// Inside terrain a type 2 missile explodes, and any other type is lifted 0.5 units
			// each frame until it leaves. Explode deactivates the missile, but the rest of this
			// pass still moves it.
			if (isInTerrain > 0)
			{
				if (missileType == 2)
				{
					Explode();
				}
				else
				{
					heightAdjust = 0.5f;
				}
			}
			
			if (missileType == 0 || missileType == 1)
			{
				velocity -= acceleration * Time.deltaTime;
			}
			else if (missileType == 2)
			{
				velocity += acceleration * Time.deltaTime;
			}
		
			// If the player's minimum forward speed is 1.5, a type 0 or 1 missile still moving
			// forward is flipped to -4.
			if (thePlayerScript.GetForwardSpeedMin() < 2.0f && velocity > 0.0f && missileType != 2)
			{
				velocity = -4.0f;
			}
			
			transform.position = new Vector3(transform.position.x + velocity*Time.deltaTime, 
												transform.position.y + heightAdjust, 
												0);
		
			// With the player at x = 100, the missile is recycled below x = 80 or above x = 135,
			// so the controller's spawn point at player + 30 lies inside this window.
			if (transform.position.x < thePlayerScript.transform.position.x-20.0f ||
				transform.position.x > thePlayerScript.transform.position.x+35.0f)
			{
				Deactivate();
			}	
		}
	}
	
	/// <summary>
	/// With a forward speed of 20, velocity starts at 9; with an acceleration of 12, it reaches 0
	/// after 0.75 s and then turns negative.
	/// </summary>
	public void Launch(Vector3 pos)
	{
		ResetObject();
		
		velocity = thePlayerScript.GetForwardSpeedMin() * 0.45f;
		acceleration = Random.Range(10.0f, 15.0f);
		
		transform.position = new Vector3(pos.x, pos.y, 0);
	}
	
	/// <summary>
	/// Does not call ResetObject, so the type and color come from the earlier AttachToSam call.
	/// </summary>
	public void LaunchFromSam()
	{
		animation.Play("missile_kicked");
		rigidbody.detectCollisions = true;
		
		transform.parent = null;
		transform.rotation = originalRotation;
		transform.localScale = originalScale;
		
		velocity = thePlayerScript.GetForwardSpeedMin() * 0.40f;
		acceleration = Random.Range(15.0f, 20.0f);
	}
	
	public void AttachToSam (Transform theTransform)
	{
		ResetObject();
		animation.Play("missile_idle_tiny");
		// Collisions stay off while the missile is carried, so it triggers nothing until
		// LaunchFromSam turns them back on.
		rigidbody.detectCollisions = false;
		
		transform.position = theTransform.position;
		transform.parent = theTransform;		
	}
	
	public void SetNextMissileType(int type)
	{
		newMissileType = type;
		// Values 0 to 3 are accepted; anything else logs an error and falls back to 0.
		if (newMissileType < 0 || newMissileType > 3)
		{
			Debug.LogError ("SetNextMissileType ERROR: newMissileType out of range");
			newMissileType = 0;
		}
	}

	/// <summary>
	/// First hides all three meshes and stops both smoke emitters, then shows the mesh for the
	/// current type. Types 0 and 1 emit from the right smoke while the left smoke simulates in
	/// world space; type 2 does the reverse.
	/// </summary>
	private void SetMissileColor()
	{
		if (meshA_red.renderer && meshB_greenL.renderer && meshC_greenR.renderer)
		{
			meshA_red.renderer.enabled = false;
			meshB_greenL.renderer.enabled = false;
			meshC_greenR.renderer.enabled = false;

			smokeFXObj_left.particleEmitter.emit = false;
			smokeFXObj_left.particleEmitter.useWorldSpace = false;
			smokeFXObj_right.particleEmitter.emit = false;
			smokeFXObj_right.particleEmitter.useWorldSpace = false;
			
			if (missileType == 0) // RED
			{
				meshA_red.renderer.enabled = true;
				missileType = 0;
				smokeFXObj_left.particleEmitter.useWorldSpace = true;
				smokeFXObj_right.particleEmitter.emit = true;
			}
			else if (missileType == 1) //GREEN L IS THE BIG MISSILE HIT 1st
			{
				meshB_greenL.renderer.enabled = true;
				missileType = 1;
				smokeFXObj_left.particleEmitter.useWorldSpace = true;
				smokeFXObj_right.particleEmitter.emit = true;
			}
			else if (missileType == 2) //GREEN R IS THE SMALL MISSILE HIT 2nd
			{
				meshC_greenR.renderer.enabled = true;
				missileType = 2;
				smokeFXObj_left.particleEmitter.emit = true;
				smokeFXObj_right.particleEmitter.useWorldSpace = true;
				
			}
		}
	}
	
	
	public override void ResetObject()
	{
		// The missile is switched on first. The type is then taken from newMissileType before
		// SetMissileColor reads it, and newMissileType goes back to 0, so a reset with no fresh
		// SetNextMissileType gives type 0.
		gameObject.active = true;
		base.ResetObject();
		
		numPlayerTouches = 0;
		
		velocity = 0;
		isInTerrain = 0;
		
		animation.Play("missile_idle");
		missileType = newMissileType;
		SetMissileColor();
		SetNextMissileType(0);
	}
	
	private void Deactivate()
	{
		if (meshA_red.renderer && meshB_greenL.renderer && meshC_greenR.renderer)
		{
			meshA_red.renderer.enabled = false;
			meshB_greenL.renderer.enabled = false;
			meshC_greenR.renderer.enabled = false;

			smokeFXObj_left.particleEmitter.emit = false;
			smokeFXObj_right.particleEmitter.emit = false;
			
			// Only a type 2 missile wipes the particles already emitted by the left smoke.
			if (missileType == 2)
			{
				smokeFXObj_left.particleEmitter.ClearParticles();	
			}
		}

		gameObject.active = false;
	}
	
	/// <summary>
	/// Type 0 explodes. Type 1 becomes type 2 at 1.2 times the player's speed, so a speed of 20
	/// gives 24. Type 2 only has its color refreshed.
	/// </summary>
	private void MissileAttackedByPlayer()
	{
		if (missileType == 0) 
		{
			Explode();
			return;
		}
		else if (missileType == 1)
		{
			missileType = 2;
			velocity = thePlayerScript.GetForwardSpeedMin() * 1.2f;
			
			animation.Play("missile_kicked");
			
			if (playSound)
				mainScript.PlayThisSound(11, true);
		}
		
		SetMissileColor();
	}
	
	private void MissileHitPlayer()
	{
		thePlayerScript.DamagePlayer(1, -1, true);
		
		Explode();
	}
	
	private void Explode()
	{
		mainScript.PlayThisSound(10, true);
		
		// A player x velocity of 10 gives the burst a world velocity of 9.5.
		if (explosionUsesPlayerVelocityX)
			explosionFXObj.particleEmitter.worldVelocity = new Vector3(thePlayerScript.rigidbody.velocity.x*playerVelocityPercent , 0, 0);
		if (emitExplosionParticles)
			explosionFXObj.particleEmitter.Emit();
		
		Deactivate();
	}
	
	public void PlayerKamikaziedExplode()
	{
		GivePlayerPoints();
		
		Explode();
	}
	
	private void ComputeContactWithPlayer(bool dealDamage)
	{
		// While IsCastleHit is true, a touch neither damages nor scores.
		if (!thePlayerScript.IsCastleHit())
		{
			if (dealDamage)
				MissileHitPlayer();
			else 
			{
				numPlayerTouches++;
				GivePlayerPoints();
				thePlayerScript.IncrementMissilesKickedInAir();
				MissileAttackedByPlayer();
			}
		}
		
	}
	
	private void GivePlayerPoints()
	{
		// Every call adds 25 points at the missile's position.
		thePlayerScript.AddMissilePoints(25, transform.position);
		if (theHudScript.GetCurrentScoringType() == (int)ScoringType.MissileCalibrationScoring)
			thePlayerScript.IncrementObjectiveCounter();
	}
	
	private void ComputeContactWithSam()
	{
		theSamScript.DamageSam();
		
		Explode();
	}
	
	private void OnTriggerEnter(Collider other) // OTE
	{
		// A boost time of exactly 0 matches neither player branch, so the touch is ignored. The
		// two branches differ only in whether the player takes damage or kicks the missile.
		if (other.tag == "PlayerCollision" && thePlayerScript.GetBoostTime() < 0 && !thePlayerScript.IsIncapacitated())
		{
			if (missileType == 0 || missileType == 1)
			{
				ComputeContactWithPlayer(true);
			}
		}
		else if (other.tag == "PlayerCollision" && thePlayerScript.GetBoostTime() > 0 && !thePlayerScript.IsIncapacitated())
		{
			if (missileType == 0 || missileType == 1)
			{
				ComputeContactWithPlayer(false);
			}
		}
		else if (other.tag == "Sam")
		{
			if (missileType == 2)
			{
				ComputeContactWithSam();
			}
		}
		else if (other.tag == "ObstacleDamage")
		{
			if (missileType == 2)
			{
				ObstacleScript_SS os = other.GetComponent<ObstacleScript_SS>();
				if (os != null && !os.GetIsBroken())
				{
					thePlayerScript.IncrementMissileHitObstacleNum();
					GivePlayerPoints();
					Explode();
					os.MissileHitMe();
				}
			}
		}
		else if (other.tag == "Puntable")
		{
			// A puntable explodes a missile of any type, but only after the player has touched it
			// at least once.
			PuntableScript_SS ps = other.GetComponent<PuntableScript_SS>();
			if (ps != null && ps.GetNumPlayerTouches() > 0)
			{
				thePlayerScript.IncrementFrogsHitMissilesNum();
				GivePlayerPoints();
				Explode();
				ps.MissileHitMe();
			}		
		}
		else if (other.tag == "Terrain" || other.tag == "TerrainDeath")
		{
			isInTerrain ++;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Terrain" || other.tag == "TerrainDeath")
		{
			isInTerrain --;
			// Clamped so an exit without a recorded enter cannot drive the count negative.
			if (isInTerrain < 0)
				isInTerrain = 0;
		}
	}
}
