/*
 * Draws the IMGUI screens and overlays for the heads-up display. These are a paged help screen
 * chosen by helpMenu, the pause buttons, level and high-score labels, level-complete and rage
 * text, win and lose banners, an objective strip, and an animated end-of-level tally. All the
 * drawing methods share the tempRect and tempLabel fields, so each one sets every rect field it
 * uses before drawing. Most of them also change the alignment of a shared GUIStyle and put the
 * saved value back before returning. TallyEndScreen is a coroutine that steps endScreenTallyCount
 * through TallySection stages, updating tempFinalScoreCounter and bgFadeTallyCount as it goes, and
 * sets activeButton once it finishes.
 */
using UnityEngine;
using System.Collections;

public partial class HUDScript_SS : HUDParentScript {
	
	/// <summary>
	/// Draws the menu background and then one help page picked by helpMenu, from 0 to 7. Any other
	/// value draws only the background and the buttons.
	/// </summary>
	private void DoHelpScreen()
	{
		DrawMenuBackground();
		// The alignment is saved so the UpperCenter change here, and the UpperLeft change on page
		// 2, are undone before DrawButtons runs.
		TextAnchor origAlign = MediumTextStyle.alignment;
		MediumTextStyle.alignment = TextAnchor.UpperCenter;
		
		
		if(helpMenu == 0)
		{
			// Page 0 reuses the live distance meter and score displays, with labels drawn over
			// them.
			DrawDistanceMeter();
			DrawScore();
			DrawHelpLabels();
		}
		else if(helpMenu == 1)
		{
			tempRect.width = screenWidthMod * 0.4f;
			tempRect.height = tempRect.width;
			// The factor 0.65 instead of 0.5 moves the image right of center. With a screen width
			// of 1000 and an image width of 400, x is 390 instead of 300.
			tempRect.x = (Screen.width - tempRect.width) * 0.65f;
			tempRect.y = Screen.height * 0.5f;
			
			GUI.DrawTexture(tempRect, sam_tex);
			
			tempRect.width = screenWidthMod;
			tempRect.height = screenWidthMod * 0.5f;
			tempRect.x = 0;
			tempRect.y = Screen.height * 0.35f;
			
			tempLabel = "YOU are a Headless Kamikaze...";
			tempLabel += "\n\nYour goal is to chase down Sam and blow him to BFE";
			
			GUI.Label(tempRect, tempLabel, MediumTextStyle);
			
		}
		else if(helpMenu == 2)
		{
			DrawThumbs(false);
								
			tempLabel = "Controls:";
			tempLabel += "\n    -Hold the 'X' key to ATTACK";
			tempLabel += "\n    -Press 'Z' key to JUMP and DOUBLE JUMP";
			tempLabel += "\n        -Hold to jump further";
			
			MediumTextStyle.alignment = TextAnchor.UpperLeft;
			// The rect is sized from MediumTextStyle even when the label below is drawn with
			// SmallTextStyle on small screens.
			Vector2 tempVector = MediumTextStyle.CalcSize(new GUIContent(tempLabel));
			
			tempRect.width = tempVector.x;
			tempRect.height = tempVector.y;
			// Centers the measured text block horizontally inside screenWidthMod.
			tempRect.x = (screenWidthMod - tempVector.x) * 0.5f;
			tempRect.y = screenHeightMod * 0.25f;
			
			if(isLargeScreen)
			{
				GUI.Label(tempRect, tempLabel, MediumTextStyle);
			}
			else
			{
				GUI.Label(tempRect, tempLabel, SmallTextStyle);
			}
			
					
		}
		else if(helpMenu == 3)
		{
			tempRect.width = Screen.width * 0.35f;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = (Screen.width - tempRect.width) * 0.5f;
			// The image sits on the bottom edge because y is screenHeightMod minus the image
			// height. With a screen width of 800, the image is 280 by 140 and y is screenHeightMod
			// minus 140.
			tempRect.y = screenHeightMod - tempRect.height * 1.0f;
			
			GUI.DrawTexture(tempRect, tutorial_RageMeter_tex);
			
			
			tempRect.width = screenWidthMod;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = 0;
			tempRect.y = screenHeightMod * 0.35f;
			
			tempLabel = "Attacking fills up your RAGE METER";
			tempLabel += "\nWhen it fills up all the way you explode and die";
			tempLabel += "\nAt least dying like this is fun!";
			tempLabel += "\nWhen NOT attacking the meter automatically drains";
			
			GUI.Label(tempRect, tempLabel, MediumTextStyle);
				
					
		}
		else if(helpMenu == 4)
		{
			tempRect.width = Screen.width * 0.35f;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = (Screen.width - tempRect.width) * 0.5f;
			// The factor 1.2 lifts the image 20% of its own height above the bottom edge.
			tempRect.y = screenHeightMod - tempRect.height * 1.2f;
			
			GUI.DrawTexture(tempRect, tutorial_Pickups_tex);
			
			tempRect.width = screenWidthMod;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = screenWidthMod * 0.05f;
			tempRect.y = Screen.height * 0.24f;
			
			tempLabel = "Touch pickups to collect them:";
			tempLabel += "\n    * 1-Ups give you an extra life";
			tempLabel += "\n    * Water cools your rage, emptying the rage meter";
			tempLabel += "\n    * 2x pickups increase your combo score modifier";
			tempLabel += "\n    * Turtles slow you down";
			
			GUI.Label(tempRect, tempLabel, SmallTextStyle);
					
		}
		else if(helpMenu == 5)
		{
			tempRect.width = Screen.width * 0.5f;
			// Half the screen width wide and a quarter of that high, which gives a 4:1 strip.
			tempRect.height = tempRect.width * 0.25f;
			tempRect.x = (Screen.width - tempRect.width) * 0.5f;
			tempRect.y = screenHeightMod * 0.25f;
			
			GUI.DrawTexture(tempRect, tutorial_Hazards_tex);
						
			tempRect.width = screenWidthMod;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = 0;
			tempRect.y = Screen.height * 0.6f;
			
			tempLabel = "Jump over hazards";
			tempLabel += "\nOr attack them for points";
			
			GUI.Label(tempRect, tempLabel, MediumTextStyle);
			
		}
		else if(helpMenu == 6)
		{
			// Page 6 draws the same hazards texture, placed lower this time, with its text above
			// it.
			tempRect.width = Screen.width * 0.5f;
			tempRect.height = tempRect.width * 0.25f;
			tempRect.x = (Screen.width - tempRect.width) * 0.5f;
			tempRect.y = screenHeightMod * 0.6f;
			
			GUI.DrawTexture(tempRect, tutorial_Hazards_tex);
			
			
			tempRect.width = screenWidthMod;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = 0;
			tempRect.y = Screen.height * 0.325f;
			
			tempLabel = "Mutant frogs won't hurt you";
			tempLabel += "\nRun into or attack them for points";

			GUI.Label(tempRect, tempLabel, MediumTextStyle);
						
		}
		else if(helpMenu == 7)
		{
			// A square icon, 15% of the screen width on each side.
			tempRect.width = Screen.width * 0.15f;
			tempRect.height = tempRect.width;
			tempRect.x = (Screen.width - tempRect.width) * 0.5f;
			tempRect.y = screenHeightMod * 0.25f;
			
			GUI.DrawTexture(tempRect, seriousBomb_Triple_tex);
			
			tempRect.width = screenWidthMod;
			tempRect.height = tempRect.width * 0.5f;
			tempRect.x = screenWidthMod * 0.05f;
			tempRect.y = Screen.height * 0.5f;
					
			tempLabel = "Bonus Objectives:";
			tempLabel += "\n    -Each level has a bonus objective";
			tempLabel += "\n    -Meet the requirements to earn huge bonus scores";
			tempLabel += "\n    -Earn a perfect bonus by not taking any damage";
			tempLabel += "\n    -Achieving the bonuses increases your overall score modifier";
			
			GUI.Label(tempRect, tempLabel, SmallTextStyle);
					
		}
		
		
		
		// The color and the alignment are reset before DrawButtons so the buttons draw with the
		// original settings.
		GUI.color = Color.white;
		MediumTextStyle.alignment = origAlign;
		
		DrawButtons();
	}

