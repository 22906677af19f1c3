/*
 * Draws the HUD's immediate-mode menu screens (about, head shop, stats, pause and end of level)
 * and the button and label helpers they share. Every call redraws the screen for the current
 * frame. Each screen lays its buttons out in two GUI groups, groupPos and groupPos_B, and reuses
 * the shared tempRect field as a scratch rectangle, so each placement either sets the rect fully
 * or moves it relative to the one before. Each indexed button bumps a local counter that is passed
 * to DoPsButton, and the final count is stored in activeButtonMax. Menu switches set currentMenu
 * to 19 and put the destination in nextMenu.
 */
using UnityEngine;

public partial class HUDScript_SS : HUDParentScript
{
    void DrawAboutButtons()
	{
        // The counter numbers the buttons in draw order. DrawWebsiteAndVersion also takes a slot,
        // and the final value becomes activeButtonMax.
        int buttonCounter = 0;
		
		GUI.BeginGroup(groupPos);
		
		// x is the group origin plus 5% of the width. y scales with Screen.width rather than
		// height, so on a 1920x1080 screen the button sits 576 pixels down.
		tempRect.x = groupPos.x + (Screen.width * 0.05f);
        tempRect.y = Screen.width * 0.30f;
		tempRect.width = buttonSize.x * 0.9f;
		tempRect.height = buttonSize.y * 0.9f;

        buttonCounter++;
		// The action fires on a pointer click through GUI.Button or on an indexed press through
		// DoPsButton with this button's number. Either way it is ignored during a menu transition.
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
            if(!IsMenuInTransition())
            {
                PlayButtonClickSound();
				// The fade starts part way, at fadeTimerMax * fadeFraction, rather than from zero.
				fadeTimer = fadeTimerMax * fadeFraction;
				
				SetJumpButtonVisible(false);
				SetAttackButtonVisible(false);
				
				// The help origin flags and helpMenu are set before the menu switch so the help
				// screen has them when it is first drawn. The pause menu sets both flags false
				// instead.
				helpCalledFromMainMenu = true;
				helpCalledFromMainGame = false;
				helpMenu = 1;
				currentMenu = 19;
				nextMenu = 15;
				
				// The logo is hidden when leaving for help, and DrawBackButton's caller shows it
				// again on return.
				TitleLogo_Hide(false,true);
			}
		}
		
		DrawButtonText(tempRect, "How To\nPlay", false);
		
		DrawCopyright();

        buttonCounter++;
		DrawWebsiteAndVersion(buttonCounter);

        buttonCounter++;
        DrawSpecialThanks();
		
		GUI.EndGroup();
		
		GUI.BeginGroup(groupPos_B);
		
		// The second group's column starts at 68% of the screen width and 10% of the width down.
		tempRect.x = groupPos_B.x + (Screen.width * 0.68f);
		tempRect.y = Screen.width * 0.1f;
		tempRect.width = buttonSize.x * 1.05f;
		tempRect.height = buttonSize.y;

