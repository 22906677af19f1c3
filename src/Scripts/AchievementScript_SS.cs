/*
 * Records each awarded achievement in PlayerPrefs under "achievement" plus its id, then logs it
 * and passes the id to the HUD script.
 */
using UnityEngine;

public class AchievementScript_SS : BaseObjectScript
{
	// each achievement (0 - 22) is awarded once and kept
	public void AwardAchievement(int id)
	{
		// Any nonzero stored value counts as awarded, so a repeated call returns before logging.
		if(PlayerPrefs.GetInt("achievement" + id) != 0)
		{
			return;
		}
		
		PlayerPrefs.SetInt("achievement" + id, 1);
		Debug.Log("Achievement unlocked: " + id);
		
		BaseObjectScript.theHudScript.OF_UnlockAchievement(id);
	}
}
