/*
 * Moves a chest pickup rightward each frame and lifts it while it overlaps terrain. Once it is
 * picked up, it chases the player at a faster clamped speed until a flight timer runs out.
 * Entering terrain raises an overlap counter, and leaving terrain lowers it. ResetObject clears
 * this state and leaves the chest inactive, and Update moves it only while it is active.
 */
using UnityEngine;

public class ChestPickupScript_LC : PickupScript_SS {
	
	public float autoMoveSpeed;
	
	// fly forward timer
	private float flyForwardTimer;
	
	private int isInTerrain;
	
	// anim
	private Animation myAnim;
	
	//***************************************************
	protected override void Start()
	{
		base.Start();
		
		// When the emitter is set to emit continuously, fire a single burst and then switch
		// continuous emission off.
		if ( particleEmitter && particleEmitter.emit) {
			particleEmitter.Emit();
			particleEmitter.emit = false;
		}
		
		myAnim = gameObject.GetComponentInChildren<Animation>();
	}
	//***************************************************
	private void Update()
	{		
		if ( gameObject.active ) {
			AutoMove();
		}
		
	}
	//***************************************************
	public override void ResetObject()
	{
		gameObject.active = true;
		base.ResetObject();
		
		
		flyForwardTimer = 0;
		isInTerrain = 0;
		numPlayerTouches = 0;	
		
		SetAnimSpeed();
		
		// Reset always finishes with the chest inactive, so Update will not move it until it is
		// activated again.
		DeactivateChest ();
	}
	//***************************************************
	private void DeactivateChest()
	{
		gameObject.active = false;
	}
	//***************************************************
	public override void PlaySound()
	{
	}
	//***************************************************
	private void AutoMove()
	{
		// raise up to get over terrain
		float raiseAmount = 0;
		if (isInTerrain > 0) {
			// The lift is 0.075 units per frame and is not scaled by Time.deltaTime, so it applies
			// while at least one terrain overlap is counted.
			raiseAmount = 1.5f * 0.05f;
		}
		
		if (!isPickedUp) {
			transform.position = new Vector3(transform.position.x + autoMoveSpeed * Time.deltaTime, transform.position.y + raiseAmount, transform.position.z);
		}
		else { // fly after player
			
			// Example: a minimum forward speed of 20 gives 25 units/s, while 4 gives 5, which the
			// clamp raises to 10; the speed never exceeds 60.
			float chaseSpeed = (BaseObjectScript.thePlayerScript.GetForwardSpeedMin() * 1.25f);
			chaseSpeed = Mathf.Clamp(chaseSpeed, 10, 60f);
			
			transform.position = new Vector3(transform.position.x + Time.deltaTime * chaseSpeed, transform.position.y + 0.002f + raiseAmount, transform.position.z);
			flyForwardTimer -= Time.deltaTime;
			
			if (flyForwardTimer < 0) {
				// When the timer drops below zero, the chest goes back to plain autoMoveSpeed
				// drift.
				isPickedUp = false;
			}
		}

	}
	//***************************************************
	protected override void OnPickedUp()
	{
			if ( BaseObjectScript.thePlayerScript.GetBoostTime() > 0 ) {
				// A pickup during boost counts as two touches.
				numPlayerTouches += 2;
			}
			else {
				numPlayerTouches += 1;
			}
		
			
			// The timer is added to rather than set, so each repeat pickup extends the chase by 2
			// to 2.25 seconds.
			flyForwardTimer += Random.Range(2, 2.25f);
			SetAnimSpeed();
	}
	//***************************************************
	private void SetAnimSpeed()
	{
	}
	//***************************************************
	protected override void TriggerEnteredTerrain()
	{
		isInTerrain++;
	}
	//***************************************************
	private void OnTriggerExit( Collider other )
	{
		if (other.tag == "Terrain" ) {
			isInTerrain--;
			// Clamp at zero so that unmatched exits cannot push the count negative.
			if (isInTerrain < 0) {
				isInTerrain = 0;
			}
		}
			
	}
	
}