	/// <summary>
	/// Draws only the button set, with GUI.color white when DrawButtons runs.
	/// </summary>
	private void DoPausedScreen()
	{
		GUI.color = bgFadeColor;

		GUI.color = Color.white;
		
		DrawButtons();

	}

	
	
	/// <summary>
	/// Level numbers 42 to 47 show a fixed mode name. Any other number shows "Level: " plus the
	/// number, so level 12 shows "Level: 12". The label starts 10 pixels right of groupPos.x.
	/// </summary>
	private void DisplayLevelNum()
	{
		tempRect.width = Screen.width * 0.5f;
		tempRect.height = 30;
		tempRect.x = groupPos.x + 10;
		tempRect.y = 10;
		
		GUI.color = Color.white;
		
		switch(currentLevelNum)
		{
			case 42:
				GUI.Label(tempRect,  "Endless: Points Challenge", MediumTextStyle);
				break;	
			case 44:
				GUI.Label(tempRect,  "Endless: Missile Mayhem", MediumTextStyle);
				break;
			case 45:
				GUI.Label(tempRect,  "Endless: Mad Bomber", MediumTextStyle);
				break;
			case 43:
				GUI.Label(tempRect,  "Endless: Frog Punt", MediumTextStyle);
				break;
			case 46:
				GUI.Label(tempRect,  "Endless: Smash Master", MediumTextStyle);
				break;
			case 47:
				GUI.Label(tempRect,  "Long Jump", MediumTextStyle);
				break;	
			default:
				GUI.Label(tempRect,  "Level: " + currentLevelNum, MediumTextStyle);
				break;
		}	
	}
	
	
	private void DisplayHighScore()
	{
		tempRect.width = Screen.width * 0.3f;
		tempRect.height = Screen.height * 0.1f;
		tempRect.x = 10;
		// The vertical position scales with the screen width. At a width of 1024 it is about 68.6
		// pixels.
		tempRect.y = Screen.width * 0.067f;
		
		GUI.Label(tempRect,  "High Score: " + currentLevelHighScore, MediumTextStyle); 
			
	}
	
	
	private void DisplayLevelCompleteText()
	{
		// Nothing is drawn while buttonTimer is above 0.1.
		if(buttonTimer > 0.1f)
		{
			return;
		}
		
		TextAnchor origAlign = HugeBoinkTextStyle.alignment;
		HugeBoinkTextStyle.alignment = TextAnchor.UpperCenter;
		
		// The red channel follows buttonPulseTime and reaches 1 when buttonPulseTime is 1.2. A
		// pulse of 0.6 gives a red value of 0.5.
		float tempRedColor = buttonPulseTime / 1.2f;
		GUI.color = new Color(tempRedColor, 0.15f, 0.15f, 1.0f);
		

		string levelCompleteLabel = "Level Complete";
		
		// CalcSize returns a Vector2, which converts implicitly to this Vector3 with z set to 0.
		Vector3 tempVec = HugeBoinkTextStyle.CalcSize(new GUIContent(levelCompleteLabel));

		tempRect.width = tempVec.x;
		tempRect.height = tempVec.y;
		// Centers the label horizontally, 1% of the screen height below the top.
		tempRect.x = (Screen.width - tempRect.width) * 0.5f;
		tempRect.y = Screen.height * 0.01f;
		
		GUI.Label(tempRect, levelCompleteLabel, HugeBoinkTextStyle);
		
		GUI.color = Color.white;
		
		HugeBoinkTextStyle.alignment = origAlign;
	}
	
