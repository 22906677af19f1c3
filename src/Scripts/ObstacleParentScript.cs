/*
 * Obstacle base: a player contact breaks it, which disables its collider and every child renderer,
 * then calls the PlaySound and OnBreak hooks. ResetObject enables them again so the obstacle can
 * be reused.
 */
using UnityEngine;

public class ObstacleParentScript : BaseObjectScript
{
	public int damage = 1;
	public int myPointVal = 10;
	
	private bool isBroken = false;
	
	public bool GetIsBroken()
	{
		return isBroken;
	}
	
	public void BreakMe(bool dealDamage)
	{
		// Later breaks are ignored, so the hooks run once until ResetObject.
		if(isBroken)
		{
			return;
		}
		
		isBroken = true;
		collider.enabled = false;
		
		foreach(Renderer obstacleRenderer in GetComponentsInChildren<Renderer>())
		{
			obstacleRenderer.enabled = false;
		}
		
		PlaySound();
		OnBreak(dealDamage);
	}
	
	public virtual void PlaySound()
	{
	}
	
	public virtual void OnBreak(bool dealDamage)
	{
	}
	
	public override void ResetObject()
	{
		isBroken = false;
		collider.enabled = true;
		
		foreach(Renderer obstacleRenderer in GetComponentsInChildren<Renderer>())
		{
			obstacleRenderer.enabled = true;
		}
	}
	
	// smashed for points while the player boosts, hurts him otherwise
	void OnTriggerEnter(Collider other)
	{
		// An incapacitated player passes through without breaking it.
		if(other.tag == "PlayerCollision" && !BaseObjectScript.thePlayerScript.IsIncapacitated())
		{
			// dealDamage is true when boost time is zero or less: boost 0 gives true, boost 0.5
			// gives false.
			BreakMe(BaseObjectScript.thePlayerScript.GetBoostTime() <= 0);
		}
	}
}
