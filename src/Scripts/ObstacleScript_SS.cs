/*
 * Shows the desert or jungle mesh and material on reset, following the HUD's theme. It plays a hit
 * sound and, when the obstacle breaks, can pass damage to the player. Rocks also award smash
 * points.
 */
using UnityEngine;

public class ObstacleScript_SS : ObstacleParentScript {

	public GameObject desertMesh;
	public GameObject jungleMesh;
	public Material desertMat;
	public Material jungleMat;

	public bool isRock = true; // rock has different sounds and scoring than other obstacles
	
	
	public override void ResetObject()
	{
		base.ResetObject();
		
			// The theme swap happens only when all four references are set; otherwise the meshes
			// and material are left as the base reset leaves them.
			if (desertMesh != null && jungleMesh != null && desertMat != null && jungleMat != null) {
				if (BaseObjectScript.theHudScript.IsJungleThemeActive()) {
		        	desertMesh.renderer.enabled = false;
		        	jungleMesh.renderer.enabled = true;
		        	renderer.material = jungleMat;
		       }
		       else {
		        	desertMesh.renderer.enabled = true;
		        	jungleMesh.renderer.enabled = false;
		       		renderer.material = desertMat;
		       }
		       
		    }
	}
	
	// call derived class sound functions here because of differing sounds
	public override void PlaySound()
	{
		if (isRock) {
			BaseObjectScript.mainScript.PlayThisSound(11, true);
		}
		else if (!BaseObjectScript.thePlayerScript.IsCastleHit()) {
				
			// A non-rock obstacle plays no sound while the player reports a castle hit.
			BaseObjectScript.mainScript.PlayThisSound(5, true);
		}
	
	}
	
	public override void OnBreak(bool dealDamage)
	{
		
		if (dealDamage) {
			
			// BroadcastMessage calls OnObstacleHit with the damage on the player object and on its
			// children.
			BaseObjectScript.thePlayerScript.BroadcastMessage("OnObstacleHit", damage);
		}
		
		
			if (isRock) {
				BaseObjectScript.thePlayerScript.AddSmashPoints( myPointVal, transform.position );
	
				// A rock counts toward the objective only under smash scoring.
				if (BaseObjectScript.theHudScript.GetCurrentScoringType() == (int)ScoringType.SmashScoring) {
					BaseObjectScript.thePlayerScript.IncrementObjectiveCounter();
				}
					
			}
			

	}	
	
	public void MissileHitMe()
	{
		if (isRock) {
			// Missiles break only rocks, and they pass no damage to the player.
			BreakMe(false);
		}
		
	}
	
}