	private void DrawChallengeDescription()
	{
		// A fixed 250 by 30 pixel rect whose top is 25 pixels above the bottom of the screen.
		tempRect.width = 250;
		tempRect.height = 30;
		tempRect.x = groupPos.x + 10;
		tempRect.y = Screen.height - 25;
		
		
		GUI.color = Color.white;
		GUI.Label(tempRect,  "Endless Challenge Modes", MediumTextStyle); 
			
		
	}

	private void DrawRageWarning()
	{
		TextAnchor origAlign = HugeBoinkTextStyle.alignment;
		HugeBoinkTextStyle.alignment = TextAnchor.UpperCenter;
		
		tempRect.width = Screen.width;
		tempRect.height = Screen.height;
		// The rect covers the whole screen, so the x offset is 0 and UpperCenter alone centers the
		// text.
		tempRect.x = (Screen.width - tempRect.width) * 0.5f;
		if(isLargeScreen)
		{
			tempRect.y = screenHeightMod * 0.35f;
		}
		else
		{
			tempRect.y = screenHeightMod * 0.2f;
		}
		
		tempLabel = "Rage Overload!";
		
		// GUI.color is left at button_text_color when this method returns.
		GUI.color = button_text_color;
		GUI.Label(tempRect, tempLabel, HugeBoinkTextStyle);
		
		HugeBoinkTextStyle.alignment = origAlign;
	}

	/// <summary>
	/// The index picks the win message. Values 0 to 3 select specific lines, and any other value
	/// falls to the last message.
	/// </summary>
	public void ShowWinBanner(int num)
	{
		showWinBanner = num;
	}

	/// <summary>
	/// Same indexing as the win banner. RestartLevel stores -1, which lies outside the range 0 to
	/// 3.
	/// </summary>
	public void ShowLoseBanner(int num)
	{
		showLoseBanner = num;
	}

