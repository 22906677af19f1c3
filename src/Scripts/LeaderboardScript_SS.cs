/*
 * Logs a level's score and hands it to the HUD script under "level" plus the level number.
 */
using UnityEngine;

public class LeaderboardScript_SS : BaseObjectScript
{
	public void SubmitHighScore(int levelNum, int score)
	{
		Debug.Log("Leaderboard level " + levelNum + ": " + score);
		
		BaseObjectScript.theHudScript.OF_SubmitHighScore(score, "level" + levelNum);
	}
}
