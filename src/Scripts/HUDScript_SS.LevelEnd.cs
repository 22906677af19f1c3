/*
 * Runs the end-of-level and pause parts of the HUD. LevelFinished runs once a level is complete.
 * It picks an unlock message code, writes progress and high-score values to PlayerPrefs, sets the
 * bonus and high-score flags, submits a leaderboard total, awards achievements, opens the
 * end-of-level menu and starts the TallyEndScreen coroutine. On each GUI pass, DisplayFinalScore
 * reads those flags and shows the score, bonus, high-score and award lines as endScreenTallyCount
 * passes each TallySection threshold. GetUnlockMessage turns the stored message code into text.
 */
using UnityEngine;

public partial class HUDScript_SS : HUDParentScript
{
	/// <summary>
	/// Draws up to three blocks: a yellow centered score and bonus block, a centered high-score
	/// line below it, and a bottom-left awards list with a red header. Each block's rect is sized
	/// with CalcSize, so it always fits the current message.
	/// </summary>
	private void DisplayFinalScore(int yVal)
	{
		GUI.contentColor = Color.white;
		GUIStyle tempStyle = LargeTextStyle;
		
		// With a scoring type of 0, nothing is drawn; only contentColor has been set to white.
		if(currentScoringType != 0)
		{
			string finalMsg = string.Empty;
			Vector2 tempVector = new Vector2(0,0);
			
			TextAnchor tempAlignment;
			
			bool showBonus = false;
			
			// This pulse value is used as the red and green parts of the "New High Score!" colour,
			// so that line flashes as buttonPulseTime changes.
			float bounce = (buttonPulseTime / 1.3f);
			
			int tempScore = tempFinalScoreCounter;
			
			// Bonus text applies only outside challenge levels, and only once the remaining
			// objective target is zero or below. LevelFinished uses the same test when it awards
			// the bonus.
			if(!IsChallengeLevelActive() && BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() <= 0)
			{
				showBonus = true;
			}
			
			if(isLargeScreen)
			{
				tempStyle = HugeBoinkTextStyle;
			}
			
			// GUIStyle is a reference type, so changing alignment changes the shared style; the
			// old value is saved here and restored after the label is drawn.
			tempAlignment = tempStyle.alignment;
			tempStyle.alignment = TextAnchor.UpperCenter;
			
			finalMsg = string.Empty;
			
			// Each section appears only once endScreenTallyCount reaches its TallySection value,
			// so the screen fills in step by step as the count rises.
			if(endScreenTallyCount >= (int)TallySection.Score)
			{
				finalMsg += "Final Score: "  + tempScore;
			}
			
			if(!IsChallengeLevelActive() && endScreenTallyCount >= (int)TallySection.PlayClickSoundStart)
			{
				if(showBonus)
				{
					finalMsg += "\nBonus: " + BaseObjectScript.thePlayerScript.GetBonusScore();
				}
				else 
				{
					finalMsg += "\nNo Bonus: ";
				}
				
				if(currentScoringType != (int)ScoringType.BeatSamScoring)
				{
					finalMsg += " (" + BaseObjectScript.thePlayerScript.GetObjectiveCounter() + "/" + BaseObjectScript.thePlayerScript.GetObjectiveTarget() + ")";
				}
			}
			
			if(isLargeScreen)
			{
				tempRect.y = Screen.height * 0.615f;
			}
			else
			{
				tempRect.y = Screen.height * 0.64f;
			}
			
			tempVector = tempStyle.CalcSize( new GUIContent(finalMsg) );
			tempRect.width = tempVector.x;
			tempRect.height = tempVector.y;
			
			// Centers the label horizontally, offset by groupPos_B.x. For example, a 300-wide
			// label on a 1024-wide screen gets x = groupPos_B.x + 362.
			tempRect.x = groupPos_B.x + (Screen.width - tempRect.width) /2;
			
			GUI.color = new Color(1, 1, 0.1f, 1);
			GUI.Label(tempRect, finalMsg, tempStyle);
			
			
			tempStyle.alignment = tempAlignment;
			
			if(endScreenTallyCount >= (int)TallySection.NewHighScoreUnlocks)
			{
				//Label 2 - HIGH SCORE
				
				if(isLargeScreen)
				{
					tempStyle = RegularButtonTextStyle;
				}
				else 
				{
					tempStyle = MediumTextStyle;
				}
				
				finalMsg = string.Empty;
				
				// LevelFinished sets these two flags. If neither is set, the message stays empty
				// and nothing visible is drawn.
				if(highScoreAchieved)
				{
					finalMsg += "New High Score!";
					GUI.color = new Color(bounce, bounce, 0.95f, 1);
				}
				else if(showOldHighScoreAtLevelEnd)
				{
					finalMsg += "High Score: " + currentLevelHighScore;
					GUI.color = new Color(0.8f, 0.8f, 0.8f, 0.9f);
				}
				
				// Moves the rect down by the height of the score block, so this line sits directly
				// beneath it.
				tempRect.y += tempRect.height * 1;
				
				tempVector = tempStyle.CalcSize( new GUIContent(finalMsg) );
				tempRect.width = tempVector.x;
				tempRect.height = tempVector.y;
				
				tempRect.x = groupPos_B.x + (Screen.width - tempRect.width) /2;
				
				GUI.Label(tempRect, finalMsg, tempStyle);
			}			
			
			if(!IsChallengeLevelActive() && endScreenTallyCount >= (int)TallySection.NoSuicide)
			{
				if(isLargeScreen)
				{
					tempStyle = RegularButtonTextStyle;
				}
				else 
				{
					tempStyle = MediumTextStyle;
				}
				
				tempAlignment = tempStyle.alignment;
				tempStyle.alignment = TextAnchor.LowerLeft;
				
				finalMsg = string.Empty;
				
				if(!playerSuicidedThisRound && endScreenTallyCount >= (int)TallySection.NoSuicide)
				{
					finalMsg += "\n  No Rage Deaths";
				}
				if(!playerWasDamagedThisRound && endScreenTallyCount >= (int)TallySection.NoDamage)
				{			
					finalMsg += "\n  No Damage Taken";
				}
				if(!playerDiedThisRound && endScreenTallyCount >= (int)TallySection.NoDeath)
				{
					finalMsg += "\n  No Complete Fails";
				}
				
				
				
				if(showBonus)
				{				
					if(endScreenTallyCount >= (int)TallySection.ObjectiveAchieved)
					{
						if(silverAchieved)
						{
							finalMsg += "\n  Perfect Bonus!  2x Bonus Score!";				
						}
						else if(bronzeAchieved)
						{
							finalMsg += "\n  Bonus Achieved";	
						}
						else
						{
							finalMsg += "\n  Bonus Achieved";	
						}
					}
					
					if(IsFullGameUnlocked() && scoreModifierIncreased && endScreenTallyCount >= 5)
					{
						finalMsg += "  Score Modifier Increased!";
					}
				}
				
				// The flag tests here ignore the tally count, which is already applied to each
				// line above.
				if(showBonus || !playerWasDamagedThisRound || !playerDiedThisRound || !playerSuicidedThisRound)
				{
					tempVector = tempStyle.CalcSize( new GUIContent(finalMsg) );
					tempRect.width = tempVector.x;
					tempRect.height = tempVector.y;
				
					// The awards text is LowerLeft-aligned and anchored to the bottom edge: y is
					// the screen height minus the measured text height.
					tempRect.x = groupPos_B.x + 2;
					tempRect.y = Screen.height - tempRect.height;
					
					GUI.color = new Color(0.85f, 0.85f, 0.35f, 0.8f);
					
					GUI.Label(tempRect, finalMsg, tempStyle);
			
					//"Level 9"
					if(IsChallengeLevelActive() || IsKongregateActive() || IsDemoActive() || !IsFullGameUnlocked())
					{
						finalMsg = "Awards:";
					}
					else 
					{
						finalMsg = "Level " + currentLevelNum + " Awards:";
					}
					
					// Only the width and height change, so the header keeps the awards rect's
					// top-left corner. It lands in the first row, which is left blank because each
					// award line starts with a newline.
					tempVector = tempStyle.CalcSize( new GUIContent(finalMsg) );
					
					tempRect.width = tempVector.x;
					tempRect.height = tempVector.y;
					GUI.color = new Color(0.85f, 0.3f, 0.3f, 0.8f);
					GUI.Label(tempRect, finalMsg, tempStyle);
				}
				tempStyle.alignment = tempAlignment;
			}
			
			GUI.color = Color.white;
		}
	}
	