        buttonCounter++;
		// These two buttons only play sound 4, at pitch 1.0 and 1.1. They change no menu, and
		// DrawBackButton puts the pitch back to 1.0.
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.SetSoundPitch(1.0f);
				BaseObjectScript.mainScript.PlayThisSound(4,true);
			}
		}
		
		DrawButtonText(tempRect, "Alex\nMorgan", false);
		
		// The next button is stacked below with a gap of 10% of the button height.
		tempRect.y += tempRect.height * 1.1f;

        buttonCounter++;
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.SetSoundPitch(1.1f);
				BaseObjectScript.mainScript.PlayThisSound(4,true);
			}
		}
		
		DrawButtonText(tempRect, "Jamie\nCarter", false);

        buttonCounter++;
		// DrawBackButton returns true only when it accepted input outside a transition, so the
		// logo is shown only then.
		if(DrawBackButton(2, buttonCounter))
		{
			TitleLogo_Show(true, false);
		}
		
		DrawAudioButtons(false);
		
		GUI.EndGroup();
		
		// Two invisible corner buttons sit outside both groups and share the numCheatTouches
		// count. On the top-left corner, reaching 10 resets the count and calls
		// UnlockLevelsCheat(false).
		tempRect.width = levelButtonSize.x * 0.7f;
		tempRect.height = levelButtonSize.y * 0.7f;
		tempRect.x = 0.0f;
		tempRect.y = 0.0f;
		if(GUI.Button(tempRect,string.Empty, blankStyle))
		{
			if(!IsMenuInTransition())
			{
				numCheatTouches++;
				if(numCheatTouches == 10)
				{
					numCheatTouches = 0;
					UnlockLevelsCheat(false);
				}
			}
		}
		
		// On the top-right corner, reaching 10 calls LockLevelsCheat(false) without resetting, so
		// further taps climb to 30, which calls LockLevelsCheat(true) and resets. Taps on both
		// corners add to one count: 9 top-left taps then 1 top-right tap reach 10 on the right
		// side.
		tempRect.x = Screen.width - tempRect.width;
		tempRect.y = 0.0f;
		if(GUI.Button(tempRect,string.Empty, blankStyle))
		{
			if(!IsMenuInTransition())
			{
				numCheatTouches++;
				if(numCheatTouches == 10)
				{
					LockLevelsCheat(false);
				}
				else if(numCheatTouches == 30)
				{
					numCheatTouches = 0;
					LockLevelsCheat(true);
				}
			}
		}

        // Records how many indexed buttons this screen drew this frame.
        activeButtonMax = buttonCounter;
	}
	
	/// <summary>
	/// Draws the title twice. First comes a black shadow at 80% alpha, then the same text 2 pixels
	/// up and left, with red and green set to buttonPulseTime / 1.3. A pulse of 1.3 gives (1, 1,
	/// 0.2), and lower pulses darken it.
	/// </summary>
	void DrawHeadShopLogo()
	{
		tempRect.width = Screen.width * 0.5f;
		tempRect.height = Screen.width * 0.06f;
		tempRect.x = (Screen.width - tempRect.width) * 0.5f;
        tempRect.y = Screen.height * 0.07f;
		
		tempLabel = "The Head Shop";
		GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.8f);
		GUI.Label(tempRect, tempLabel, RegularButtonTextStyle);
		
		tempRect.x -= 2.0f;
		tempRect.y -= 2.0f;
		
		float flashAlpha = buttonPulseTime / 1.3f;
		GUI.color = new Color(flashAlpha, flashAlpha, 0.2f, 1.0f);
		GUI.Label(tempRect, tempLabel, RegularButtonTextStyle);
		
		GUI.color = Color.white;
	}
	
	void DrawExtrasButtons()
	{
        int buttonCounter = 0;
		// The clamp keeps the back button's scale factor, 2 - tempTimer, between 0.975 and 1.025.
		float tempTimer = Mathf.Clamp(buttonPulseTime, 0.975f, 1.025f);
		
		GUI.BeginGroup(groupPos);

        // The logo overwrites tempRect, so the button layout below sets all four fields again
        // afterwards.
        DrawHeadShopLogo();
		
		tempRect.width = buttonSize.x * 0.775f;
		tempRect.height = buttonSize.y * 0.65f;
		tempRect.x = groupPos.x + Screen.width * 0.075f;
        tempRect.y = Screen.width * 0.07f;

        buttonCounter++;
		// The left column holds head types 6, 5 and 4. Clicking sets the head even while locked,
		// and only the lock icon reflects enemyHeadsUnlocked == 0. The back handler below removes
		// a locked head that is still being worn.
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(2,true);
				BaseObjectScript.theHeadsScript.SetHeadType(6);
			}
		}
		DrawHeadShopButtonText(tempRect, "Werebull");
		if(enemyHeadsUnlocked == 0)
		{
			DrawLockIconForHeads(tempRect);
		}
		
		tempRect.y += tempRect.height * 1.1f;

        buttonCounter++;
        if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(2,true);
				BaseObjectScript.theHeadsScript.SetHeadType(5);
			}
		}
		DrawHeadShopButtonText(tempRect, "Pumpkin");
		if(enemyHeadsUnlocked == 0)
		{
			DrawLockIconForHeads(tempRect);
		}
		
		tempRect.y += tempRect.height * 1.1f;

        buttonCounter++;
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(2,true);
				BaseObjectScript.theHeadsScript.SetHeadType(4);
			}
		}
		DrawHeadShopButtonText(tempRect, "Kleer");
		if(enemyHeadsUnlocked == 0)
		{
			DrawLockIconForHeads(tempRect);
		}
		
		// The dehead button exists only while a head is worn. It clones and detaches the head,
		// then sets type 0. Its counter slot appears only then, so the right column's indices
		// shift by one depending on head state.
		if(BaseObjectScript.theHeadsScript.IsAnyHeadActive())
		{
			tempRect.width = buttonSize.x * 0.7f;
			tempRect.height = buttonSize.y * 0.6f;
			tempRect.x = groupPos.x + (Screen.width - tempRect.width) * 0.5f;
			tempRect.y = Screen.height * 0.65f;

            buttonCounter++;
			if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
			{
				if(!IsMenuInTransition())
				{
					BaseObjectScript.mainScript.PlayThisSound(3,true);
					BaseObjectScript.theHeadsScript.CloneAndDetachHead();
					BaseObjectScript.theHeadsScript.SetHeadType(0);
				}
			}
			DrawHeadShopButtonText(tempRect, "dehead");
		}
		
		GUI.EndGroup();
		
		GUI.BeginGroup(groupPos_B);
		
		tempRect.width = buttonSize.x * 0.725f;
		tempRect.height = buttonSize.y * 0.65f;
		// The right column is right-aligned, with its right edge at 92.5% of the screen width
		// inside group B.
		tempRect.x = groupPos_B.x + Screen.width * 0.925f - tempRect.width;
        tempRect.y = Screen.width * 0.07f;

        buttonCounter++;
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(2,true);
				BaseObjectScript.theHeadsScript.SetHeadType(3);
			}
		}
		DrawHeadShopButtonText(tempRect, "Zombie\nSam");
		// Hero heads 3, 2 and 1 are gated by heroHeadsUnlocked, the same way enemy heads are gated
		// by enemyHeadsUnlocked.
		if(heroHeadsUnlocked == 0)
		{
			DrawLockIconForHeads(tempRect);
		}
		
		tempRect.y += tempRect.height * 1.1f;

        buttonCounter++;
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(2,true);
				BaseObjectScript.theHeadsScript.SetHeadType(2);
			}
		}
		DrawHeadShopButtonText(tempRect, "Lame\nKnight");
		if(heroHeadsUnlocked == 0)
		{
			DrawLockIconForHeads(tempRect);
		}
		
		tempRect.y += tempRect.height * 1.1f;

        buttonCounter++;
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
			if(!IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(2,true);
				BaseObjectScript.theHeadsScript.SetHeadType(1);
			}
		}
		DrawHeadShopButtonText(tempRect, "Fork\nParker");
		if(heroHeadsUnlocked == 0)
		{
			DrawLockIconForHeads(tempRect);
		}
		
		tempRect.x += tempRect.width * 0.2f;
		tempRect.y += tempRect.height * 1.1f;
		tempRect.width *= (2.0f - tempTimer);
		tempRect.height *= 1.3f;
		tempRect.height *= (2.0f - tempTimer);

        buttonCounter++;
		// The body also runs when isCirclePressed is still set. DrawBackButton leaves that flag
		// set when it saw the press during a transition.
		if(DrawBackButton(2, buttonCounter) || isCirclePressed)
		{
			// && binds tighter than ||, so the test is (enemy head worn and enemy pack not owned)
			// or (hero head worn and hero pack not owned). When it holds, the head is detached and
			// reset with a message.
			if(BaseObjectScript.theHeadsScript.IsEnemyHeadActive() && enemyHeadsUnlocked <= 0 || BaseObjectScript.theHeadsScript.IsHeroHeadActive() && heroHeadsUnlocked <= 0)
			{
				AddSystemMessage("To keep your head on you must purchase the head pack");
				BaseObjectScript.mainScript.PlayThisSound(3,true);
				BaseObjectScript.theHeadsScript.CloneAndDetachHead();
				BaseObjectScript.theHeadsScript.SetHeadType(0);
			}
			TitleLogo_Show(true, false);
		}
		
		GUI.EndGroup();
		
		// Alignment is changed on the shared style and restored afterwards, so other labels that
		// use MediumTextStyle keep their alignment.
		if(!IsMenuInTransition())
		{
			TextAnchor oldAnchor = MediumTextStyle.alignment;
			MediumTextStyle.alignment = TextAnchor.UpperCenter;
			
			string descriptionString = GetHeadDescription();
			// The rect is sized to the measured text, centered horizontally, and placed at 82.5%
			// of the screen height.
			Vector2 stringSize = MediumTextStyle.CalcSize(new GUIContent(descriptionString));
			tempRect.width = stringSize.x;
			tempRect.height = stringSize.y;
			tempRect.x = (Screen.width - tempRect.width) * 0.5f;
			tempRect.y = Screen.height	* 0.825f;
			GUI.color = button_shadow_color;
			GUI.Label(tempRect,descriptionString, MediumTextStyle);
			
			MediumTextStyle.alignment = oldAnchor;
			GUI.color = Color.white;
		}

        activeButtonMax = buttonCounter;
	}
	
	/// <summary>
	/// Returns an empty string when no head is worn. The enemy check comes first, so its text wins
	/// if both checks report true.
	/// </summary>
	string GetHeadDescription()
	{
		string theLabel = string.Empty;
		
		if(BaseObjectScript.theHeadsScript.IsEnemyHeadActive())
		{
			theLabel = "While wearing this head\nYour rage meter cools faster";
		}
		else if(BaseObjectScript.theHeadsScript.IsHeroHeadActive())
		{
			theLabel = "While wearing this head\nYou can die once and\nStill get a perfect bonus";
		}
		
		return theLabel;
	}
	
	/// <summary>
	/// Builds one multi-line label every frame. The three level counts come from ComputeStats and
	/// the rest from player script getters. The rect covers the whole screen and is offset by 1%.
	/// </summary>
	void DrawStatsButtons()
	{
        int buttonCounter = 0;
		
		GUI.BeginGroup(groupPos);
		
		tempRect.width = Screen.width;
		tempRect.height = Screen.height;
		tempRect.x = Screen.width * 0.01f;
		tempRect.y = Screen.height * 0.01f;
		
		tempLabel = string.Empty;
		
		tempLabel += "Levels Completed: " + numLevelsFinished;
		tempLabel += "\nBonuses Achieved: " + numBonusesAchieved;
		tempLabel += "\nPerfect Bonuses Achieved: " + numPerfectBonusesAchieved;
		
		tempLabel += "\n\nRun Distance: " + BaseObjectScript.thePlayerScript.GetTotalDistanceRun();
		tempLabel += "\nKamikazes Splattered: " + BaseObjectScript.thePlayerScript.GetTotalDamageTaken();
		tempLabel += "\nRage Explosions: " + BaseObjectScript.thePlayerScript.GetTotalPlayerSuicides();
		tempLabel += "\nPowerups Picked Up: " + BaseObjectScript.thePlayerScript.GetNumPickupsPickedUp();
		
		tempLabel += "\n\nObjects Smashed: " + BaseObjectScript.thePlayerScript.GetNumObstaclesSmashed();
		tempLabel += "\nMissiles Kicked: " + BaseObjectScript.thePlayerScript.GetNumMissilesKicked();
		tempLabel += "\nBombs Booted: " + BaseObjectScript.thePlayerScript.GetNumBombsKicked();
		tempLabel += "\nFrogs Punted: " + BaseObjectScript.thePlayerScript.GetNumPuntablesPunted();
		
		tempLabel += "\nObjects Destroyed By Missiles: " + BaseObjectScript.thePlayerScript.GetNumMissilesHitObstacles();
		tempLabel += "\nMissiles Exploded By Frogs: " + BaseObjectScript.thePlayerScript.GetNumFrogsHitMissiles();
		
		tempLabel += "\n\nDamage Dealt To Sam: " + BaseObjectScript.thePlayerScript.GetNumSamDamageDealt();
		tempLabel += "\nSam Chunked: " + BaseObjectScript.thePlayerScript.GetNumTimesSamChunked();
		
		GUI.Label(tempRect, tempLabel, SmallTextStyle);

        // DrawScoreModifier picks its layout from currentButtonSet.
        DrawScoreModifier();
		
		GUI.EndGroup();
		
		GUI.BeginGroup(groupPos_B);

        // From the main menu, Back goes to menu 2 and shows the logo. Otherwise it goes to menu 18
        // and ignores the returned value.
        if(statsCalledFromMainMenu)
        {
            buttonCounter++;
            if(DrawBackButton(2, buttonCounter))
            {
                TitleLogo_Show(true, false);
            }
        }
        else
        {
            buttonCounter++;
            DrawBackButton(18, buttonCounter);
        }
		
		GUI.EndGroup();

        activeButtonMax = buttonCounter;
	}

    /// <summary>
    /// Reads the PlayerPrefs keys level1 to level40 and counts each level's stored value against
    /// three thresholds. A value of 3 or more counts as finished, 4 or more as a bonus, and 5 or
    /// more as a perfect bonus, so a level stored as 5 counts in all three. Missing keys read as 0
    /// and count in none. The end screen calls this before switching to the stats menu.
    /// </summary>
    void ComputeStats()
    {
        numLevelsFinished = 0;
		for(int i=1; i<41; i++)
		{
			if(PlayerPrefs.GetInt("level" + i) >= 3)
			{
				numLevelsFinished++;
			}
		}
		
        numBonusesAchieved = 0;
		for(int i=1; i<41; i++)
		{
			if(PlayerPrefs.GetInt("level" + i) >= 4)
			{
				numBonusesAchieved++;
			}
		}

        numPerfectBonusesAchieved = 0;
		for(int i=1; i<41; i++)
		{
			if(PlayerPrefs.GetInt("level" + i) >= 5)
			{
				numPerfectBonusesAchieved++;
			}
		}

        // Then asks the player script to recompute its stat modifiers.
        BaseObjectScript.thePlayerScript.ComputeStatModifiers();
    }

    /// <summary>
    /// Alignment is set to UpperCenter on the shared style for one label and then restored.
    /// </summary>
    void DrawLabel_Centered(Rect theRect, string theString, GUIStyle theStyle)
    {
        TextAnchor oldAnchor = theStyle.alignment;
        theStyle.alignment = TextAnchor.UpperCenter;
        GUI.Label(tempRect, theString, theStyle);
        theStyle.alignment = oldAnchor;
    }

    /// <summary>
    /// Two labels are stacked one row apart, starting at 12.5% of the width and 2.5% of the height.
    /// </summary>
    void DrawPlayerLevelAndStatPoints()
    {
        tempRect.width = Screen.width * 0.6f;
        tempRect.height = Screen.height * 0.06f;
        tempRect.x = Screen.width * 0.125f;
        tempRect.y = Screen.height * 0.025f;

        GUI.color = Color.white;
        GUI.Label(tempRect, "Player Level: " + BaseObjectScript.thePlayerScript.GetPlayerLevel(), MediumTextStyle);

        tempRect.y += tempRect.height;

        GUI.Label(tempRect, "Upgrade Points: " + BaseObjectScript.thePlayerScript.GetStatPoints(), MediumTextStyle);
    }

    /// <summary>
    /// On button set 16 the modifier is a compact label at the top right. Otherwise it is a heading
    /// plus a large value near the bottom. decimal.Round with one digit rounds halves to even, so
    /// 1.25 shows as 1.2 and 1.35 as 1.4.
    /// </summary>
    void DrawScoreModifier()
    {
        if(currentButtonSet == 16)
        {
            string modString = "Score Modifier: " + decimal.Round((decimal)BaseObjectScript.thePlayerScript.GetScoreModifier(), 1) + "x";
            Vector2 stringSize = MediumTextStyle.CalcSize(new GUIContent(modString));
            tempRect.width = stringSize.x;
            tempRect.height = stringSize.y;
            // The right edge ends 0.4 of the label's width in from the screen edge.
            tempRect.x = Screen.width - tempRect.width * 1.4f;
            tempRect.y = Screen.height * 0.025f;
            GUI.Label(tempRect, modString, MediumTextStyle);
        }
        else
        {
            tempRect.width = buttonSize.x * 1.25f;
            tempRect.height = buttonSize.y;
            tempRect.x = groupPos.x + (Screen.width - tempRect.width) * 0.6f;
            tempRect.y = Screen.height - tempRect.height * 1.1f;

            GUI.color = button_shadow_color;
            DrawLabel_Centered(tempRect, "Score Modifier:", MediumTextStyle);
            // The value is drawn 3% of the screen width below the heading.
            tempRect.y += Screen.width * 0.03f;
            DrawLabel_Centered(tempRect, string.Empty + decimal.Round((decimal)BaseObjectScript.thePlayerScript.GetScoreModifier(), 1) + "x", HugeBoinkTextStyle);
            GUI.color = Color.white;
        }
    }

    /// <summary>
    /// Shows the head pack price in the top-left corner at (3, 3), sized to the measured text.
    /// </summary>
    void DrawTapjoyHeadInfo()
    {
        string headInfoString = "Head packs cost " + headPackPrice_tapJoyPoints + " gravy";
        Vector2 stringSize = MediumTextStyle.CalcSize(new GUIContent(headInfoString));

        tempRect.width = stringSize.x;
        tempRect.height = stringSize.y;
        tempRect.x = 3.0f;
        tempRect.y = 3.0f;

        GUI.color = Color.white;
        GUI.Label(tempRect, headInfoString, MediumTextStyle);
    }
	/// <summary>
	/// Shows the current point balance in the bottom-left corner, sized to the measured text.
	/// </summary>
	void DrawCurrentTapjoyPoints()
	{
		string pointsString = "Current gravy: " + currentTapPoints;
		Vector2 stringSize = MediumTextStyle.CalcSize(new GUIContent(pointsString));
		
		tempRect.width = stringSize.x;
		tempRect.height = stringSize.y;
		tempRect.x = 3.0f;
		tempRect.y = Screen.height - tempRect.height;
		
		GUI.Label(tempRect, pointsString, MediumTextStyle);
	}
    /// <summary>
    /// Draws a cyan three-line notice in the lower right, starting at 70% of the width and 60% of
    /// the height.
    /// </summary>
    void DrawPreviewBuildText()
    {
        tempRect.width = Screen.width * 0.7f;
        tempRect.height = Screen.height * 0.3f;
        tempRect.x = Screen.width * 0.7f;
        tempRect.y = Screen.height * 0.6f;

        GUI.color = Color.cyan;
        GUI.Label(tempRect, "*Preview Build*\nActual game utilizes\ntouch controls.", MediumTextStyle);
        GUI.color = Color.white;
    }

    /// <summary>
    /// Places the notice flush with the bottom-right corner, using the measured text size.
    /// </summary>
    void DrawPressBuildText()
    {
        string pressString = "*Preview Build*";
        Vector2 stringSize = MediumTextStyle.CalcSize(new GUIContent(pressString));
        tempRect.width = stringSize.x;
        tempRect.height = stringSize.y;
        tempRect.x = Screen.width - tempRect.width;
        tempRect.y = Screen.height - tempRect.height;

        GUI.color = Color.cyan;
        GUI.Label(tempRect, pressString, MediumTextStyle);
        GUI.color = Color.white;
    }

    /// <summary>
    /// Two XP labels are stacked at 60% of the width, in the same rows as the player level labels.
    /// </summary>
    void DrawExperienceLevels()
    {
        tempRect.width = Screen.width * 0.6f;
        tempRect.height = Screen.height * 0.06f;
        tempRect.x = Screen.width * 0.6f;
        tempRect.y = Screen.height * 0.025f;

        GUI.color = Color.white;
        GUI.Label(tempRect, "Total XP: " + BaseObjectScript.thePlayerScript.GetPlayerXP(), MediumTextStyle);

        tempRect.y += tempRect.height;

        GUI.Label(tempRect, "Next Level: " + BaseObjectScript.thePlayerScript.GetRemainingXPNeededForNextLevel() + " XP", MediumTextStyle);
    }
	
	/// <summary>
	/// The left group holds How To Play and Restart, plus the audio, level, high score and
	/// objective displays. The right group holds Resume, Quit and the score modifier.
	/// </summary>
	void DrawPauseButtons()
	{
        int buttonCounter = 0;
		
		GUI.BeginGroup(groupPos);
		
		tempRect.width = buttonSize.x;
		tempRect.height = buttonSize.y;
		// How To Play is centered, then moved left by 1.15 button widths. Restart takes the
		// centered slot after it.
		tempRect.x = groupPos.x + (Screen.width - tempRect.width) * 0.5f - tempRect.width * 1.15f;
		tempRect.y = (Screen.height * 0.35f);

        buttonCounter++;
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter))
		{
            if(!IsMenuInTransition())
            {
                PlayButtonClickSound();
				fadeTimer = fadeTimerMax * fadeFraction;
				
				SetJumpButtonVisible(false);
				SetAttackButtonVisible(false);
				
				helpCalledFromMainMenu = false;
				helpCalledFromMainGame = false;
				helpMenu = 1;
				currentMenu = 19;
				nextMenu = 15;
			}
		}
		
		DrawButtonText(tempRect, "How To\nPlay", false);
		
		tempRect.x += tempRect.width * 1.15f;

        buttonCounter++;
		// Precedence makes this (click and not in transition) or attackPressedDown. A pending
		// attack press therefore restarts even during a transition, and the flag is cleared after
		// use. Resume with pausePressedDown and Quit with jumpPressedDown work the same way.
		if((GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter)) && !IsMenuInTransition() || attackPressedDown)
		{
			PlayButtonClickSound();
			
			StartNewGame(currentLevelNum, true, false);
			displayMsg = 0;
			
			// buttonClicked and buttonClickedTimer are the values DrawMenuButtonText checks to
			// highlight the clicked label.
			buttonClicked = "Restart";
			buttonClickedTimer = 0.3f;
			attackPressedDown = false;
		}

		DrawButtonText(tempRect, "Restart", false);
		
		DrawAudioButtons(true);

		DisplayLevelNum();
        DisplayHighScore();
		DisplayObjective();

		GUI.EndGroup();
		
		GUI.BeginGroup(groupPos_B);
		
		tempRect.width = buttonSize.x;
		tempRect.height = buttonSize.y;
		// Resume mirrors How To Play: centered, then moved right by 1.15 widths.
		tempRect.x = groupPos_B.x + (Screen.width - tempRect.width) * 0.5f + tempRect.width * 1.15f;
		tempRect.y = (Screen.height * 0.35f);

        buttonCounter++;
		if((GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter)) && !IsMenuInTransition() || pausePressedDown)
		{
			PlayButtonClickSound();
			
			SetGamePaused(false);
			
			buttonClicked = "Resume";
			buttonClickedTimer = 0.3f;
			pausePressedDown = false;
		}

		DrawButtonText(tempRect, "Resume", false);
		
		// Quit sits 1.5 button heights lower at 60% of the size and is centered.
		tempRect.y += tempRect.height * 1.5f;
		tempRect.width = buttonSize.x * 0.6f;
		tempRect.height = buttonSize.y * 0.6f;
		tempRect.x = groupPos_B.x + (Screen.width - tempRect.width) * 0.5f;

        buttonCounter++;
		if((GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter)) && !IsMenuInTransition() || jumpPressedDown)
		{
			PlayButtonClickSound();
			
			// Quit unpauses, returns the game to the PREMENU state and menu 2, and resets the
			// head. CancelInvoke with no arguments stops every pending Invoke on this component.
			// Event 3 is then logged with the level number.
			SetGamePaused(false);
			BaseObjectScript.mainScript.GoToState((int)EnumScript.GameStates.PREMENU);
			
			currentMenu = 19;
			nextMenu = 2;
			TitleLogo_Show(true, true);

            BaseObjectScript.theHeadsScript.ResetHead();

			buttonClicked = "Quit";
			buttonClickedTimer = 0.3f;
			jumpPressedDown = false;
			CancelInvoke();
			
			LogFlurryEvent(3, currentLevelNum, 0.0f);
		}

		DrawButtonText(tempRect, "Quit", false);

        DrawScoreModifier();
		
		GUI.EndGroup();

        activeButtonMax = buttonCounter;
	}
	
	void DrawEndScreenButtons()
	{
        // Buttons appear only once endScreenTallyCount has reached TallySection.Finished. Layout
        // positions are still advanced before that, so later placements stay the same.
        int endScreenButtonCounter = 0;
		
		GUI.BeginGroup(groupPos);
		
		tempRect.width = buttonSize.x * 0.725f;
		tempRect.height = buttonSize.y * 0.65f;
        tempRect.x = groupPos.x + Screen.width * 0.075f;
        tempRect.y = Screen.width * 0.14f;
		
		if(endScreenTallyCount >= (int)TallySection.Finished)
		{
            endScreenButtonCounter++;
			if((GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, endScreenButtonCounter)) && !IsMenuInTransition() || jumpPressedDown)
			{
				PlayButtonClickSound();
				currentMenu = 19;
				nextMenu = 2;
				BaseObjectScript.mainScript.GoToState((int)EnumScript.GameStates.PREMENU);
				displayMsg = 0;
				TitleLogo_Show(true, true);

                buttonClicked = "Main\nMenu";
                buttonClickedTimer = 0.3f;
                jumpPressedDown = false;
			}
			DrawButtonText(tempRect, "Main\nMenu", false);
		}
		
		tempRect.y += tempRect.height * 1.25f;

        // Marks the y just below the Stats slot, for the final score. With width 1920 and
        // buttonSize.y 100, the first y is 268.8 and the height 65. The second y is 350.05, so
        // menuYPos is (int)434.55 = 434.
        int menuYPos = (int)(tempRect.y + tempRect.height * 1.3f - 0.0f);

		if(endScreenTallyCount >= (int)TallySection.Finished)
		{
            endScreenButtonCounter++;
			if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, endScreenButtonCounter))
			{
				if(!IsMenuInTransition())
				{
					PlayButtonClickSound();
                    fadeTimer = fadeTimerMax * fadeFraction;
					// statsCalledFromMainMenu = false makes the stats Back button return to menu
					// 18. ComputeStats refreshes the counts before the stats screen draws.
					statsCalledFromMainMenu = false;
                    currentMenu = 19;
                    nextMenu = 17;
                    TitleLogo_Show(false, true);
					
					buttonClicked = "Stats";
					buttonClickedTimer = 0.3f;
					attackPressedDown = false;
                    ComputeStats();
	
				}
			}
			DrawButtonText(tempRect, "Stats", false);
		}
		
		GUI.EndGroup();
		
		GUI.BeginGroup(groupPos_B);
		
		tempRect.width = buttonSize.x * 0.725f;
		tempRect.height = buttonSize.y * 0.65f;
        tempRect.x = groupPos_B.x + Screen.width * 0.925f - tempRect.width;
        tempRect.y = Screen.width * 0.14f;
		
		if(endScreenTallyCount >= (int)TallySection.Finished)
		{
            endScreenButtonCounter++;
			if((GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, endScreenButtonCounter)) && !IsMenuInTransition() || pausePressedDown)
			{
				StartNewGame(currentLevelNum, true, false);
				displayMsg = 0;
				
				buttonClicked = "Replay";
				buttonClickedTimer = 0.3f;
				attackPressedDown = false;
				pausePressedDown = false;
			}
			DrawButtonText(tempRect, "Replay", false);
		}
		
		tempRect.y += tempRect.height * 1.25f;
		// Next Level is offered only for levels 1 to 39 when showGetMoreGame is off. Above level
		// 14 it also requires the full game to be unlocked.
		if(currentLevelNum >= 1 && currentLevelNum < 40 && !showGetMoreGame)
		{
			if(IsFullGameUnlocked() || currentLevelNum <= 14)
			{
				if(endScreenTallyCount >= (int)TallySection.Finished)
				{
					int newLevelNum = currentLevelNum+1;
                    
                    endScreenButtonCounter++;
					if((GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, endScreenButtonCounter)) && !IsMenuInTransition() || attackPressedDown)
					{
						// In demo mode, or in freemium mode while locked, ChooseNextDemoLevel
						// receives the current level number. Otherwise the next level starts, and
						// level 21 loads jungle assets first.
						if(IsDemoActive() || (IsFreemiumActive() && !IsFullGameUnlocked()))
						{
							ChooseNextDemoLevel(newLevelNum-1);
						}
						else
						{
							if(newLevelNum == 21)
							{
								LoadJungleAssets();
							}
							StartNewGame(newLevelNum, true, false);
						}
						displayMsg = 0;
						// Resetting the tally hides the end-screen buttons again until the next
						// tally finishes.
						endScreenTallyCount = 0;
						
						buttonClicked = "Next\nLevel";
						buttonClickedTimer = 0.3f;
						attackPressedDown = false;
					}
					DrawButtonText(tempRect, "Next\nLevel", false);
				}
			}
		}
		
		GUI.EndGroup();
		
		if(!IsMenuInTransition())
		{
			// The completion text and final score are hidden during transitions. The score uses
			// menuYPos from the left group.
			DisplayLevelCompleteText();
			DisplayFinalScore(menuYPos);
		}

        activeButtonMax = endScreenButtonCounter;
	}
	
	/// <summary>
	/// Always places itself at the bottom right at 85% of the level button size, overwriting
	/// whatever tempRect held. A pending isCirclePressed also triggers it, and the flag is cleared
	/// only when input is accepted. Accepting input switches to menuNum and resets the sound pitch
	/// to 1.0.
	/// </summary>
	bool DrawBackButton(int menuNum, int buttonCounter)
	{
		bool receivedInput = false;
		tempRect.width = levelButtonSize.x * 0.85f;
		tempRect.height = levelButtonSize.y * 0.85f;
		tempRect.x = Screen.width - tempRect.width * 1.1f;
		tempRect.y = Screen.height - tempRect.height * 1.1f;
		
		if(GUI.Button(tempRect, string.Empty, ButtonStyle_A) || DoPsButton(tempRect, buttonCounter) || isCirclePressed)
		{
			if(!IsMenuInTransition())
			{
				PlayButtonClickSound();
				isCirclePressed = false;
				currentMenu = 19;
				nextMenu = menuNum;
				
				BaseObjectScript.mainScript.SetSoundPitch(1.0f);
				
				receivedInput = true;
			}
		}
		DrawButtonText(tempRect, "Back", false);
		
		return receivedInput;
	}
	
	/// <summary>
	/// Draws nothing during transitions. Content colour is set for the label and reset to white
	/// afterwards.
	/// </summary>
	void DrawButtonText(Rect theRect, string theText, bool isLevelSelector)
	{
		if(IsMenuInTransition())
		{
			return;
		}
		
		GUI.contentColor = button_text_color;
		
		if(isLevelSelector)
		{
			GUI.Label(theRect, theText, RegularButtonTextStyle);
		}
		else
		{
			GUI.Label(theRect, theText, RegularButtonTextStyle);
		}
		
		GUI.contentColor = Color.white;
	}
	
	/// <summary>
	/// Rect is a struct, so the 1% nudge by screenWidthMod and screenHeightMod changes only this
	/// copy, not the caller's tempRect. The shared style's alignment is set to MiddleCenter and
	/// restored.
	/// </summary>
	void DrawHeadShopButtonText(Rect theRect, string theText)
	{
        if(IsMenuInTransition())
		{
			return;
		}

        TextAnchor oldAnchor = SmallTextStyle.alignment;
        SmallTextStyle.alignment = TextAnchor.MiddleCenter;
		
		theRect.x += screenWidthMod * 0.01f;
        theRect.y -= screenHeightMod * 0.01f;

        GUI.contentColor = button_text_color;
        GUI.Label(theRect, theText, SmallTextStyle);

        SmallTextStyle.alignment = oldAnchor;
        GUI.contentColor = Color.white;
	}
	
	/// <summary>
	/// Draws the text twice, like a shadow. The first pass uses the text colour while any click
	/// timer runs, and otherwise the shadow colour scaled by buttonPulseTime. The second pass, 2
	/// pixels up and left, uses the shadow colour only for the label matching buttonClicked while
	/// the timer runs. The style is shared, so its alignment is restored at the end.
	/// </summary>
	void DrawMenuButtonText(Rect theRect, string theText, bool anchorOnRightSide)
	{
		GUIStyle theStyle = HugeBoinkTextStyle;
		TextAnchor theAnchor = theStyle.alignment;
		
		if(anchorOnRightSide)
		{
			theStyle.alignment = TextAnchor.UpperRight;
		}
		
		if(buttonClickedTimer > 0.0f)
		{
			GUI.contentColor = button_text_color;
		}
		else
		{
			GUI.contentColor = new Color(button_shadow_color.r * buttonPulseTime, button_shadow_color.g * buttonPulseTime, button_shadow_color.b * buttonPulseTime, 1.0f);
		}
		GUI.Label(theRect, theText, theStyle);
		
		theRect.x -= 2;
		theRect.y -= 2;
		
		if(buttonClickedTimer > 0.0f && buttonClicked == theText)
		{
			GUI.contentColor = button_shadow_color;
		}
		else
		{
			GUI.contentColor = button_text_color;
		}
		GUI.Label(theRect, theText, theStyle);
		GUI.contentColor = Color.white;
		
		theStyle.alignment = theAnchor;
	}
	
	/// <summary>
	/// Sets playerSuicidedThisRound to true.
	/// </summary>
	public void SetPlayerSuicidedThisRound()
	{
		playerSuicidedThisRound = true;
	}
	
	/// <summary>
	/// The first damage taken while a hero head is worn only sets extraHeadLifeUsed, and later
	/// damage sets playerWasDamagedThisRound. With a hero head worn, one hit leaves the damage flag
	/// clear and a second hit sets it. Without a hero head, the first hit sets it.
	/// </summary>
	public void SetPlayerWasDamagedThisRound()
	{
		if(!extraHeadLifeUsed && BaseObjectScript.theHeadsScript.IsHeroHeadActive())
		{
			extraHeadLifeUsed = true;
		}
		else
		{
			playerWasDamagedThisRound = true;
		}
	}
}
