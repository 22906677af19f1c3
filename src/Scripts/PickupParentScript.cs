/*
 * Pickup base: the first player contact sets isPickedUp and calls PlaySound, then OnPickedUp;
 * ResetObject clears the flag.
 */
using UnityEngine;

public class PickupParentScript : BaseObjectScript
{
	public bool isPickedUp = false;
	public float myPointVal = 1;
	
	public virtual void PlaySound()
	{
	}
	
	protected virtual void OnPickedUp()
	{
	}
	
	protected virtual void TriggerEnteredTerrain()
	{
	}
	
	public override void ResetObject()
	{
		isPickedUp = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The flag blocks a second pickup until reset.
		if(other.tag == "PlayerCollision" && !isPickedUp)
		{
			isPickedUp = true;
			PlaySound();
			OnPickedUp();
		}
		else if(other.tag == "Terrain")
		{
			TriggerEnteredTerrain();
		}
	}
}