	public void PlayerLeveledUp()
	{

	}
	
	/// <summary>
	/// Maps the displayMsg code chosen in LevelFinished to text. Any code not listed here,
	/// including 0, returns an empty string.
	/// </summary>
	private string GetUnlockMessage()
	{
		string theMessage = string.Empty;
		
		if(displayMsg == 1)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've unlocked an extra kamikaze!";
		}
		else if(displayMsg == 2)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've increased your rage capacity!";
		}
		else if(displayMsg == 3)
		{
			theMessage = "By beating this level\n";
			theMessage += "Your rage will cool faster!";
		}
		else if(displayMsg == 4)
		{
			theMessage = "By beating this level\n";
			theMessage += "Pickups will now appear more often!";
		}
		else if(displayMsg == 7)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've unlocked the Frog Punt Challenge!";
		}
		else if(displayMsg == 8)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've unlocked the Missile Mayhem Challenge!";
		}
		else if(displayMsg == 9)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've unlocked the Mad Bomber Challenge!";
		}
		else if(displayMsg == 10)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've unlocked the Smash Master Challenge!";
		}
		else if(displayMsg == 11)
		{
			theMessage = "By beating this level\n";
			theMessage += "You've unlocked the Long Jump Challenge!";
		}
		else if(displayMsg == 5)
		{
			theMessage = "Congratulations! You've made it to the Jungle!";
		}
		else if(displayMsg == 13)
		{
			// Sums the stored high scores from level 1 up to the current level; a level with no
			// saved score adds 0.
			int tempTotal = 0;
			
			for(int i = 1; i <= currentLevelNum; i++)
			{
				tempTotal += PlayerPrefs.GetInt("HighScore" + i);
			}
			
			theMessage = "Congratulations on blowin up Sam!\nYour total score for the FREE campaign is: " + tempTotal + "\n\nIf you enjoyed the FREE levels\nyou should get the full game";
		}
		else if(displayMsg == 12)
		{
			theMessage = "Congratulations, you destroyed the real Sam!\nYou truly are the most loyal Headless Kamikaze out there.\n\nThanks for playing!";
		}
				
		return theMessage;
	}
	
	
	/// <summary>
	/// Has no effect once the player's castle-hit state is set. Pausing goes to PAUSED with menu 16
	/// and fades the background out. Unpausing resets pauseCounter, returns to menu 21, fades the
	/// background in and re-enables the cameras.
	/// </summary>
	public void SetGamePaused(bool paused)
	{
		if(!BaseObjectScript.thePlayerScript.IsCastleHit())
		{
			if(paused)
			{
				BaseObjectScript.mainScript.GoToState((int)EnumScript.GameStates.PAUSED);
				
				currentMenu = 16;			// pause menu
				currentButtonSet = 16;
				drawDebugWindow = paused;
				
				FadeOutBG();
			}
			else if(!paused)
			{
				pauseCounter = 0;
				
				BaseObjectScript.mainScript.GoToState(7);//UNPAUSE TIMESCALE
				
				drawDebugWindow = paused;
				
				currentMenu = 21;			// game menu				
				
				FadeInBG();
				
				BaseObjectScript.theCameraScript.SetCamerasEnabled(true);
			}
		}
	}
	
	/// <summary>
	/// Call this once per completed level. It writes PlayerPrefs and sets the flags that
	/// DisplayFinalScore and GetUnlockMessage read.
	/// </summary>
	public void LevelFinished()
	{	
		// Chooses an unlock message only while the level's stored "level" value is below 3, which
		// is true the first time it is finished. For unlisted levels, displayMsg keeps its
		// previous value.
		switch(currentLevelNum)
		{
		case 2:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 1;
			}
			break;
		case 15:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 1;
			}
			break;
		case 30:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 1;
			}
			break;
		case 5:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 2;
			}
			break;
		case 10:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 2;
			}
			break;
		case 25:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 2;
			}
			break;
		case 35:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 2;
			}
			break;
		case 7:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 3;
			}
			break;
		case 17:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 3;
			}
			break;
		case 27:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 3;
			}
			break;
		case 37:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 3;
			}
			break;
		case 4:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 4;
			}
			break;
		case 13:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 4;
			}
			break;
		case 23:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 4;
			}
			break;
		case 39:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 4;
			}
			break;
		// Levels 3 and 6 unlock slots 43 and 44 instead. They write 1, so each message shows only
		// while its slot is still 0.
		case 3:
			if(PlayerPrefs.GetInt("level" + 43) == 0)
			{
				displayMsg = 7;
				PlayerPrefs.SetInt("level" + 43, 1);
			}
			break;
		case 20:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 5;
			}
			break;
		case 6:
			if(PlayerPrefs.GetInt("level" + 44) == 0)
			{
				displayMsg = 8;
				PlayerPrefs.SetInt("level" + 44, 1);
			}
			break;
		case 40:
			if(PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
			{
				displayMsg = 12;
			}
			break;
		}
		
		// Without the full game, finishing level 15 always shows the free-campaign summary (13).
		// In freemium mode, any other message except 12 is cleared.
		if(!IsFullGameUnlocked())
		{
			if(currentLevelNum == 15)
			{
				displayMsg = 13;
			}
			else if(IsFreemiumActive() && !IsFullGameUnlocked() && displayMsg != 12)
			{
				displayMsg = 0;
			}
		}
		
		myLastScore = BaseObjectScript.thePlayerScript.GetScore();
		
		// The stored value only rises: 3 on completion, 4 once the objective target is reached,
		// and 5 if it is also reached undamaged.
		if(IsFullGameUnlocked() && PlayerPrefs.GetInt("level" + currentLevelNum) < 3)
		{
			PlayerPrefs.SetInt("level" + currentLevelNum, 3);
		}
		
		// Because the value was just raised to 3, a first objective clear writes 4 and, if the
		// player was undamaged, 5 in the same call.
		if(!IsChallengeLevelActive() && BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() <= 0)
		{
			if(IsFullGameUnlocked() && PlayerPrefs.GetInt("level" + currentLevelNum) < 4)
			{			
				//increment score modifier
				scoreModifierIncreased = true;
				PlayerPrefs.SetInt("level" + currentLevelNum, 4);
			}
			
			if(IsFullGameUnlocked() && !playerWasDamagedThisRound && PlayerPrefs.GetInt("level" + currentLevelNum) < 5)
			{			
				//increment score modifier
				scoreModifierIncreased = true;
				PlayerPrefs.SetInt("level" + currentLevelNum, 5);
			}
			
			
			//award bonus
			bronzeAchieved = true;
			//player didn't get hit
			if(!playerWasDamagedThisRound)
			{
				// The bonus must be doubled before GetScorePlusBonus is read below, so the saved
				// score includes it; for example, a bonus of 500 becomes 1000.
				silverAchieved = true;
				BaseObjectScript.thePlayerScript.SetBonusScore(BaseObjectScript.thePlayerScript.GetBonusScore() * 2);
			}
				
			myLastScore = BaseObjectScript.thePlayerScript.GetScorePlusBonus();
		}

		// A level's first score (stored high score 0) is saved without the "New High Score!" flag.
		// A score that does not beat an existing record shows the old record instead.
		if(myLastScore > currentLevelHighScore)
		{
			if(currentLevelHighScore > 0)
			{
				highScoreAchieved = true;
			}
			
			currentLevelHighScore = myLastScore;
			
			PlayerPrefs.SetInt("HighScore" + currentLevelNum, currentLevelHighScore);
		}
		else if (currentLevelHighScore > 0)
		{
			showOldHighScoreAtLevelEnd = true;
		}
		
		// Runs after the new high score is saved, so the leaderboard total includes this level's
		// result.
		SubmitHighScore(currentLevelNum, myLastScore);
		
		AwardEndOfLevelAchievements(currentLevelNum, silverAchieved);
		
		ComputeStats();

		// Unlocks the next level by writing 1 only when it has no stored value, so progress of 3
		// or more is never lowered.
		if(IsFullGameUnlocked() && !IsChallengeLevelActive() && PlayerPrefs.GetInt("level" + (currentLevelNum+1)) == 0)
		{
			PlayerPrefs.SetInt("level" + (currentLevelNum+1), 1);
		}
		
		currentMenu = 18;			// end of level menu
		currentButtonSet = currentMenu;
		
		TitleLogo_Show(false, true);

		BaseObjectScript.mainScript.PlayThisSound(26, true);//end of level
		
		showSocialNetworkButton = true;
		
		drawPrincess = true;
		
		showWinBanner = -1;
		showLoseBanner = -1;
		
		StartCoroutine("TallyEndScreen");
		
		LogFlurryEvent(2, currentLevelNum, 0);
	}
	
	/// <summary>
	/// Does nothing without a leaderboard script. For levels 1–40, the submitted value is the sum
	/// of all 40 stored high scores; for example, stored scores of 100 and 250 with the rest unset
	/// submit 350.
	/// </summary>
	private void SubmitHighScore(int levelNum, int score)
	{
		if(!BaseObjectScript.theLeaderboardScript)
		{
			return;
		}
	
		if(levelNum >= 1 && levelNum <= 40)
		{
			int tempTotal = 0;
			
			for(int i = 1; i <= 40; i++)
			{
				tempTotal += PlayerPrefs.GetInt("HighScore" + i);
			}
			
			score = tempTotal;
		}
		
		BaseObjectScript.theLeaderboardScript.SubmitHighScore(levelNum, score);
	}
	
	public void OF_SubmitHighScore(int highScoreAmount, string scoreID)
	{
	}
	
    public void OF_UnlockAchievement(int id)
    {
	}
	
	
	/// <summary>
	/// Does nothing without an achievement script. Levels 11, 24 and 33 award only with the
	/// no-damage bonus; past level 5, a visible attack or jump button awards 17 or 18.
	/// </summary>
	private void AwardEndOfLevelAchievements(int levelNum, bool perfectBonus)
	{
		if(!BaseObjectScript.theAchievementScript)
		{
			return;
		}
		
		switch(levelNum)
		{
		case 5:
			BaseObjectScript.theAchievementScript.AwardAchievement(0);
			break;
		case 20:
			BaseObjectScript.theAchievementScript.AwardAchievement(2);
			break;
		case 40:
			BaseObjectScript.theAchievementScript.AwardAchievement(5);
			break;
		case 11:
			if(perfectBonus)
			{
				BaseObjectScript.theAchievementScript.AwardAchievement(1);
			}
			break;
		case 24:
			if(perfectBonus)
			{
				BaseObjectScript.theAchievementScript.AwardAchievement(3);
			}
			break;
		case 33:
			if(perfectBonus)
			{
				BaseObjectScript.theAchievementScript.AwardAchievement(4);
			}
			break;
		}
		
		if(drawAttackButton && levelNum > 5)
		{
			BaseObjectScript.theAchievementScript.AwardAchievement(17);
		}
		
		if(drawJumpButton && levelNum > 5)
		{
			BaseObjectScript.theAchievementScript.AwardAchievement(18);
		}
	}
	

	
	private void PlayButtonClickSound()
	{
		BaseObjectScript.mainScript.PlayThisSound(1, true);//click
	}
	
	/// <summary>
	/// Writes into a three-slot ring. The index wraps from 2 to 0, so the oldest entry is
	/// overwritten; floatingTextInfos needs at least three entries.
	/// </summary>
	public void AddFloatingText(string theText, Vector2 pos, bool useAltColor)
	{
		lastFloatingTextPos++;
		
		if(lastFloatingTextPos > 2)
		{
			lastFloatingTextPos = 0;
		}
				
		floatingTextInfos[lastFloatingTextPos].theText = theText;		
		floatingTextInfos[lastFloatingTextPos].lifetimeMax = 1;
		floatingTextInfos[lastFloatingTextPos].lifetime = floatingTextInfos[lastFloatingTextPos].lifetimeMax;
		
		
		float tempOffset = 0;
		float tempHeight = pos.y;
		
		for(int i = 0;i < 3;i++)
		{
			if(i == lastFloatingTextPos)
				continue;
			
			// A live entry within 10% of screenWidthMod vertically moves the new text to that
			// entry's y plus the gap, and shifts it right by the same amount. With screenWidthMod
			// 1000, an entry at y 300 and new text at y 250 give an offset of 100 and a height of
			// 400.
			if(floatingTextInfos[i].lifetime > 0 && Mathf.Abs(floatingTextInfos[i].pos.y - pos.y) < screenWidthMod * 0.10f 
				&& tempHeight < floatingTextInfos[i].pos.y + (screenWidthMod * 0.10f))
			{
				tempOffset = (screenWidthMod * 0.1f);
				tempHeight = floatingTextInfos[i].pos.y + (screenWidthMod * 0.10f);
			}
		}
		
		floatingTextInfos[lastFloatingTextPos].pos = new Vector2(pos.x + tempOffset, tempHeight);
		floatingTextInfos[lastFloatingTextPos].useAltColor = useAltColor;
	}
	
	void DrawDebug()
	{
	}
	
	/// <summary>
	/// Skipped on menu 15. Each GUI pass, the 0–40 slider value replaces the player rigidbody's x
	/// velocity and the minimum forward speed.
	/// </summary>
	private void DrawDebugWindow()
	{
		Rect r;
		Rect r2;
		
		if(currentMenu == 15)
			return;
		
		r = new Rect(150, 270, 280, 45);
		GUI.Box(r, "Debug");
		
		r2 = new Rect(r.x + 2, r.y + 25, 125,20);
		Rect r3 = new Rect(r2.x, r2.y, 150,20);r3.x = r2.x + 135; r3.y = r2.y;

		float tempX = GUI.HorizontalSlider(r2, BaseObjectScript.thePlayerScript.rigidbody.velocity.x, 0, 40);
		BaseObjectScript.thePlayerScript.rigidbody.velocity = new Vector3(tempX, BaseObjectScript.thePlayerScript.rigidbody.velocity.y, BaseObjectScript.thePlayerScript.rigidbody.velocity.z);

		BaseObjectScript.thePlayerScript.SetForwardSpeedMin(tempX);		
		tempLabel = "Speed: " + BaseObjectScript.thePlayerScript.GetForwardSpeedMin();
		
		GUI.Label(r3, tempLabel);	
	}
	
	/// <summary>
	/// The switch has no cases, so every type returns false.
	/// </summary>
	public override bool SetValue_Child(int type, float value)
	{
		bool foundLabel = false;
				
		switch(type)
		{
		}
		
		return foundLabel;
	}
}
