/*
 * Runs the HUD's per-frame state: a colour pulse, the intro animation, message and objective
 * timers, floating score texts, and the slide from one menu to the next. Start sizes the layout
 * from the screen and marks every floating-text slot free. Update then advances all of these each
 * frame, using a fixed menu step while the game is paused. A menu change passes through menu 19:
 * the buttons slide out while buttonClickedTimer runs down, then nextMenu takes over. Menu 20
 * waits for fadeTimer and then asks the main script to start the game.
 */
using UnityEngine;

public partial class HUDScript_SS : HUDParentScript
{
	// no purchase can be made in this build
	private bool fullGameUnlocked = false;
	
	private float pulseTimer = 0;
	
	protected override void Start()
	{
		base.Start();
		
		screenWidthMod = Screen.width;
		screenHeightMod = Screen.height;
		// Exactly 960 pixels wide still counts as small; only wider screens set this.
		isLargeScreen = Screen.width > 960;
		
		groupSize = new Vector2(Screen.width, Screen.height);
		buttonSize = new Vector2(Screen.width * 0.2f, Screen.height * 0.18f);
		// Both sides come from the width, so level buttons stay square.
		levelButtonSize = new Vector2(Screen.width * 0.11f, Screen.width * 0.11f);
		maxHealthIcons = health_icons.Length;
		
		introTimer = introTimerMax;
		
		for(int i = 0; i < floatingTextInfos.Length; i++)
		{
			// A negative lifetime marks the slot as free; UpdateFloatingScores skips such slots.
			floatingTextInfos[i].lifetime = -1;
		}
	}
	
	void Update()
	{
		timeDelta = Time.deltaTime;
		
		// menus keep moving while the game is paused
		float menuDelta = timeDelta;
		// Pausing sets timeScale to 0, which makes deltaTime zero, so menus step a fixed 0.033 s
		// instead.
		if(Time.timeScale < 0.2f)
		{
			menuDelta = 0.033f;
		}
		
		pulseTimer += menuDelta;
		// Maps the sine to 0..1, with one full cycle about every 1.57 s; buttonPulseTime then
		// swings between 0.7 and 1.3.
		colorPulsePercent = (Mathf.Sin(pulseTimer * 4.0f) + 1.0f) * 0.5f;
		buttonPulseTime = 0.7f + colorPulsePercent * 0.6f;
		
		IncrementIntroVars();
		CalculateIntroVars();
		
		if(currentMenu == 1 && titleLogoAnimationStarted && !titleKamikazeVisible && !titleContainer.animation.IsPlaying("title_intro"))
		{
			TitleLogo_Show(false, true);
		}
		
		// System messages count down in menu time, so they still expire while paused; the
		// objective display uses game time, so it freezes.
		systemMessageTimer -= menuDelta;
		objectiveDisplayTimer -= timeDelta;
		
		// Counts frames, not seconds.
		if(drawDamageOverlay > 0)
		{
			drawDamageOverlay--;
		}
		
		UpdateFloatingScores();
		
		// a clicked menu slides out, then the next one slides in
		buttonClickedTimer -= menuDelta;
		
		if(currentMenu == 19)
		{
			// The fraction rises from 0 to 1 over the last 0.3 s of the timer. For example, a
			// timer of 0.15 gives 1 - 0.5 = 0.5, and any timer above 0.3 clamps to 0.
			buttonFraction = Mathf.Clamp(1.0f - buttonClickedTimer / 0.3f, 0, 1);
			
			if(buttonClickedTimer <= 0)
			{
				currentMenu = nextMenu;
				currentButtonSet = nextMenu;
			}
		}
		else
		{
			// Outside a transition, the fraction falls 4 per second, so it takes 0.25 s to go from
			// 1 back to 0.
			buttonFraction = Mathf.Clamp(buttonFraction - menuDelta * 4.0f, 0, 1);
		}
		
		// the level starts once the background has faded in
		if(currentMenu == 20 && fadeTimer <= 0)
		{
			// Moving to menu 21 first means this branch starts the game only once.
			currentMenu = 21;
			currentButtonSet = 21;
			BaseObjectScript.mainScript.GoToState((int)EnumScript.GameStates.GAME);
		}
	}
	