	/// <summary>
	/// Picks one of two message sets based on whether the scoring type is BeatSamScoring. The text
	/// is drawn twice: a black shadow first, then a pulsing copy shifted 2 pixels up and left.
	/// </summary>
	public void DrawWinBanner()
	{
		TextAnchor origAlign = HugeBoinkTextStyle.alignment;
		HugeBoinkTextStyle.alignment = TextAnchor.MiddleCenter;
		
		
		tempRect.width = Screen.width;
		tempRect.height = Screen.height;
		tempRect.x = (Screen.width - tempRect.width) * 0.5f;
		tempRect.y = 0;
		
		if(currentScoringType == (int)ScoringType.BeatSamScoring)
		{
			//gloat
			
			if(showWinBanner == 0)
			{
				tempLabel = "You Totally Just\nBlew Up Sam!";
			}
			else if(showWinBanner == 1)
			{
				tempLabel = "Sam Deserved\nThat!";
			}
			else if(showWinBanner == 2)
			{
				tempLabel = "Totally\nRadical!";
			}
			else if(showWinBanner == 3)
			{
				tempLabel = "You Actually\nDid It?!";
			}
			else
			{
				tempLabel = "Sam Go\nBOOOOOM!";
			}
			
		}
		else
		{
			if(showWinBanner == 0)
			{
				tempLabel = "Victory\nIs\nYours!";
			}
			else if(showWinBanner == 1)
			{
				tempLabel = "Winning!\nWinning!!\nWinning!!!";
			}
			else if(showWinBanner == 2)
			{
				tempLabel = "You\nTotally\nDid Not Fail!";
			}
			else if(showWinBanner == 3)
			{
				tempLabel = "Mission\nAccomplished!";
			}
			else
			{
				tempLabel = "You\nRule!";
			}			
		}
		
		
		GUI.color = Color.black;
		GUI.Label(tempRect, tempLabel, HugeBoinkTextStyle);
		
		// Moving the second copy up and left leaves the black copy visible below and to the right
		// as a shadow.
		tempRect.x -= 2;
		tempRect.y -= 2;
		
		// Red and green both follow buttonPulseTime, so the text is yellow near a pulse of 1.2 and
		// near-black near 0.
		float tempColor = buttonPulseTime / 1.2f;
		
		GUI.color = new Color(tempColor, tempColor, 0.1f, 1); //less blue
		GUI.Label(tempRect, tempLabel, HugeBoinkTextStyle);
		
		HugeBoinkTextStyle.alignment = origAlign;
	}


	public void DrawLoseBanner()
	{
		// Levels below 3 get no lose banner. The method returns before touching the style, so
		// there is nothing to restore.
		if(currentLevelNum < 3){
			return;
		}
		
		TextAnchor origAlign = HugeBoinkTextStyle.alignment;
		HugeBoinkTextStyle.alignment = TextAnchor.MiddleCenter;
	
		
		tempRect.width = Screen.width;
		tempRect.height = Screen.height;
		tempRect.x = (Screen.width - tempRect.width) * 0.5f;
		tempRect.y = 0;
		
		
		if(currentScoringType == (int)ScoringType.BeatSamScoring)
		{
			//mock
			
			if(showLoseBanner == 0)
			{
				tempLabel = "Oops!\nDid Someone\nLose?";
			}
			else if(showLoseBanner == 1)
			{
				tempLabel = "Sam\nWasted\nYou!";
			}
			else if(showLoseBanner == 2)
			{
				tempLabel = "Dear Player,\nI Pwned U!\n-Sam";
			}
			else if(showLoseBanner == 3)
			{
				tempLabel = "Maybe Your\nFriends Are\nBetter?";
			}
			else
			{
				tempLabel = "Defeated,\nBig Time!";
			}
			
		}
		else
		{
			if(showLoseBanner == 0)
			{
				// Shows the player's total damage count, so a total of 5 reads "Kamikaze Deaths:"
				// then 5 on the next line.
				tempLabel = "Kamikaze Deaths:\n" + BaseObjectScript.thePlayerScript.GetTotalDamageTaken();
			}
			else if(showLoseBanner == 1)
			{
				tempLabel = "Did You\nEven Try?";
			}
			else if(showLoseBanner == 2)
			{
				tempLabel = "You\nTotally\nFailed!";
			}
			else if(showLoseBanner == 3)
			{
				tempLabel = "Mental\nWould Be\nDispleased";
			}
			else
			{
				tempLabel = "At Least\nChunking Is\nKind Of Fun!";
			}	
		}
		
		
		// Uses the same shadow-then-text pattern and the same 2 pixel offset as the win banner,
		// but with the button colors.
		GUI.color = button_shadow_color;
		GUI.Label(tempRect, tempLabel, HugeBoinkTextStyle);
		
		tempRect.x -= 2;
		tempRect.y -= 2;
		
		GUI.color = button_text_color;
		GUI.Label(tempRect, tempLabel, HugeBoinkTextStyle);
		
		HugeBoinkTextStyle.alignment = origAlign;
	}

	public void RestartLevel()
	{
		SetObjectiveInfoActive();
		// -1 is outside 0 to 3, so a later DrawLoseBanner with this value would show the last
		// fallback message.
		showLoseBanner = -1;
	}

	private void SetObjectiveInfoActive()
	{
		// DisplayObjective uses Clamp(timer, 0, 1) as its alpha. With 7 the strip stays fully
		// opaque and only fades once the timer drops below 1.
		objectiveDisplayTimer = 7f;
	}
	

