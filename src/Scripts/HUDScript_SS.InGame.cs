/*
 * Starts levels and draws the in-game HUD for this partial class. StartNewGame clears the
 * per-round flags and maps the level number to a castle distance, a scoring type and an objective
 * target. It then picks the objective icon, reads the stored high score and schedules the controls
 * screen. DoMainGame draws the distance meter, score, objective counter, banners, buttons,
 * floating scores and damage tint. Every draw method reuses the shared tempRect field and sets the
 * fields it needs before drawing. The Compute methods derive tuning values from stored "level"+N
 * values of 3 or more, and the health methods keep the icons in step with the player's health.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class HUDScript_SS : HUDParentScript
{
	
	/// <summary>
	/// The flag is cleared again by StartNewGame at the start of each level.
	/// </summary>
	public void SetPlayerDiedThisRound() { this.playerDiedThisRound = true; }


	/// <summary>
	/// Chains the demo levels: level 3 leads to 7, 7 leads to 9, and any other number leads to 15.
	/// Passing true for fromPreviousLevel keeps the princess timer running across levels.
	/// </summary>
	void ChooseNextDemoLevel(int tempLevelNum)
	{
		if(tempLevelNum == 3)
		{
			StartNewGame(7, true, false);
		}
		else if(tempLevelNum == 7)
		{
			StartNewGame(9, true, false);
		}
		else
		{
			StartNewGame(15, true, false);
		}
	}




	/// <summary>
	/// Draws and can report a press only when IsXperiaOpen() holds and this button is the active
	/// one; in every other case it returns false without drawing. Rect is a struct, so changing
	/// theRect here leaves the caller's rectangle as it was.
	/// </summary>
	bool DoPsButton(Rect theRect, int thisButtonNum)
	{
		
		if(IsXperiaOpen() && activeButton == thisButtonNum)
		{
			float buttonPulseMod = Mathf.Clamp(buttonPulseTime, 0.875f, 1.00f);
					
			// Moves the icon toward the button's lower right corner. For a 200x100 rect at (0,0),
			// y becomes 100-40=60 and x becomes 200-32.5=167.5.
			theRect.y += theRect.height - (theRect.height*0.4f);
			theRect.x += theRect.width - (theRect.height*0.325f);
			// The icon is a square sized from screenWidthMod, and it pulses because
			// buttonPulseTime is clamped to 0.875..1.
			theRect.width = (screenWidthMod * 0.045f) * buttonPulseMod;
			theRect.height = theRect.width;
			GUI.DrawTexture(theRect, ps_cross_tex);
			
			if(activeButtonPressed)
			{
				return true;
			}
		}
		
		return false;
	}




	/// <summary>
	/// Resets the round state, then sets distance, scoring and objective from levelNum.
	/// currentScoringType must be set before SetupObjectiveCounterMesh and the Sam bark check, both
	/// of which read it.
	/// </summary>
	void StartNewGame(int levelNum, bool fromPreviousLevel, bool needToLogoHide)
	{
		int castleDistanceTemp = 500;
		playerSuicidedThisRound = false;
		playerWasDamagedThisRound = false;
		playerDiedThisRound = false;
		extraHeadLifeUsed = false;	

		drawDebugWindow = false;

		// -1 means no banner; DoMainGame draws a banner only when the value is 0 or more.
		showWinBanner = -1;
		showLoseBanner = -1;


		SetJumpButtonVisible(false);
		SetAttackButtonVisible(false);


		// The princess timer and drawing are reset only on a fresh start, not when a level is
		// chained from the previous one.
		if(!fromPreviousLevel)
		{
			princessTimer = princessTimerMax;
			drawPrincess = false;
		}

		PlayButtonClickSound();
		FadeInBG();
		currentLevelNum = levelNum;
		
		
		
		// Levels in the same group of five share a distance. Levels 5, 10, ..., 40 and 42-46 get
		// -1, and any unlisted number, such as 41, gets 1000.
		switch(currentLevelNum)//make sure levels have at least 2 chunks before castle appears
		{
			case 1:
				castleDistanceTemp = 300;
				break;
			case 2:
			case 3:
				castleDistanceTemp = 650;
				break;
			case 4:
			case 6:
				castleDistanceTemp = 900;
				break;
			case 7:
			case 8:
			case 9:
				castleDistanceTemp = 1250;
				break;
			case 11:
			case 12:
				castleDistanceTemp = 1500;
				break;
			case 13:
			case 14:
				castleDistanceTemp = 1750;
				break;
			case 16:
			case 17:
				castleDistanceTemp = 2000;
				break;
			case 18:
				castleDistanceTemp = 2250;
				break;
			case 19:
				castleDistanceTemp = 2500;
				break;
			case 21:
			case 22:
				castleDistanceTemp = 1500;
				break;
			case 23:
			case 24:
				castleDistanceTemp = 1700;
				break;
			case 26:
			case 27:
				castleDistanceTemp = 1900;
				break;
			case 28:
			case 29:
				castleDistanceTemp = 2200;
				break;
			case 31:
			case 32:
				castleDistanceTemp = 2500;
				break;
			case 33:
			case 34:
				castleDistanceTemp = 2750;
				break;
			case 36:
			case 37:
				castleDistanceTemp = 3000;
				break;
			case 38:
			case 39:
				castleDistanceTemp = 3500;
				break;
			case 5:
			case 10:
			case 15:
			case 20:
			case 25:
			case 30:
			case 35:
			case 40:
			case 42:
			case 43:
			case 44:
			case 45:
			case 46:
				castleDistanceTemp = -1;
				break;
			default:
				castleDistanceTemp = 1000;
				break;
		}
		



		//setup objective target
		switch(currentLevelNum)
		{
			// Within each group of five, the scoring types run Smash, Punt, Missile, MadBomber.
			// Every fifth level is BeatSam, and 42-46 are special modes; those use a target of -1.
			// Any other number sets type 0 and logs an error.
			case 1:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(2);
				break;
			case 2:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(15);
				break;
			case 3:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(8);
				break;
			case 4:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(13);
				break;
			case 6:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(12);
				break;
			case 7:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(35);
				break;
			case 8:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(15);
				break;
			case 9:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(23);
				break;
			case 11:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(22);
				break;
			case 12:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(45);
				break;
			case 13:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(45);
				break;
			case 14:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(30);
				break;
			case 16:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(25);
				break;
			case 17:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(45);
				break;
			case 18:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(30);
				break;
			case 19:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(45);
				break;
			case 21:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(20);
				break;
			case 22:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(25);
				break;
			case 23:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(45);
				break;
			case 24:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(30);
				break;
			case 26:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(24);
				break;
			case 27:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(45);
				break;
			case 28:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(30);
				break;
			case 29:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(40);
				break;
			case 31:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(30);
				break;
			case 32:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(60);
				break;
			case 33:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(75);
				break;
			case 34:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(55);
				break;
			case 36:
				currentScoringType = (int)ScoringType.SmashScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(36);
				break;
			case 37:
				currentScoringType = (int)ScoringType.PuntCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(64);
				break;
			case 38:
				currentScoringType = (int)ScoringType.MissileCalibrationScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(85);
				break;
			case 39:
				currentScoringType = (int)ScoringType.MadBomberFetchScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(85);
				break;
			case 5:
			case 10:
			case 15:
			case 20:
			case 25:
			case 30:
			case 35:
			case 40:
				currentScoringType = (int)ScoringType.BeatSamScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(-1);
				break;
			case 42:
				currentScoringType = (int)ScoringType.EndlessScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(-1);
				break;
			case 44:
				currentScoringType = (int)ScoringType.MissileScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(-1);
				break;
			case 45:
				currentScoringType = (int)ScoringType.MadBomberScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(-1);
				break;
			case 46:
				currentScoringType = (int)ScoringType.MadBomberScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(-1);
				break;
			case 43:
				currentScoringType = (int)ScoringType.FrogPuntScoring;
				BaseObjectScript.thePlayerScript.SetObjectiveTarget(-1);
				break;
			default:
				currentScoringType = 0;
				Debug.LogError("StartNewGame: objective not set, bad level number");
				break;
		}

		// Picks the objective icon from the currentScoringType that was just set.
		SetupObjectiveCounterMesh();


		//bonus score and bonus win
		BaseObjectScript.thePlayerScript.SetBonusScore(0);
		

		BaseObjectScript.thePlayerScript.SetBonusWinScore(0f);


		BaseObjectScript.thePlayerScript.SetBonusWinScore(1);
		// Hands the chosen distance, including -1, to the level generator.
		BaseObjectScript.theRandomGeneratorScript.SetCastleDistance(castleDistanceTemp);
		
		

		
		currentMenu = 20; //instructions before initial level play
		nextMenu = 0;
		
		if(currentScoringType == (int)ScoringType.BeatSamScoring)
		{
			// Invoke calls the method by name after 2 seconds, so renaming PlayStartBark breaks
			// this call silently.
			BaseObjectScript.theSamScript.Invoke("PlayStartBark", 2.0f);
		}
		
		// PlayerPrefs.GetInt returns 0 when the key is missing. For level 7 the key is
		// "HighScore7".
		currentLevelHighScore = PlayerPrefs.GetInt("HighScore" + currentLevelNum);
		highScoreAchieved = false;
		showOldHighScoreAtLevelEnd = false;
		bronzeAchieved = false;
		silverAchieved = false;
		scoreModifierIncreased = false;


		// Raises a stored level value of exactly 1 to 2 when the full game is unlocked. Other
		// values are left as they are.
		if(IsFullGameUnlocked() && PlayerPrefs.GetInt("level" + currentLevelNum) == 1 )
		{
			PlayerPrefs.SetInt("level" + currentLevelNum, 2);
		}

		
		BaseObjectScript.theCameraScript.SetCamerasEnabled(true);
		if(needToLogoHide)
		{
			TitleLogo_Hide(true, false);
		}
		if(menuPlayerLogoVisible)
		{
			TitleLogo_Hide(false, true);
		}

		// In the demo or in locked freemium, the controls screen opens 3 seconds into level 3;
		// otherwise it opens 3 seconds into level 1.
		if(IsDemoActive() || (IsFreemiumActive() && !IsFullGameUnlocked()))
		{
			if(currentLevelNum == 3)
			{
				Invoke("ShowControlsScreen", 3.0f);
			}
		}
		else
		{
			if(currentLevelNum == 1)
			{
				Invoke("ShowControlsScreen", 3.0f);
			}
		}

		// Event type 1 is logged as "StartNewGame", with the level number as its parameter.
		LogFlurryEvent(1, currentLevelNum, 0);


	}



	/// <summary>
	/// Does nothing unless Flurry is active, and adds the "demo_" prefix in demo mode. Types 1-3
	/// and the DAMAGED, DIED and HAPPY enum values send the level as a "level" parameter. Types 6
	/// and 7 send no parameters, and unlisted types log nothing. C# rejects duplicate constant case
	/// labels, so the enum values cannot equal 1, 2, 3, 6 or 7.
	/// </summary>
	public void LogFlurryEvent(int eventType, int intParam, float floatParam = 0)
	{
		if(!BaseObjectScript.theHudScript.IsFlurryActive())
		{
			return;
		}

		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		string eventName = "";
		if(IsDemoActive())
		{
			eventName = "demo_";
		}

		switch(eventType)
		{
			case 1:
				// Concatenating with "" turns the int into the string value of the parameter.
				eventParams.Add("level", "" + intParam);
				eventName += "StartNewGame";
				FlurryBinding.logEventWithParameters(eventName, eventParams, false);
				break;
			case 2:
				eventParams.Add("level", "" + intParam);
				eventName += "LevelFinished";
				FlurryBinding.logEventWithParameters(eventName, eventParams, false);
				break;
			case 3:
				eventParams.Add("level", "" + intParam);
				eventName += "QuitLevel";
				FlurryBinding.logEventWithParameters(eventName, eventParams, false);
				break;
			case (int)EnumScript.Flurry.DAMAGED:
				eventParams.Add("level", "" + intParam);
				eventName += "PlayerDamaged";
				FlurryBinding.logEventWithParameters(eventName, eventParams, false);
				break;
			case (int)EnumScript.Flurry.DIED:
				eventParams.Add("level", "" + intParam);
				eventName += "PlayerDeathRestart";
				FlurryBinding.logEventWithParameters(eventName, eventParams, false);
				break;
			case (int)EnumScript.Flurry.HAPPY:
				eventParams.Add("level", "" + intParam);
				eventName += "SamTeaBagged";
				FlurryBinding.logEventWithParameters(eventName, eventParams, false);
				break;
			case 6:
				eventName += "LogoExploded";
				FlurryBinding.logEvent(eventName, false);
				break;
			case 7:
				eventName += "HeadShopOpened";
				FlurryBinding.logEvent(eventName, false);
				break;
		}
	}
	



	/// <summary>
	/// Runs from a delayed Invoke, so it first checks that the game is still in the GAME state.
	/// That way it does not pause a level the player has already left or paused. It then opens help
	/// menu 15 as if called from the game and hides the HUD camera.
	/// </summary>
	void ShowControlsScreen()
	{
		if(BaseObjectScript.mainScript.gameState == (int)EnumScript.GameStates.GAME)
		{
			BaseObjectScript.mainScript.GoToState((int)EnumScript.GameStates.PAUSED);
			currentMenu = 15;
			currentButtonSet = 15;
			helpCalledFromMainMenu = false;
			helpCalledFromMainGame = true;
			helpMenu = 1; //pause screen info
			FadeOutBG();

			BaseObjectScript.theCameraScript.SetHudEnabled(false);
		}
	}


	
	/// <summary>
	/// Checks the highest level first, so the best qualifying level wins. Levels 4, 13, 23 and 38
	/// give 0.075, 0.05, 0.025 and 0; with none of them the result is 0.1. For example, level 13 at
	/// 3 with level 23 at 2 returns 0.05.
	/// </summary>
	public float ComputePickupFrequencyModifier()
	{
		if(PlayerPrefs.GetInt("level" + 38) >= 3)
		{
			return 0;
		}
		else if(PlayerPrefs.GetInt("level" + 23) >= 3)
		{
			return 0.025f;
		}
		else if(PlayerPrefs.GetInt("level" + 13) >= 3)
		{
			return 0.05f;
		}
		else if(PlayerPrefs.GetInt("level" + 4) >= 3)
		{
			return 0.075f;
		}
		return 0.1f;
	}


	/// <summary>
	/// Starts at 2.25 and rises to 2.5, 2.7, 2.85 and 3.0 as levels 5, 10, 25 and 35 reach a stored
	/// value of 3 or more.
	/// </summary>
	public float ComputeMaxRageMeterTime()
	{
		if(PlayerPrefs.GetInt("level" + 35) >= 3)
		{
			return 3.0f;
		}
		else if(PlayerPrefs.GetInt("level" + 25) >= 3)
		{
			return 2.85f;
		}
		else if(PlayerPrefs.GetInt("level" + 10) >= 3)
		{
			return 2.7f;
		}
		else if(PlayerPrefs.GetInt("level" + 5) >= 3)
		{
			return 2.5f;
		}
		return 2.25f;
	}


	/// <summary>
	/// Adds a level-based base of 0.085 to 0.13 (levels 7, 17, 27, 37) to 0.03, or to 0.1 while an
	/// enemy head is active. For example, level 17 at 3 with an enemy head gives 0.105+0.1=0.205.
	/// </summary>
	public float ComputeRageFadeDeltaMin()
	{

		float tempFlt = 0.03f;
		if(BaseObjectScript.theHeadsScript.IsEnemyHeadActive())
		{
			tempFlt = 0.1f;
		}

		if(PlayerPrefs.GetInt("level" + 37) >= 3)
		{
			return 0.13f + tempFlt;
		}
		else if(PlayerPrefs.GetInt("level" + 27) >= 3)
		{
			return 0.115f + tempFlt;
		}
		else if(PlayerPrefs.GetInt("level" + 17) >= 3)
		{
			return 0.105f + tempFlt;
		}
		else if(PlayerPrefs.GetInt("level" + 7) >= 3)
		{
			return 0.095f + tempFlt;
		}
		return 0.085f + tempFlt;
	}


	
	/// <summary>
	/// Locked freemium is fixed at 4 whatever the progress. Otherwise the value rises from 2 to 3,
	/// 4 and 5 through levels 2, 15 and 30.
	/// </summary>
	public int ComputeMaxHealth()
	{
		if(IsFreemiumActive() && !IsFullGameUnlocked())
		{
			return 4;
		}
		else if(PlayerPrefs.GetInt("level" + 30) >= 3)
		{
			return 5;
		}
		else if(PlayerPrefs.GetInt("level" + 15) >= 3)
		{
			return 4;
		}
		else if(PlayerPrefs.GetInt("level" + 2) >= 3)
		{
			return 3;
		}
		return 2;
	}


	public void AnimateObjectiveCounter()
	{
		// Plays the animator's default clip.
		objectiveObj_animator.animation.Play();
	}

	#region Health UI

	/// <summary>
	/// Reads health after the damage, so the index points at the icon just lost. For example, when
	/// health drops from 3 to 2, the clip plays over health_icons[2], the third icon. If the index
	/// is out of range, no clip plays, but the hide is still scheduled.
	/// </summary>
	public void UpdateHealthIcons_JustDamaged()
	{	
		int health = BaseObjectScript.thePlayerScript.GetHealth();

		if(health >=0 && health < maxHealthIcons)
		{
			health_icon_animator.GetComponentInChildren<Renderer>().enabled = true;
			health_icon_animator.transform.position = health_icons[health].transform.position;
			health_icon_animator.animation.Play("health_icon_damaged");
		}

		// Cancelling first restarts the hide timer, so a second hit during the clip does not hide
		// the overlay early.
		CancelInvoke("HideHealthAnimator");
		Invoke("HideHealthAnimator", health_icon_animator.animation["health_icon_damaged"].length);

		// Refreshes the icons at once, while the overlay keeps playing over the emptied slot.
		UpdateHealthIcons();
	}

	
	/// <summary>
	/// Uses health minus 1, the slot just filled; for example, health 3 animates health_icons[2].
	/// The icons are not refreshed here, only when HideHealthAnimator runs after the clip ends.
	/// </summary>
	public void UpdateHealthIcons_JustGainedHealth()
	{	
		int health = BaseObjectScript.thePlayerScript.GetHealth() - 1;
		
		if(health >= 0 && health < maxHealthIcons)
		{
			health_icon_animator.GetComponentInChildren<Renderer>().enabled = true;
			health_icon_animator.transform.position = health_icons[health].transform.position;
			health_icon_animator.animation.Play("health_icon_1up");
		}
		
		CancelInvoke("HideHealthAnimator");
		Invoke("HideHealthAnimator", health_icon_animator.animation["health_icon_1up"].length);
	}


	/// <summary>
	/// Runs when the damage or 1up clip ends, then hides the overlay and syncs the icons.
	/// </summary>
	void HideHealthAnimator()
	{
		health_icon_animator.GetComponentInChildren<Renderer>().enabled = false;
		UpdateHealthIcons();
	}
	
	
	/// <summary>
	/// Hides every icon, then shows the first `health` of them, so health is expected to be no
	/// larger than the icon array. Zero or negative health leaves all icons hidden.
	/// </summary>
	public void UpdateHealthIcons()
	{
		int health = BaseObjectScript.thePlayerScript.GetHealth();
		
		for(int i=0; i<maxHealthIcons; ++i)
		{
			health_icons[i].renderer.enabled = false;
		}
		for(int i=0; i<health; ++i)
		{
			health_icons[i].renderer.enabled = true;
		}
	}
	#endregion


	
	public void UpdateRageMeter()
	{
		float ragePercentage = BaseObjectScript.thePlayerScript.GetRagePercent();
		// Scales x and y by the rage fraction; for example, 0.5 shows the meter at half size.
		explosion_meter.transform.localScale = new Vector3(ragePercentage, ragePercentage, 1);
	}
	
	
	#region Objective Counter UI
	/// <summary>
	/// Draws nothing once the castle is loaded, and nothing when the distance is 90000 or more.
	/// Otherwise it shows the castle distance minus the player's x as whole metres.
	/// </summary>
	void DrawDistanceMeter()
	{
		if(BaseObjectScript.theRandomGeneratorScript.GetIsCastleLoaded())
		{
			return;
		}

		float distance = BaseObjectScript.theRandomGeneratorScript.GetCastleDistance();


		if(distance < 90000)
		{
			GUIStyle labelStyle = isLargeScreen ? LargeTextStyle : MediumTextStyle;

			// The text styles are shared, so the alignment is saved here and restored after the
			// label.
			TextAnchor tempAnchorPoint = labelStyle.alignment;
			labelStyle.alignment = TextAnchor.UpperCenter;
			

		
			// Yellow for the jungle theme, red otherwise; DrawObjectiveCounter uses the same
			// colours.
			GUI.color = IsJungleThemeActive() ? new Color(0.9f, 0.9f, 0.15f, 1) : new Color(0.8f, 0.15f, 0.15f, 1);
			tempRect.width = Screen.width * 0.3f;
			tempRect.height = tempRect.width;
			tempRect.y = Screen.height * 0.825f;
			tempRect.x = (Screen.width - tempRect.width)*0.5f;

			

			// The cast truncates toward zero. For example, distance 1250 with the player at x
			// 400.7 gives 849, shown as "849m".
			int drawDistance = (int)(distance - BaseObjectScript.thePlayerScript.transform.position.x);

			GUI.Label(tempRect, drawDistance + "m", labelStyle);
		
			
			labelStyle.alignment = tempAnchorPoint;
			
			GUI.color = Color.white;
		}
	}
	
	
	
	/// <summary>
	/// Sizes the score label from its style so it can be placed at 0.6 of the free width, a little
	/// right of centre. When a combo is running, the multiplier is drawn just below it.
	/// </summary>
	void DrawScore()
	{
		
		tempLabel = "" + BaseObjectScript.thePlayerScript.GetScore();
		Vector2 tempVect2 = new Vector2(0, 0);

		if(isLargeScreen)
		{
			tempVect2 = LargeTextStyle.CalcSize(new GUIContent(tempLabel));
		}
		else
		{
			tempVect2 = MediumTextStyle.CalcSize(new GUIContent(tempLabel));
		}
		tempRect.width = tempVect2.x;
		tempRect.height = tempVect2.y;
		tempRect.x = (Screen.width - tempRect.width) * 0.6f;
		tempRect.y = 1;

		GUI.color = Color.white;

		if(isLargeScreen)
		{
			GUI.Label(tempRect, tempLabel, LargeTextStyle);
		}
		else
		{
			GUI.Label(tempRect, tempLabel, MediumTextStyle);
		}








		//combo
		if(BaseObjectScript.thePlayerScript.GetComboMultiplier() > 1 && BaseObjectScript.thePlayerScript.GetComboTime() > 0)
		{
			// Moves down by the score label's height before tempRect is resized for the combo
			// text; x stays where the score was.
			tempRect.y += tempRect.height;
			// The alpha follows the combo time clamped to 0..1, so the label fades out during its
			// last second.
			float comboFade = Mathf.Clamp(BaseObjectScript.thePlayerScript.GetComboTime(), 0, 1);

			tempLabel = "x" + BaseObjectScript.thePlayerScript.GetComboMultiplier();
			tempVect2 = HugeBoinkTextStyle.CalcSize(new GUIContent(tempLabel));
			tempRect.width = tempVect2.x;
			tempRect.height = tempVect2.y;
			


			GUI.color = new Color(0.95f, 0.1f, 0.1f, comboFade);
			GUI.Label(tempRect, tempLabel, HugeBoinkTextStyle);
		}
		GUI.color = Color.white;
	}
	
	
	/// <summary>
	/// On BeatSam levels it shows Sam's health while that is above 0. On other levels it shows the
	/// remaining objective count while that is above 0.
	/// </summary>
	void DrawObjectiveCounter()
	{
		if(BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget() > 0
			|| (currentScoringType == (int)ScoringType.BeatSamScoring && BaseObjectScript.theSamScript.GetHealth() > 0 ) )
		{
			if(currentScoringType == (int)ScoringType.BeatSamScoring)
			{
				tempLabel = "" + BaseObjectScript.theSamScript.GetHealth();
			}
			else
			{
				tempLabel = "" + BaseObjectScript.thePlayerScript.GetRemainingObjectiveTarget();
			}

			Vector2 tempVect2 = LargeTextStyle.CalcSize(new GUIContent(tempLabel));
			tempRect.width = tempVect2.x;
			tempRect.height = tempVect2.y;
			
			// Projects the marker through the HUD camera. Screen-point y counts up from the bottom
			// while GUI y counts down from the top, so y is flipped and then centred on the label
			// height.
			Vector3 targetPos = BaseObjectScript.theCameraScript.hudCamGameObj.camera.WorldToScreenPoint(objectiveMarker.transform.position);
			tempRect.x = targetPos.x;
			tempRect.y = Screen.height - targetPos.y  - (tempRect.height * 0.5f);

			GUI.color = IsJungleThemeActive() ? new Color(0.9f, 0.9f, 0.15f, 1) : new Color(0.8f, 0.15f, 0.15f, 1);
			
			GUI.Label(tempRect, tempLabel, LargeTextStyle);
			
			GUI.color = Color.white;
		}
	}


	/// <summary>
	/// Hides all six objective meshes, then shows at most one. Smash picks the log or the cactus by
	/// theme, and the Endless, Missile, MadBomber and FrogPunt types show none.
	/// </summary>
	void SetupObjectiveCounterMesh()
	{
		objectiveObj_cactus.renderer.enabled = false;
		objectiveObj_jungleLog.renderer.enabled = false;
		objectiveObj_missile.renderer.enabled = false;
		objectiveObj_bomb.renderer.enabled = false;
		objectiveObj_puntable.renderer.enabled = false;
		objectiveObj_sam.renderer.enabled = false;


		if(currentScoringType == (int)ScoringType.SmashScoring)
		{
			if(IsJungleThemeActive())
			{
				objectiveObj_jungleLog.renderer.enabled = true;
			}
			else
			{
				objectiveObj_cactus.renderer.enabled = true;
			}
		}
		else if(currentScoringType == (int)ScoringType.MissileCalibrationScoring)
		{
			objectiveObj_missile.renderer.enabled = true;
		}
		else if(currentScoringType == (int)ScoringType.MadBomberFetchScoring)
		{
			objectiveObj_bomb.renderer.enabled = true;
		}
		else if(currentScoringType == (int)ScoringType.PuntCalibrationScoring)
		{
			objectiveObj_puntable.renderer.enabled = true;
		}
		else if(currentScoringType == (int)ScoringType.BeatSamScoring)
		{
			objectiveObj_sam.renderer.enabled = true;
		}
	}
	#endregion

	
	public void EnableDamageOverlay()
	{
		// Any positive value makes DoMainGame draw the red tint.
		drawDamageOverlay = 10;
	}


	
	/// <summary>
	/// Draws in a fixed order. Of the win banner, lose banner and rage warning, at most one is
	/// shown, in that priority. The buttons are skipped once the castle is hit or the player is
	/// dead.
	/// </summary>
	void DoMainGame()
	{
		DrawDistanceMeter();
		DrawScore();
		DrawObjectiveCounter();
		
		if(showWinBanner >= 0)
		{
			DrawWinBanner();
		}
		else if(showLoseBanner >= 0)
		{
			DrawLoseBanner();
		}
		else if(BaseObjectScript.thePlayerScript.RageOverloadActive())
		{
			DrawRageWarning();
		}

		if(drawJumpButton || drawAttackButton)
		{
			if(!BaseObjectScript.thePlayerScript.IsCastleHit())
			{
				if(!BaseObjectScript.thePlayerScript.isDead)
				{
					GUI.color = Color.white;
					// The buttons pulse by at most 2.5% in size. Each is 22.5% of screenWidthMod
					// wide, 0.6 of that tall, and sits 1.1 heights above the bottom edge.
					float buttonPulseMod = Mathf.Clamp(buttonPulseTime, 0.975f, 1.025f);
					tempRect.width = screenWidthMod * 0.225f * buttonPulseMod;
					tempRect.height = tempRect.width * 0.6f;
					tempRect.y = Screen.height - (tempRect.height*1.1f);

					
					#region JUMP_BUTTON
					if(drawJumpButton)
					{
						tempRect.x = tempRect.width * 0.1f;
						
						// The click result is discarded; the button is drawn with text only.
						if(GUI.Button(tempRect, string.Empty, ButtonStyle_A))
						{
							//nothing
						}
						DrawButtonText(tempRect, "Jump", false);
					}
					#endregion



					#region ATTACK_BUTTON
					if(drawAttackButton)
					{
						// Mirrors the jump button's 0.1-width margin onto the right edge.
						tempRect.x = Screen.width - (tempRect.width * 1.1f);
			
						if(GUI.Button(tempRect, string.Empty, ButtonStyle_A))
						{
							//nothing
						}
						DrawButtonText(tempRect, "Attack", false);
					}
					#endregion


				}//if(player is dead)
			}//is castle hit

		}//draw jump or attack button

		if(objectiveDisplayTimer > 0)
		{
			DisplayObjective();
		}




		DrawFloatingScores();


		// Drawn after the floating scores, so the translucent red covers the whole HUD.
		if(drawDamageOverlay > 0)
		{
			GUI.color = new Color(1, 0.3f, 0.3f, .25f);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackSquare_tex);
		}

		GUI.color = Color.white;
	}


	
	/// <summary>
	/// Entries with a negative lifetime are skipped. Each remaining entry draws its shadow first,
	/// then the coloured text one pixel up and left.
	/// </summary>
	void DrawFloatingScores()
	{
		foreach (FloatingScoreInfo fsInfo in floatingTextInfos) {
			if(fsInfo.lifetime < 0)
			{
				continue;
			}
			
			tempRect.width = Screen.width * 0.65f;
			tempRect.height = Screen.width * 0.15f;
			tempRect.x = fsInfo.pos.x;
			tempRect.y = fsInfo.pos.y;
			
			GUI.color = fsInfo.myShadowColor;
			GUI.Label(tempRect, fsInfo.theText, HugeBoinkTextStyle);
			
			tempRect.x -= 1;
			tempRect.y -= 1;
			GUI.color = fsInfo.myColor;
			GUI.Label(tempRect, fsInfo.theText, HugeBoinkTextStyle);
		}
	}




	void DrawBoostHelpLabel()
	{
		tempRect.width = Screen.width * 0.6f;
		tempRect.height = Screen.width * 0.125f;
		tempRect.x = Screen.width * 0.73f;
		tempRect.y = Screen.width * 0.083f;

		GUI.Label(tempRect, "Number Of\nBoost Uses", SmallTextStyle);
	}



	/// <summary>
	/// Saves and restores SmallTextStyle's alignment around the labels. The extra labels for score,
	/// health and the meters appear only on menu 15, the controls screen that ShowControlsScreen
	/// opens.
	/// </summary>
	void DrawHelpLabels()
	{
		float helpPulseMod = colorPulsePercent;
		helpPulseMod = Mathf.Clamp(helpPulseMod, 0.55f, 0.85f);
		GUI.color = button_shadow_color;
		
		TextAnchor tempAnchorPoint = SmallTextStyle.alignment;
		SmallTextStyle.alignment = TextAnchor.UpperCenter;

		tempRect.width = screenWidthMod * 0.5f;
		tempRect.height = screenHeightMod * 0.3f;
		tempRect.x = screenWidthMod * 0.2f;
		tempRect.y = screenHeightMod * 0.35f;
		GUI.Label(tempRect, "Tap this side to:\n  Jump, Double Jump\n  Hold for longer jumps", SmallTextStyle);

		tempRect.width = screenWidthMod * 0.5f;
		tempRect.height = screenHeightMod * 0.3f;
		tempRect.x = screenWidthMod * 0.2f;
		tempRect.y = screenHeightMod * 0.7f;
		GUI.Label(tempRect, "Tap this side to:\nAttack", SmallTextStyle);

		if(currentMenu == 15)
		{
			tempRect.width = screenWidthMod * 0.5f;
			tempRect.height = screenHeightMod * 0.2f;
			tempRect.x = (screenWidthMod - tempRect.width) * 0.5f;
			tempRect.y = screenHeightMod * 0.75f;
			GUI.Label(tempRect, "Rage Meter,\nObjective Counter,\nDistance To Sam", SmallTextStyle);

			tempRect.x = (screenWidthMod - tempRect.width) * 0.5f;
			tempRect.y = screenHeightMod * 0.1f;
			GUI.Label(tempRect, "Score", SmallTextStyle);

			tempRect.x = (screenWidthMod - tempRect.width) * 0.25f;
			tempRect.y = screenHeightMod * 0.1f;
			GUI.Label(tempRect, "Health", SmallTextStyle);
		}

		GUI.color = Color.white;
		
		SmallTextStyle.alignment = tempAnchorPoint;
	}
	
	
	#region Thumbs
	void DrawThumbs(bool isInGame)
	{

	}
	#endregion


}