	void UpdateFloatingScores()
	{
		for(int i = 0; i < floatingTextInfos.Length; i++)
		{
			if(floatingTextInfos[i].lifetime < 0)
			{
				continue;
			}
			
			floatingTextInfos[i].lifetime -= timeDelta;
			// Texts rise by a tenth of the screen height per second. Their alpha is the remaining
			// share of the lifetime, so they fade linearly.
			floatingTextInfos[i].pos.y -= timeDelta * screenHeightMod * 0.1f;
			
			float alpha = Mathf.Clamp(floatingTextInfos[i].lifetime / floatingTextInfos[i].lifetimeMax, 0, 1);
			
			if(floatingTextInfos[i].useAltColor)
			{
				floatingTextInfos[i].myColor = new Color(1, 1, 0.2f, alpha);
			}
			else
			{
				floatingTextInfos[i].myColor = new Color(1, 1, 1, alpha);
			}
			floatingTextInfos[i].myShadowColor = new Color(0, 0, 0, alpha);
		}
	}
	
	public bool IsChallengeLevelActive()
	{
		// Levels 42 and above count as challenge levels.
		return currentLevelNum >= 42;
	}
	
	// the build: free-to-play, on a desktop
	public bool IsDemoActive()
	{
		return false;
	}
	
	public bool IsFreemiumActive()
	{
		return true;
	}
	
	public bool IsFullGameUnlocked()
	{
		return fullGameUnlocked;
	}
	
	public bool IsKongregateActive()
	{
		return false;
	}
	
	public bool IsXperiaOpen()
	{
		return false;
	}
	
	public bool IsFlurryActive()
	{
		return true;
	}
	
	public bool IsMobileDeviceActive()
	{
		return false;
	}
	
	public bool IsOnEndScreen()
	{
		return currentMenu == 18;
	}
	
	public bool GetAreButtonsActive()
	{
		// Buttons take input only while no menu slide is running.
		return !IsMenuInTransition();
	}
	
	public bool IsMenuInTransition()
	{
		return currentMenu == 19;
	}
	
	public int GetCurrentLevelNum()
	{
		return currentLevelNum;
	}
	
	public int GetCurrentScoringType()
	{
		return currentScoringType;
	}
	
	public int GetNumBonusesAchieved()
	{
		return numBonusesAchieved;
	}
	
	public int GetNumPerfectBonusesAchieved()
	{
		return numPerfectBonusesAchieved;
	}
	
	public float GetTimeDelta()
	{
		return timeDelta;
	}
	
	public void SetJumpButtonVisible(bool visible)
	{
		drawJumpButton = visible;
	}
	
	public void SetAttackButtonVisible(bool visible)
	{
		drawAttackButton = visible;
	}
	
	// the first call asks, the second quits
	public void QuitApplication()
	{
		if(showQuitMenu)
		{
			Application.Quit();
		}
		else
		{
			showQuitMenu = true;
		}
	}
	
	public void CloseQuitMenu()
	{
		PlayButtonClickSound();
		// Resetting the flag makes the next QuitApplication ask again.
		showQuitMenu = false;
	}
	
	private void UnlockLevelsCheat(bool doFullUnlock)
	{
		BaseObjectScript.mainScript.PlayThisSound(10, true);
		
		// Covers levels 1 through 47. A full unlock writes 3 to each. Otherwise only levels
		// reading 0 get 1, which includes keys never set, and higher values are kept.
		for(int unlockNum = 1; unlockNum < 48; unlockNum++)
		{
			if(doFullUnlock)
			{
				PlayerPrefs.SetInt("level" + unlockNum, 3);
			}
			else if(PlayerPrefs.GetInt("level" + unlockNum) == 0)
			{
				PlayerPrefs.SetInt("level" + unlockNum, 1);
			}
		}
		
		AddSystemMessage("Cheat Activated: Levels Unlocked");
	}
	
	public void BlowUpKamikazeLogo()
	{
		BaseObjectScript.mainScript.PlayThisSound(10, true);
		bombLogoKamikaze.animation.Play("kamikaze_logo_explode");
		
		// Logs the analytics event with the level being played.
		LogFlurryEvent(6, currentLevelNum, 0);
	}
	
	// the background flashes with each firework
	public void SetBgFadeColor()
	{
		// A negative tally gives white. Otherwise the tint alternates: even tallies are reddish
		// and odd tallies bluish.
		if(bgFadeTallyCount < 0)
		{
			bgFadeColor = Color.white;
		}
		else if(bgFadeTallyCount % 2 == 0)
		{
			bgFadeColor = new Color(1, 0.85f, 0.85f, 1);
		}
		else
		{
			bgFadeColor = new Color(0.85f, 0.85f, 1, 1);
		}
	}
}