	/// <summary>
	/// Skipped while the new-unlock menu is showing. When paused it draws the short centered
	/// version. Otherwise it builds the objective text, then draws a translucent dark bar, a black
	/// shadow pass and a colored pass over it.
	/// </summary>
	private void DisplayObjective()
	{
		if(currentMenu == (int)FullMenuType.ShowNewUnlock)
		{
			return;
		}
		
		
		// A bonus win score of 0 means no objective. Zeroing the timer keeps the strip fully
		// transparent from then on.
		if(BaseObjectScript.thePlayerScript.GetBonusWinScore() == 0)
		{
			objectiveDisplayTimer = 0;
			return;
		}
		
		bool showLevelNum = true;
		
		string tempObjective = string.Empty;
	
		
		if(BaseObjectScript.mainScript.IsGamePaused())
		{
			DisplayObjective_Paused();
		}
		else
		{
						
			// Endless-style modes hide the level number. Bonus objectives include the live
			// remaining target, so 3 logs left on the jungle theme reads "Bonus Objective: Destroy
			// 3 logs".
			switch(currentScoringType)
			{
				case (int)ScoringType.JumpScoring:
					tempObjective = "Objective: Jump as far as possible";
					break;	
				case (int)ScoringType.EndlessScoring:
					tempObjective = "Objective: Score as many points as possible";
					showLevelNum = false;
					break;
				case (int)ScoringType.FrogPuntScoring:
					tempObjective = "Objective: Punt frogs for points";
					showLevelNum = false;
					break;
				case (int)ScoringType.MissileScoring:
					tempObjective = "Objective: Kick missiles for points";
					showLevelNum = false;
					break;
				case (int)ScoringType.MadBomberScoring:
					tempObjective = "Objective: Boot bombs for points";
					showLevelNum = false;
					break;
				case (int)ScoringType.SmashMasterScoring:
					tempObjective = "Objective: Destroy obstacles for points";
					showLevelNum = false;
					break;
				case (int)ScoringType.SmashScoring:
					if(IsJungleThemeActive()){
						tempObjective = "Bonus Objective: Destroy " + BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() + " logs";
					}else{
						tempObjective = "Bonus Objective: Destroy " + BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() + " cacti";
					}
					break;
				case (int)ScoringType.MissileCalibrationScoring:
					tempObjective = "Bonus Objective: Kick missiles " + BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() + " times";
					break;
				case (int)ScoringType.MadBomberFetchScoring:
					tempObjective = "Bonus Objective: Boot bombs " + BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() + " times";
					break;
				case (int)ScoringType.PuntCalibrationScoring:
					tempObjective = "Bonus Objective: Punt frogs " + BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() + " times";
					break;
				case (int)ScoringType.BeatSamScoring:
					tempObjective = "Bonus Objective: BLOW UP SAM";
					break;	
				default:
					tempObjective = "Bonus Objective: Beat the level";
					break;	
			}
			
			
			// Alpha from the timer: at a timer of 0.5 the text alpha is 0.5 and the bar alpha is
			// 0.425.
			float tempColor = Mathf.Clamp(objectiveDisplayTimer, 0, 1);
			
			// GUIStyle is a reference type, so changing tempStyle changes MediumTextStyle itself.
			// That is why the alignment is restored at the end.
			GUIStyle tempStyle = MediumTextStyle;
			TextAnchor origAlignment = tempStyle.alignment;
			tempStyle.alignment = TextAnchor.UpperLeft;
			
			Vector2 tempVector = tempStyle.CalcSize(new GUIContent(tempObjective));
			
			tempRect.width = Screen.width;
			// The bar is 1.2 times the text height and starts 0.15 text heights above the text.
			// That leaves a margin of 0.15 above the text and 0.05 below it.
			tempRect.height = tempVector.y * 1.2f;
			tempRect.x = 0;
			tempRect.y = screenHeightMod * 0.75f - tempVector.y * 0.15f;
			
		
			GUI.color = new Color(0.1f, 0.1f, 0.1f, tempColor * 0.85f);
			GUI.DrawTexture(tempRect, blackSquare_tex);
			
			tempRect.height = tempVector.y;
			tempRect.x = screenWidthMod * 0.05f;
			tempRect.y = screenHeightMod * 0.75f;
			
			
			// First pass: black text at the base position, drawn only when the full game is
			// unlocked.
			GUI.color = new Color(0, 0, 0, tempColor);
			
			if(IsFullGameUnlocked())
			{
				if(showLevelNum)
				{
					if(!BaseObjectScript.mainScript.IsGamePaused()){
						GUI.Label(tempRect, "Level " + currentLevelNum, tempStyle);
						// The objective moves right by 0.1542 of the screen width so it follows
						// the "Level n" label, which is 154.2 pixels at a width of 1000. The shift
						// is undone afterward so the second pass starts from the same x.
						tempRect.x += Screen.width * 0.1542f;
					}
					
					GUI.Label(tempRect, tempObjective, tempStyle);
					
					if(!BaseObjectScript.mainScript.IsGamePaused()){
						tempRect.x -= Screen.width * 0.1542f;
					}
					
				}else{
					GUI.Label(tempRect, tempObjective, tempStyle);		
				}
			}
			
			// The foreground pass sits 1 pixel up and left of the black pass.
			tempRect.x -= 1;
			tempRect.y -= 1;
			
			if(IsFullGameUnlocked() && showLevelNum)
			{
				GUI.color = new Color(1, 1, 1, tempColor);
				GUI.Label(tempRect, "Level " + currentLevelNum, tempStyle);
				tempRect.x += Screen.width * 0.1542f;
			}
			
			// The yellow objective text is drawn even when the full game is locked, while its
			// black pass and the level label are not.
			GUI.color = new Color(1, 1, 0.3f, tempColor);
			GUI.Label(tempRect, tempObjective, tempStyle);
			
			GUI.color = Color.white;
			tempStyle.alignment = origAlignment;
		}
	}
	
