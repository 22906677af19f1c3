/*
 * Handles a pickup whose integer type picks both its spark color and the effect it grants. SetType
 * stores the type and then shows exactly one matching spark renderer. OnPickedUp applies that
 * type's effect, shows floating text near the player and increments the pickup counter.
 * PickupUpdate moves the pickup along x, tied to the player's speed.
 */
using UnityEngine;

public class PickupScript_SS : PickupParentScript {
	
	public GameObject sparkObjRed;
	public GameObject sparkObjGreen;
	public GameObject sparkObjBlue;
	public GameObject sparkObjYellow;
	
	public int type;
	
	// FX stuff
	public int numPlayerTouches;

	
	//***************************************************
	public void PickupUpdate()
	{
		
		
		// The pickup moves at 35% of the player's x velocity, with a floor of 5 units/s. For
		// example, a velocity of 20 gives 7 units/s, while 10 gives 3.5, which is raised to 5.
		float xAmount = BaseObjectScript.thePlayerScript.rigidbody.velocity.x * 0.35f * Time.deltaTime;
		
			if (xAmount < 5 * Time.deltaTime) {
				xAmount = 5 * Time.deltaTime; 
			}
			
			
			transform.position = new Vector3(transform.position.x + xAmount, transform.position.y, transform.position.z);

	}
	//***************************************************
	private void MyDestructor()
	{
	}
	//***************************************************
	public override void PlaySound()
	{
		BaseObjectScript.mainScript.PlayThisSound(0, true);
	}
	//***************************************************
	public override void ResetObject()
	{
		base.ResetObject();
		numPlayerTouches = 0;
		// The type returns to 0 here, but the sparks are not recolored until SetType is called.
		type = 0;
	}
	//***************************************************
	public void SetType (int newType)
	{
		type = newType;
		SetPickupColor();
	}
	//***************************************************
	private void SetPickupColor()
	{
		// If any of the four spark objects lacks a renderer, nothing is changed.
		if ( sparkObjRed.renderer && sparkObjGreen.renderer && sparkObjBlue.renderer && sparkObjYellow.renderer) {
			
			
			// All sparks are hidden first so that only one remains visible.
			sparkObjRed.renderer.enabled = false;
			sparkObjGreen.renderer.enabled = false;
			sparkObjBlue.renderer.enabled = false;
			sparkObjYellow.renderer.enabled = false;
			
			if (type == 0) {
				sparkObjYellow.renderer.enabled = true;	
			}
			else if (type == 1 || type == 2) { // green combo
				sparkObjGreen.renderer.enabled = true;	
			}
			else if (type == 3) { // blue rage reset
				sparkObjBlue.renderer.enabled = true;	
			}
			else if (type == 4) { // red slowdown
				sparkObjRed.renderer.enabled = true;	
			}
			else { // default to yellow
				
				// Any type outside 0 to 4 logs an error and shows yellow.
				Debug.LogError("Pickup defaulting to yellow background because the correct type couldn't be found", gameObject);
				sparkObjYellow.renderer.enabled = true;	
			}
				
		}
	}
	//***************************************************
	private Vector2 GetFloatingTextPos()
	{
			Vector3 worldTextPos = new Vector3(BaseObjectScript.thePlayerScript.transform.position.x, BaseObjectScript.thePlayerScript.transform.position.y, 0);
			Vector3 tempPos = BaseObjectScript.theCameraScript.camGameObj.camera.WorldToScreenPoint(worldTextPos);
			// The integer Random.Range excludes its max, so the text shifts left by 1 to 50 pixels
			// from the player's screen position.
			return new Vector2(tempPos.x + Random.Range(-50, 0), tempPos.y);
	}
	//***************************************************
	protected override void OnPickedUp()
	{
			
			if (type == 0) {
				
				// Type 0 adds myPointVal as health, truncated to an int.
				BaseObjectScript.thePlayerScript.AddHealth((int)myPointVal);
				BaseObjectScript.theHudScript.AddFloatingText("1-Up", GetFloatingTextPos(), true);
				
			}
			else if (type == 1 || type == 2) { // combo
				
				// Types 1 and 2 share the same combo effect.
				BaseObjectScript.thePlayerScript.IncreaseNumCombos(5);
				BaseObjectScript.theHudScript.AddFloatingText("Combo Up!", GetFloatingTextPos(), true);
			}
			else if (type == 3) { // rage reset
				
				BaseObjectScript.thePlayerScript.SetRageTime(0f);
				BaseObjectScript.theHudScript.AddFloatingText("Rageless", GetFloatingTextPos(), true);
			}
			else if (type == 4) { 
				
				BaseObjectScript.thePlayerScript.Pickup_SlowDown();
				BaseObjectScript.theHudScript.AddFloatingText("Slow", GetFloatingTextPos(), true);
			}
		
			
			// The counter is incremented for every type, including unmatched ones that grant no
			// effect.
			BaseObjectScript.thePlayerScript.IncrementPickupCounter();
	}
	//***************************************************
}