	/// <summary>
	/// A shorter paused version that groups related scoring types under one phrase. It is centered
	/// at a quarter of the screen height, fully opaque and yellow.
	/// </summary>
	private void DisplayObjective_Paused()
	{
		string tempObjective = string.Empty;
		
		switch(currentScoringType)
		{
			case (int)ScoringType.JumpScoring:
				tempObjective = "Objective: Jump Far";
				break;	
			case (int)ScoringType.ObjectiveScoring:
			case (int)ScoringType.EndlessScoring:
				tempObjective = "Objective: Score Lots of Points";
				break;
			case (int)ScoringType.SmashMasterScoring:
			case (int)ScoringType.SmashScoring:
				if(IsJungleThemeActive()){
					tempObjective = "Objective: Destroy Logs";
				}else{
					tempObjective = "Objective: Destroy Cacti";
				}
				break;
			case (int)ScoringType.PuntCalibrationScoring:
			case (int)ScoringType.FrogPuntScoring:
				tempObjective = "Objective: Punt Frogs";
				break;
			case (int)ScoringType.MissileCalibrationScoring:
			case (int)ScoringType.MissileScoring:
				tempObjective = "Objective: Kick Missiles";
				break;
			case (int)ScoringType.MadBomberFetchScoring:
			case (int)ScoringType.MadBomberScoring:
				tempObjective = "Objective: Boot Bombs";
				break;
			case (int)ScoringType.BeatSamScoring:
				tempObjective = "Objective: BLOW UP SAM";
				break;	
			default:
				tempObjective = "Objective: Score Points";
				break;	
		}
		
		
		
		Vector2 tempVector = MediumTextStyle.CalcSize(new GUIContent(tempObjective));
		
		tempRect.width = tempVector.x;
		tempRect.height = tempVector.y;
		tempRect.x = (Screen.width - tempRect.width) * 0.5f;
		
		tempRect.y = Screen.height * 0.25f;
		
		GUI.color = new Color(1, 1, 0.3f, 1);
		GUI.Label(tempRect, tempObjective, MediumTextStyle);
		
		GUI.color = Color.white;
		
	}
	
	
	private void LaunchFirework()
	{
		// Clones fireworkObj at a random screen point mapped into the world, gives the clone one
		// random color, emits its particles and plays a sound.
		if(fireworkObj != null)
		{
			GameObject tempFirework2 = Instantiate(fireworkObj) as GameObject;
			
			// x falls between 10% and 90% of the width and y between 20% and 100% of the height. z
			// is copied from the prefab because ScreenToWorldPoint reads z as the distance from
			// the camera.
			Vector3 randomPos = new Vector3(Random.Range(Screen.width * 0.1f, Screen.width * 0.9f), Random.Range(Screen.height * 0.2f, Screen.height), fireworkObj.transform.position.z);
			
			
			// Screen points have a bottom-left origin, so flipping y puts the firework between the
			// bottom and 80% of the height, never in the top fifth.
			randomPos.y = Screen.height - randomPos.y;
			
			Vector3 worldPosition = BaseObjectScript.theCameraScript.titleCamGameObj.camera.ScreenToWorldPoint(randomPos);
			
			tempFirework2.transform.position = worldPosition;
			
			//color it
			Color tempColor = Color.white;
			
			float randomValue = UnityEngine.Random.value;
			
			// Five bands, each 0.2 wide, so each color comes up about one time in five.
			if(randomValue > 0.8f)
			{
				tempColor = new Color(0.95f, 0.15f, 0.2f, 0.95f); //red
			}
			else if(randomValue > 0.6f)
			{
				tempColor = new Color(0.25f, 0.95f, 0.35f, 0.95f); //green
			}
			else if(randomValue > 0.4f)
			{
				tempColor = new Color(0.25f, 0.15f, 0.95f, 0.95f); //purple
			}
			else if(randomValue > 0.2f)
			{
				tempColor = new Color(1, 1, 0.15f, 0.95f); //yellow
			}
			else
			{
				tempColor = new Color(0.15f, 1, 1, 0.95f); //cyan
			}
			
			ParticleAnimator tempAnim = tempFirework2.GetComponent<ParticleAnimator>();
			
			// All five colorAnimation entries get the same color so the particles keep it for
			// their whole lifetime, and the array is assigned back to the animator.
			Color[] tempColors = tempAnim.colorAnimation;
			tempColors[0] = tempColor;
			tempColors[1] = tempColor;
			tempColors[2] = tempColor;
			tempColors[3] = tempColor;
			tempColors[4] = tempColor;
			tempAnim.colorAnimation = tempColors;
			
			tempFirework2.renderer.material.SetColor("_Color", tempColor);
			
			tempFirework2.particleEmitter.Emit();
			
			// Pitch and playback use the prefab's AudioSource, with a random pitch between 0.95
			// and 1.05.
			fireworkObj.audio.pitch = Random.Range(0.95f, 1.05f);
			fireworkObj.audio.PlayOneShot(fireworkObj.audio.clip);
		}
		else
		{
			Debug.LogError("fireworkObj is null");
		}
		
	}
	
	
	
	/// <summary>
	/// Runs the end-screen tally as a sequence of TallySection stages: awards, a click, the score
	/// count-up, fireworks, high score or unlocks, then finished. endScreenTallyCount tracks the
	/// current stage, and quickTally skips most waits.
	/// </summary>
	IEnumerator TallyEndScreen()
	{
		float tempSoundPitch = 1.15f;
		
		bool awardHit = false;
		
		bool scoreDone = false;
		int numFireworksToShoot = 1;
		
		float scoreWaitTime = 0.2f;
		int scoreCounterAmount = 1;
		
		
		// The final score includes the bonus only on a non-challenge level where the remaining
		// objective target is 0 or less.
		int finalScore = BaseObjectScript.thePlayerScript.GetScore();
	
		if(!IsChallengeLevelActive() && BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() <= 0)
		{
			finalScore = BaseObjectScript.thePlayerScript.GetScorePlusBonus();
		}
		
		quickTally = false;
		tempFinalScoreCounter = 0;
		
		//skip past challenge awards if it's a challenge level
		if(IsChallengeLevelActive())
		{
			// The loop increments before checking, so challenge levels start at
			// PlayClickSoundStart and skip the award stages, while other levels start at
			// NoSuicide.
			endScreenTallyCount = (int)TallySection.PlayClickSoundStart - 1;
		}
		else
		{
			endScreenTallyCount = (int)TallySection.NoSuicide - 1;
		}
		
		bgFadeTallyCount = 0;
		
		yield return new WaitForSeconds(1.25f);
		
		// Each pass advances one stage. Stages with no branch, Finished among them, pass through
		// with no effect.
		while(endScreenTallyCount < (int)TallySection.Finished)
		{
			awardHit = false;
			
			endScreenTallyCount++;
			
			if(endScreenTallyCount == (int)TallySection.NoSuicide)
			{
				if(!playerSuicidedThisRound)
				{
					awardHit = true;
				}
			}
			else if(endScreenTallyCount == (int)TallySection.NoDamage)
			{
				if(!playerWasDamagedThisRound)
				{
					awardHit = true;
				}
			}
			else if(endScreenTallyCount == (int)TallySection.NoDeath)
			{
				if(!playerDiedThisRound)
				{
					awardHit = true;
				}
			}
			else if(endScreenTallyCount == (int)TallySection.ObjectiveAchieved)
			{
				if(!IsChallengeLevelActive() && BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() <= 0)
				{
					awardHit = true;
				}
					
				// The logo effect fires whenever silverAchieved is set, whether or not this award
				// is granted.
				if(silverAchieved)
				{
					BlowUpKamikazeLogo();
				}
			}
			else if(endScreenTallyCount == (int)TallySection.ScoreModifierUp)
			{
				if(scoreModifierIncreased)
				{
					awardHit = true;
				}
			}
			else if(endScreenTallyCount == (int)TallySection.PlayClickSoundStart)
			{
				if(!quickTally)
				{
					if(!IsChallengeLevelActive() && BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() <= 0)
					{
						BaseObjectScript.mainScript.PlayThisSound((int)SoundNames.ClickNoise2, false);
					}
					else
					{
						BaseObjectScript.mainScript.PlayThisSound((int)SoundNames.ClickNoiseChallenge, false);
					}
					
					yield return new WaitForSeconds(0.75f);
				}
				
			}
			else if(endScreenTallyCount == (int)TallySection.Score)
			{
				int fireworkCounter = 0;
				
				// Each step adds scoreCounterAmount and clamps the counter at finalScore. A
				// finalScore of 0 ends on the first step, because the counter reaches 1 and is
				// clamped back to 0.
				while(!scoreDone)
				{
					tempFinalScoreCounter += scoreCounterAmount;
					
					if(tempFinalScoreCounter >= finalScore)
					{
						scoreDone = true;
						tempFinalScoreCounter = finalScore;
					}
					
					
					if(!quickTally)
					{
						BaseObjectScript.mainScript.SetSoundPitch(tempSoundPitch);
						// Each click raises the pitch by 0.0025, up to a cap of 1.3.
						tempSoundPitch += 0.0025f;
						
						if(tempSoundPitch > 1.3f)
						{
							tempSoundPitch = 1.3f;
						}
						
						BaseObjectScript.mainScript.PlayThisSound((int)SoundNames.ClickNoise1, false);
						// With quickTally set this loop has no yield, so the whole count-up
						// finishes inside one frame.
						yield return new WaitForSeconds(scoreWaitTime);
					}
					
					
					
					// The delay drops 0.01 per step from 0.2 and stops at 0.05 after 15 steps.
					scoreWaitTime -= 0.01f;
					
					if(scoreWaitTime < 0.05f)
					{
						scoreWaitTime = 0.05f;
					}
					
					
					// The step grows by 1 while below 15, then by a random 8 to 11 (Range(8, 12)
					// excludes 12) until it passes 250, then by 50 per step.
					if(scoreCounterAmount > 250)
					{
						scoreCounterAmount += 50;
						
					}
					else if(scoreCounterAmount < 15)
					{
						scoreCounterAmount++;	
					}
					else
					{
						scoreCounterAmount += UnityEngine.Random.Range(8, 12);
					}
					
					fireworkCounter++;
					// While 3 or fewer fireworks are queued, one is added every 11 steps, and
					// after that every 21 steps, up to 20. Each even total also triggers the logo
					// effect.
					if((numFireworksToShoot <= 3 && fireworkCounter > 10)
							|| fireworkCounter > 20){
						
						fireworkCounter = 0;
						
						numFireworksToShoot++;
						
						if(numFireworksToShoot %2 == 0)
						{
							BlowUpKamikazeLogo();
						}
						
						if(numFireworksToShoot > 20)
						{
							numFireworksToShoot = 20;
						}
					}
					
				}
			}
			else if(endScreenTallyCount == (int)TallySection.LaunchFireworks)
			{
				// Fires every queued firework 0.4 to 0.6 seconds apart. Each launch also advances
				// bgFadeTallyCount and the background fade color.
				while(numFireworksToShoot > 0)
				{
					bgFadeTallyCount++;
					SetBgFadeColor();
					
					LaunchFirework();
					numFireworksToShoot--;
					
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f, 0.6f));
				}
				
				yield return new WaitForSeconds(0.5f);
			}
			else if(endScreenTallyCount == (int)TallySection.NewHighScoreUnlocks)
			{
				if(highScoreAchieved || displayMsg != 0)
				{
					BaseObjectScript.mainScript.SetSoundPitch(1);
					BaseObjectScript.mainScript.PlayThisSound((int)SoundNames.NewHighScore, false);
					
					// For the 0.05 second wait, the stage counter reads one lower, then goes back
					// to this stage.
					endScreenTallyCount--;
					yield return new WaitForSeconds(0.05f); //hold still for a bit
					endScreenTallyCount++;
				}
				
				if(displayMsg != 0)
				{
					showNewUnlockMenu = true;
				}
				
				// Waits frame by frame until showNewUnlockMenu becomes false.
				while(showNewUnlockMenu)
				{
					yield return new WaitForSeconds(0);
				}
			}
			
			// A granted award raises the pitch by 0.05 and plays a hit sound. As with the
			// high-score stage, the counter reads one lower for the zero-second wait.
			if(awardHit)
			{
				tempSoundPitch += 0.05f;
				BaseObjectScript.mainScript.SetSoundPitch(tempSoundPitch);
				BaseObjectScript.mainScript.PlayThisSound((int)SoundNames.PlayerGotHit, false);
				
				endScreenTallyCount--;
				yield return new WaitForSeconds(0f);
				endScreenTallyCount++;
				
				if(!quickTally)
				{
					yield return new WaitForSeconds(0.4f);
				}
				
			}
		} //end of tally counter
		
		// After the loop the stage reads NewHighScoreUnlocks again during the last pause and
		// click. It then becomes Finished, the fade counter is set to -1, the pitch is reset and
		// activeButton is set to 4.
		endScreenTallyCount = (int)TallySection.NewHighScoreUnlocks;
		
		if(!quickTally)
		{
			yield return new WaitForSeconds(1.0f);
			
			BaseObjectScript.mainScript.PlayThisSound((int)SoundNames.ClickNoise3, false);
			
		}
		
		endScreenTallyCount = (int)TallySection.Finished;
		bgFadeTallyCount = -1;
		
		BaseObjectScript.mainScript.SetSoundPitch(1);
		activeButton = 4;
		
	}
}
