/*
 * Draws the menu screens of this HUD with Unity's immediate-mode GUI: two pages of level buttons,
 * a challenge page, the quit, full-game and unlock overlays, the new-unlock notice, the help pages
 * and the audio toggles. Each Draw method both lays out and handles its buttons in one pass, so it
 * must run from the GUI callback every frame. The methods share one scratch rectangle, tempRect,
 * which each step repositions before use. They read each level's saved state from the PlayerPrefs
 * key "level" plus its number, where 0 keeps the button locked. Most screens number their buttons
 * for DoPsButton and end by storing the highest number in activeButtonMax.
 */
using UnityEngine;

public partial class HUDScript_SS : HUDParentScript
{
	/// <summary>
	/// The first level page puts levels 1 to 20 in rows of five, split over two GUI groups whose
	/// rows interleave: groupPos holds rows 1 and 3, and groupPos_B holds rows 2 and 4.
	/// buttonCounter is reset before each row so the numbers follow the screen from top to bottom,
	/// with levels 1-5 as 1-5, 6-10 as 6-10, 11-15 as 11-15 and 16-20 as 16-20. The two wide
	/// buttons take 21 and 22, and the back button takes 23.
	/// </summary>
	private void DrawLevelSelectButtons_A()
	{
		int levelIndex = 0;
		int levelNum = 0;
		int buttonCounter = 0;
		GUI.BeginGroup(this.groupPos);
		this.tempRect.width = this.levelButtonSize.x;
		this.tempRect.height = this.levelButtonSize.y;
		// The first button starts 0.3 button widths in, and each later one moves 1.1 widths right.
		// Level 3 therefore sits at groupPos.x + 0.3w + 2 × 1.1w = groupPos.x + 2.5w.
		this.tempRect.x = this.groupPos.x + this.tempRect.width * 0.3f;
		this.tempRect.y = this.tempRect.width * 0.1f;
		levelIndex = 1;
		while (levelIndex <= 5)
		{
			levelNum = levelIndex;
			buttonCounter++;
			// A click or an indexed press starts the level only when no menu transition is running
			// and the level's saved value is nonzero. A locked button still draws and takes
			// clicks, but it does nothing.
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			// DrawLockOrNewIcon returns true only for a locked level, so a locked button shows the
			// padlock in place of its number. Other states draw their badge and the number as
			// well.
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.x = this.groupPos.x + this.tempRect.width * 0.3f;
		// The next row of this group drops 2.2 heights, leaving a gap of one row pitch, 1.1
		// heights, which group B fills.
		this.tempRect.y += this.tempRect.height * 2.2f;
		buttonCounter = 10;
		levelIndex = 11;
		while (levelIndex <= 15)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.width = this.levelButtonSize.x * 1.7f;
		this.tempRect.height = this.levelButtonSize.y * 1.3f;
		// The wide buttons are 1.7 × 1.3 level buttons in size and sit 1.1 of their own heights
		// above the bottom edge of the screen. Their x offset is a fixed 0.09375 of the screen
		// width.
		this.tempRect.x = this.groupPos.x + Screen.width * 0.09375f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.1f;
		buttonCounter = 21;
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
		{
			this.PlayButtonClickSound();
			// The screen is left by setting currentMenu to 19 and putting the target in nextMenu.
			// Every exit button in this file uses this same pair of fields. The challenges button
			// has no unlock check.
			this.currentMenu = 19;
			this.nextMenu = 10;
		}
		this.DrawButtonText(this.tempRect, "Endless\nChallenges", false);
		GUI.EndGroup();
		GUI.BeginGroup(this.groupPos_B);
		this.tempRect.width = this.levelButtonSize.x;
		this.tempRect.height = this.levelButtonSize.y;
		this.tempRect.x = this.groupPos_B.x + this.tempRect.width * 0.3f;
		this.tempRect.y = this.tempRect.width * 0.1f;
		// Group B's first row starts one row pitch (1.1 heights) below group A's first row, which
		// places it between A's two rows.
		this.tempRect.y += this.tempRect.height * 1.1f;
		buttonCounter = 5;
		levelIndex = 6;
		while (levelIndex <= 10)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.x = this.groupPos_B.x + this.tempRect.width * 0.3f;
		this.tempRect.y += this.tempRect.height * 2.2f;
		buttonCounter = 15;
		levelIndex = 16;
		while (levelIndex <= 20)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.width = this.levelButtonSize.x * 1.7f;
		this.tempRect.height = this.levelButtonSize.y * 1.3f;
		// The jungle button sits 1.3 of its own widths to the right of the challenges button, so
		// the two keep a 0.3-width gap.
		this.tempRect.x = this.groupPos_B.x + Screen.width * 0.09375f + this.tempRect.width * 1.3f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.1f;
		buttonCounter = 22;
		levelNum = 21;
		// Unlike the challenges button, this one works only when level 21 is unlocked. It also
		// loads the jungle assets along with the menu change.
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + 21) != 0)
		{
			this.PlayButtonClickSound();
			this.currentMenu = 19;
			this.nextMenu = 5;
			this.LoadJungleAssets();
		}
		if (PlayerPrefs.GetInt("level" + levelNum) == 0)
		{
			// When level 21 is locked, the label moves 0.2 widths right and the padlock is drawn
			// 0.2 widths left of the button's start (+0.2 then −0.4), so the two do not overlap.
			this.tempRect.x += this.tempRect.width * 0.2f;
			this.DrawButtonText(this.tempRect, "To The\nJungle", false);
			this.tempRect.x -= this.tempRect.width * 0.4f;
			this.DrawLockOrNewIcon(levelNum, this.tempRect, this.tempRect.width);
		}
		else
		{
			// A value of 1 adds the new badge. Any other unlocked value shows only the label,
			// because the text is drawn whatever DrawLockOrNewIcon returns.
			if (PlayerPrefs.GetInt("level" + levelNum) == 1)
			{
				this.DrawLockOrNewIcon(levelNum, this.tempRect, this.tempRect.width);
			}
			this.DrawButtonText(this.tempRect, "To The\nJungle", false);
		}
		buttonCounter++;
		// The back button takes the next index after the last wide button, making 23 the highest
		// index on this page.
		if (this.DrawBackButton(2, buttonCounter))
		{
			this.TitleLogo_Show(true, true);
		}
		GUI.EndGroup();
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Uses the same layout and button numbering as DrawLevelSelectButtons_A, but for levels 21 to
	/// 40. Group A holds rows 21-25 and 31-35, group B holds 26-30 and 36-40, and buttonCounter
	/// runs 1-20 by screen position as before.
	/// </summary>
	private void DrawLevelSelectButtons_B()
	{
		int levelIndex = 0;
		int levelNum = 0;
		int buttonCounter = 0;
		GUI.BeginGroup(this.groupPos);
		this.tempRect.width = this.levelButtonSize.x;
		this.tempRect.height = this.levelButtonSize.y;
		this.tempRect.x = this.groupPos.x + this.tempRect.width * 0.3f;
		this.tempRect.y = this.tempRect.width * 0.1f;
		levelIndex = 21;
		while (levelIndex <= 25)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.x = this.groupPos.x + this.tempRect.width * 0.3f;
		this.tempRect.y += this.tempRect.height * 2.2f;
		buttonCounter = 10;
		levelIndex = 31;
		while (levelIndex <= 35)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.width = this.levelButtonSize.x * 1.7f;
		this.tempRect.height = this.levelButtonSize.y * 1.3f;
		this.tempRect.x = this.groupPos.x + Screen.width * 0.09375f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.1f;
		buttonCounter = 21;
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
		{
			this.PlayButtonClickSound();
			this.currentMenu = 19;
			this.nextMenu = 10;
		}
		this.DrawButtonText(this.tempRect, "Endless\nChallenges", false);
		GUI.EndGroup();
		GUI.BeginGroup(this.groupPos_B);
		this.tempRect.width = this.levelButtonSize.x;
		this.tempRect.height = this.levelButtonSize.y;
		this.tempRect.x = this.groupPos_B.x + this.tempRect.width * 0.3f;
		this.tempRect.y = this.tempRect.width * 0.1f;
		this.tempRect.y += this.tempRect.height * 1.1f;
		buttonCounter = 5;
		levelIndex = 26;
		while (levelIndex <= 30)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.x = this.groupPos_B.x + this.tempRect.width * 0.3f;
		this.tempRect.y += this.tempRect.height * 2.2f;
		buttonCounter = 15;
		levelIndex = 36;
		while (levelIndex <= 40)
		{
			levelNum = levelIndex;
			buttonCounter++;
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
			{
				this.StartNewGame(levelNum, false, false);
			}
			if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.levelButtonSize.x))
			{
				this.DrawButtonText(this.tempRect, string.Empty + levelNum, true);
			}
			this.tempRect.x += this.tempRect.width * 1.1f;
			levelIndex++;
		}
		this.tempRect.width = this.levelButtonSize.x * 1.7f;
		this.tempRect.height = this.levelButtonSize.y * 1.3f;
		this.tempRect.x = this.groupPos_B.x + Screen.width * 0.09375f + this.tempRect.width * 1.3f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.1f;
		buttonCounter = 22;
		// Unlike the jungle button on the other page, the desert button has no unlock check. It
		// switches nextMenu to 4 and loads the desert assets.
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
		{
			this.PlayButtonClickSound();
			this.currentMenu = 19;
			this.nextMenu = 4;
			this.LoadDesertAssets();
		}
		this.DrawButtonText(this.tempRect, "To The\nDesert", false);
		buttonCounter++;
		if (this.DrawBackButton(2, buttonCounter))
		{
			this.TitleLogo_Show(true, true);
		}
		GUI.EndGroup();
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Draws the three challenge levels 42, 43 and 44 as full-size buttons with names instead of
	/// numbers, numbered 1 to 3, with the back button as 4. The first two share groupPos and the
	/// third sits in groupPos_B.
	/// </summary>
	private void DrawLevelSelectButtons_Challenges()
	{
		int levelNum = 0;
		int buttonCounter = 0;
		GUI.BeginGroup(this.groupPos);
		this.tempRect.width = this.buttonSize.x;
		this.tempRect.height = this.buttonSize.y;
		// Starts one button pitch (buttonSize.x + spacing) left of the middle of screenWidthMod.
		// The second button then lands at the middle.
		this.tempRect.x = this.groupPos.x + this.screenWidthMod * 0.5f - (this.buttonSize.x + this.spacing) * 1f;
		this.tempRect.y = this.screenHeightMod * 0.3f;
		levelNum = 42;
		buttonCounter++;
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
		{
			this.StartNewGame(42, false, false);
		}
		if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.buttonSize.x))
		{
			this.DrawButtonText(this.tempRect, "Complete\nChaos", false);
		}
		this.tempRect.x += this.buttonSize.x + this.spacing;
		levelNum = 43;
		buttonCounter++;
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
		{
			this.StartNewGame(43, false, false);
		}
		if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.buttonSize.x))
		{
			this.DrawButtonText(this.tempRect, "Frog\nPunt", false);
		}
		GUI.EndGroup();
		GUI.BeginGroup(this.groupPos_B);
		this.tempRect.x = this.groupPos_B.x + this.screenWidthMod * 0.5f - (this.buttonSize.x + this.spacing) * 1.5f;
		// The y position is not reset here, so the third button sits 1.1 heights below the first
		// row. Its x is 1.5 pitches left of the middle, which moves it half a pitch left of where
		// the row started.
		this.tempRect.y += this.tempRect.height * 1.1f;
		levelNum = 44;
		buttonCounter++;
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition() && PlayerPrefs.GetInt("level" + levelNum) != 0)
		{
			this.StartNewGame(44, false, false);
		}
		if (!this.DrawLockOrNewIcon(levelNum, this.tempRect, this.buttonSize.x))
		{
			this.DrawButtonText(this.tempRect, "Missile\nMayhem", false);
		}
		buttonCounter++;
		// Leaving this page through the back button loads the desert assets again.
		if (this.DrawBackButton(4, buttonCounter))
		{
			this.LoadDesertAssets();
		}
		GUI.EndGroup();
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Draws the quit-confirmation overlay over a 90%-opaque black screen, with a quit button at
	/// the top left and a return button at the top right.
	/// </summary>
	private void DrawQuitButtons()
	{
		int buttonCounter = 0;
		GUI.color = new Color(0f, 0f, 0f, 0.9f);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackSquare_tex);
		GUI.color = Color.white;
		this.tempRect.width = this.buttonSize.x;
		this.tempRect.height = this.buttonSize.y;
		this.tempRect.x = this.tempRect.width * 0.5f;
		this.tempRect.y = 5f;
		buttonCounter++;
		// jumpPressedDown quits even during a menu transition, because it sits outside the
		// transition check. It is cleared afterwards so the same press does not fire again next
		// frame.
		if (((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition()) || this.jumpPressedDown)
		{
			this.PlayButtonClickSound();
			this.QuitApplication();
			this.jumpPressedDown = false;
		}
		this.DrawButtonText(this.tempRect, "Quit\nGame", false);
		this.tempRect.x = Screen.width - this.tempRect.width * 1.5f;
		buttonCounter++;
		// isCirclePressed counts as a press of the return button, but only outside a transition.
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter) || this.isCirclePressed) && !this.IsMenuInTransition())
		{
			this.CloseQuitMenu();
		}
		this.DrawButtonText(this.tempRect, "Return\nTo\nGame", false);
		this.tempRect.width = Screen.width * 0.75f;
		this.tempRect.height = Screen.width * 0.35f;
		this.tempRect.x = (Screen.width - this.tempRect.width) * 0.5f;
		this.tempRect.y = Screen.height * 0.5f;
		// Clamping the pulse to 0.3–0.5 keeps the message in a red tint. A pulse of 0.4 gives the
		// colour (1, 0.4, 0.4).
		float pulse = Mathf.Clamp(this.colorPulsePercent, 0.3f, 0.5f);
		GUI.color = new Color(1f, pulse, pulse, 1f);
		GUI.Label(this.tempRect, "Are you sure you don't want to\nblow up Sam right now?", this.RegularButtonTextStyle);
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Draws the full-game offer overlay. The buy button at the lower left opens an external web
	/// page. The free button at the lower right sets showUnlockFullGame. The back button at the top
	/// right clears showGetFullGame.
	/// </summary>
	private void DrawGetFullGameButtons()
	{
		int buttonCounter = 0;
		GUI.color = new Color(0f, 0f, 0f, 0.9f);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackSquare_tex);
		GUI.color = Color.white;
		this.tempRect.width = this.buttonSize.x;
		this.tempRect.height = this.buttonSize.y;
		this.tempRect.x = this.tempRect.width * 0.8f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.5f;
		buttonCounter++;
		if (((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition()) || this.jumpPressedDown)
		{
			this.PlayButtonClickSound();
			Application.OpenURL("http://fullgame.example/buy");
		}
		this.DrawButtonText(this.tempRect, "Buy\nFull\nGame", false);
		this.tempRect.x = Screen.width - this.tempRect.width * 1.8f;
		buttonCounter++;
		// The free option plays sound 1 through the main script rather than the usual click sound.
		if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter) || this.isCirclePressed) && !this.IsMenuInTransition())
		{
			BaseObjectScript.mainScript.PlayThisSound(1, true);
			this.showUnlockFullGame = true;
		}
		this.DrawButtonText(this.tempRect, "Unlock\nFor\nFree", false);
		this.tempRect.width = this.levelButtonSize.x;
		this.tempRect.height = this.levelButtonSize.y;
		this.tempRect.x = Screen.width - this.tempRect.width * 2f;
		this.tempRect.y = 5f;
		buttonCounter++;
		if (((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition()) || this.jumpPressedDown)
		{
			this.PlayButtonClickSound();
			this.showGetFullGame = false;
		}
		this.DrawButtonText(this.tempRect, "Back", false);
		this.tempRect.width = Screen.width * 0.75f;
		this.tempRect.height = Screen.width * 0.35f;
		this.tempRect.x = (Screen.width - this.tempRect.width) * 0.5f;
		this.tempRect.y = Screen.height * 0.2f;
		// The tint is (1, 1, pulse) with pulse between 0.3 and 0.5, so this message pulses yellow
		// instead of red.
		float pulse = Mathf.Clamp(this.colorPulsePercent, 0.3f, 0.5f);
		GUI.color = new Color(1f, 1f, pulse, 1f);
		GUI.Label(this.tempRect, "To get the full game you can either\nbuy it or unlock it for Free", this.RegularButtonTextStyle);
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Draws the screen where the full game is unlocked with points. The unlock button appears only
	/// when currentTapPoints has reached fullGamePrice_tapJoyPoints. Pressing it only sets
	/// fullGamePurchaseRequested, and the unlock itself happens wherever that flag is read.
	/// </summary>
	private void DrawUnlockFullGameButtons()
	{
		int buttonCounter = 0;
		GUI.color = new Color(0f, 0f, 0f, 0.9f);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackSquare_tex);
		GUI.color = Color.white;
		this.tempRect.width = this.buttonSize.x;
		this.tempRect.height = this.buttonSize.y;
		this.tempRect.x = this.tempRect.width * 0.5f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.5f;
		this.tempRect.x = Screen.width - this.tempRect.width * 1.5f;
		// buttonCounter is incremented even when the unlock button is hidden. With too few points,
		// the back button stays index 2 and activeButtonMax is still 2.
		buttonCounter++;
		if (this.currentTapPoints >= this.fullGamePrice_tapJoyPoints)
		{
			if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter) || this.isCirclePressed) && !this.IsMenuInTransition())
			{
				BaseObjectScript.mainScript.PlayThisSound(11, true);
				this.fullGamePurchaseRequested = true;
			}
			this.DrawButtonText(this.tempRect, "Unlock\nFull\nGame", false);
		}
		this.tempRect.width = this.levelButtonSize.x;
		this.tempRect.height = this.levelButtonSize.y;
		this.tempRect.x = Screen.width - this.tempRect.width * 2f;
		this.tempRect.y = 5f;
		buttonCounter++;
		if (((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition()) || this.jumpPressedDown)
		{
			this.PlayButtonClickSound();
			this.showUnlockFullGame = false;
		}
		this.DrawButtonText(this.tempRect, "Back", false);
		this.DrawCurrentTapjoyPoints();
		this.tempRect.width = Screen.width * 0.75f;
		this.tempRect.height = Screen.width * 0.35f;
		this.tempRect.x = (Screen.width - this.tempRect.width) * 0.5f;
		this.tempRect.y = Screen.height * 0.2f;
		float pulse = Mathf.Clamp(this.colorPulsePercent, 0.3f, 0.5f);
		GUI.color = new Color(1f, pulse, pulse, 1f);
		// The same comparison as the unlock button picks the message, so the button and the text
		// always agree. Below the price, the message shows the price itself.
		if (this.currentTapPoints >= this.fullGamePrice_tapJoyPoints)
		{
			GUI.Label(this.tempRect, "Congratulations!\n\nYou have enough gravy to unlock the full game", this.RegularButtonTextStyle);
		}
		else
		{
			GUI.Label(this.tempRect, "You need " + this.fullGamePrice_tapJoyPoints + " gravy to unlock the full game", this.RegularButtonTextStyle);
		}
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Shows the text from GetUnlockMessage over a 93%-opaque black screen. A single "Cool" button,
	/// numbered 1, clears showNewUnlockMenu.
	/// </summary>
	private void DrawNewUnlockScreen()
	{
		int buttonCounter = 0;
		GUI.color = new Color(0f, 0f, 0f, 0.93f);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackSquare_tex);
		GUI.color = Color.white;
		this.tempRect.width = this.buttonSize.x;
		this.tempRect.height = this.buttonSize.y;
		this.tempRect.x = Screen.width - this.tempRect.width * 1.1f;
		this.tempRect.y = Screen.height - this.tempRect.height * 1.3f;
		buttonCounter++;
		if (((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition()) || this.jumpPressedDown)
		{
			this.PlayButtonClickSound();
			this.showNewUnlockMenu = false;
		}
		this.DrawButtonText(this.tempRect, "Cool", false);
		string unlockMessage = this.GetUnlockMessage();
		// The label rectangle is sized to the measured text and then centred horizontally. A
		// message 400 pixels wide on a 1024-pixel screen starts at x = 312.
		Vector2 textSize = this.RegularButtonTextStyle.CalcSize(new GUIContent(unlockMessage));
		this.tempRect.width = textSize.x;
		this.tempRect.height = textSize.y;
		this.tempRect.x = (Screen.width - this.tempRect.width) * 0.5f;
		this.tempRect.y = Screen.height * 0.3f;
		// The pulse is clamped to 0.7–1 and the red channel is fixed at 0.5, giving a cyan-leaning
		// tint.
		float pulse = Mathf.Clamp(this.colorPulsePercent, 0.7f, 1f);
		GUI.color = new Color(0.5f, pulse, pulse, 1f);
		GUI.Label(this.tempRect, unlockMessage, this.RegularButtonTextStyle);
		this.activeButtonMax = buttonCounter;
	}

	/// <summary>
	/// Draws the help navigation for the current helpMenu page. Page 0 is a full-screen tap target
	/// that advances to page 1. From page 1, the buttons depend on where the help was opened. The
	/// button count changes with the page, so activeButtonMax always matches the buttons drawn in
	/// that frame.
	/// </summary>
	private void DrawHelpButtons()
	{
		int buttonCounter = 0;
		if (this.helpMenu > 0)
		{
			this.tempRect.x = this.screenWidthMod * 0.05f;
			this.tempRect.y = this.screenHeightMod * 0.01f;
			this.tempRect.width = this.levelButtonSize.x;
			this.tempRect.height = this.levelButtonSize.y;
			// When opened from the main game, pages 1 and 2 show only Next. From page 3 on, only
			// Exit shows. Either button moves one slot right, leaving the first slot empty.
			if (this.helpCalledFromMainGame)
			{
				if (this.helpMenu >= 3)
				{
					this.tempRect.x += this.levelButtonSize.x + this.spacing;
					buttonCounter++;
					if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter) || this.isCirclePressed) && !this.IsMenuInTransition())
					{
						this.PlayButtonClickSound();
						this.currentMenu = 19;
						if (this.helpCalledFromMainGame)
						{
							// Leaving help opened from the game unpauses it and turns the HUD back
							// on. nextMenu is not changed here.
							base.SetGamePaused(false);
							BaseObjectScript.theCameraScript.SetHudEnabled(true);
						}
					}
					this.DrawButtonText(this.tempRect, "Exit", false);
				}
				else
				{
					this.tempRect.x += this.levelButtonSize.x + this.spacing;
					buttonCounter++;
					if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
					{
						this.PlayButtonClickSound();
						this.helpMenu++;
					}
					this.DrawButtonText(this.tempRect, "Next", false);
				}
			}
			else
			{
				// Otherwise, pages run from 1 to 7: Prev appears above page 1 and Next below page
				// 7. Page 1 has Exit as 1 and Next as 2, and page 4 has Prev, Exit and Next as 1
				// to 3.
				if (this.helpMenu > 1)
				{
					buttonCounter++;
					if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
					{
						this.PlayButtonClickSound();
						this.helpMenu--;
					}
					this.DrawButtonText(this.tempRect, "Prev", false);
				}
				this.tempRect.x += this.levelButtonSize.x + this.spacing;
				buttonCounter++;
				if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter) || this.isCirclePressed) && !this.IsMenuInTransition())
				{
					this.PlayButtonClickSound();
					this.currentMenu = 19;
					// Help opened from the main menu returns to menu 12 and hides the title logo.
					// Any other caller goes to menu 16. Both paths turn the HUD off.
					if (this.helpCalledFromMainMenu)
					{
						this.nextMenu = 12;
						BaseObjectScript.theCameraScript.SetHudEnabled(false);
						this.TitleLogo_Show(false, true);
					}
					else
					{
						this.nextMenu = 16;
						BaseObjectScript.theCameraScript.SetHudEnabled(false);
					}
				}
				this.DrawButtonText(this.tempRect, "Exit", false);
				this.tempRect.x += this.levelButtonSize.x + this.spacing;
				if (this.helpMenu < 7)
				{
					buttonCounter++;
					if ((GUI.Button(this.tempRect, string.Empty, this.ButtonStyle_A) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
					{
						this.PlayButtonClickSound();
						this.helpMenu++;
					}
					this.DrawButtonText(this.tempRect, "Next", false);
				}
			}
		}
		else
		{
			this.tempRect.x = 0f;
			this.tempRect.y = 0f;
			this.tempRect.width = Screen.width;
			this.tempRect.height = Screen.height;
			buttonCounter++;
			// The blank style makes the whole screen one invisible button. The prompt text is
			// drawn over it.
			if ((GUI.Button(this.tempRect, string.Empty, this.blankStyle) || this.DoPsButton(this.tempRect, buttonCounter)) && !this.IsMenuInTransition())
			{
				this.PlayButtonClickSound();
				this.helpMenu++;
			}
			this.DrawButtonText(this.tempRect, "Tap To Continue", false);
		}
		this.activeButtonMax = buttonCounter;
	}

	private void DrawPrincessBackground()
	{
	}

	private void DrawPrincessFinal()
	{
	}

	/// <summary>
	/// Draws a padlock in the lower-right corner of the given rectangle, sized to 30% of its width
	/// and inset by a quarter of the padlock's size. For a 100×100 rectangle, a 30×30 lock is drawn
	/// at an offset of (62.5, 62.5). rRect is a struct copy, so the caller's rectangle is
	/// unchanged.
	/// </summary>
	private void DrawLockIconForHeads(Rect rRect)
	{
		float width = rRect.width;
		float height = rRect.height;
		rRect.width *= 0.3f;
		rRect.height = rRect.width;
		rRect.x += width - rRect.width * 1.25f;
		rRect.y += height - rRect.height * 1.25f;
		GUI.DrawTexture(rRect, this.lock_tex);
	}

	/// <summary>
	/// Draws the badge for a level's saved state and returns true only when the level is locked
	/// (value 0). Values 1, 4 and 5 each draw their own texture. Any other value draws nothing. All
	/// changes go to the copied rRect, so the caller's tempRect keeps its position.
	/// </summary>
	private bool DrawLockOrNewIcon(int levelNum, Rect rRect, float buttonSize)
	{
		if (PlayerPrefs.GetInt("level" + levelNum) == 0)
		{
			// The padlock is a square 80% of the button's height, centred at 55% of buttonSize.
			// For a 100×80 button, it is 64×64 and shifted 23 pixels right and 5 down.
			rRect.height *= 0.8f;
			rRect.x += buttonSize * 0.55f - rRect.height * 0.5f;
			rRect.y += 5f;
			rRect.width = rRect.height;
			GUI.DrawTexture(rRect, this.lock_tex);
			return true;
		}
		if (PlayerPrefs.GetInt("level" + levelNum) == 1)
		{
			// The new badge scales with the screen, not the button: 8% of the screen width, about
			// 82 pixels on a 1024-pixel screen. Its x is buttonSize × 0.85 minus 0.6 of its width,
			// so it can stick out past the button's right edge.
			rRect.width = Screen.width * 0.08f;
			rRect.height = rRect.width;
			rRect.x += buttonSize * 0.85f - rRect.width * 0.6f;
			rRect.y -= 2f;
			GUI.DrawTexture(rRect, this.new_tex);
		}
		else if (PlayerPrefs.GetInt("level" + levelNum) == 4)
		{
			float height = rRect.height;
			rRect.width = Screen.width * 0.055f;
			rRect.height = rRect.width;
			rRect.x += rRect.width * 0.1f;
			// Values 4 and 5 put a bomb icon at the bottom left of the button, sunk so that 0.1 of
			// it hangs below. The triple icon for value 5 is a little larger: 6.7% of the screen
			// width against 5.5%.
			rRect.y += height - rRect.height * 0.9f;
			GUI.DrawTexture(rRect, this.seriousBomb_tex);
		}
		else if (PlayerPrefs.GetInt("level" + levelNum) == 5)
		{
			float height = rRect.height;
			rRect.width = Screen.width * 0.067f;
			rRect.height = rRect.width;
			rRect.x += rRect.width * 0.1f;
			rRect.y += height - rRect.height * 0.9f;
			GUI.DrawTexture(rRect, this.seriousBomb_Triple_tex);
		}
		return false;
	}

	/// <summary>
	/// Draws one new badge when any of levels 42, 43, 44, 46 or 47 has the value 1. It returns
	/// false in every case.
	/// </summary>
	private bool DrawNewSymbolForChallenges(Rect rRect, float buttonSize)
	{
		if (PlayerPrefs.GetInt("level" + 42) == 1 || PlayerPrefs.GetInt("level" + 43) == 1 || PlayerPrefs.GetInt("level" + 44) == 1 || PlayerPrefs.GetInt("level" + 46) == 1 || PlayerPrefs.GetInt("level" + 47) == 1)
		{
			rRect.width = Screen.width * 0.09375f;
			rRect.height = rRect.width;
			rRect.x += buttonSize * 0.75f - rRect.width * 0.5f;
			rRect.y += 4f;
			GUI.DrawTexture(rRect, this.new_tex);
		}
		return false;
	}

	private void DrawOpenFeintButton(int buttonCounter)
	{
		this.tempRect.width = this.levelButtonSize.x * 0.8f;
		this.tempRect.height = this.tempRect.width;
		// The button follows a marker in the 3D title scene. WorldToScreenPoint measures y from
		// the bottom, while GUI measures from the top, so y is flipped against Screen.height.
		Vector3 screenPoint = BaseObjectScript.theCameraScript.titleCamGameObj.camera.WorldToScreenPoint(this.moreGamesButtonMarker.transform.position);
		this.tempRect.x = screenPoint.x;
		this.tempRect.y = Screen.height - screenPoint.y;
		// A press only plays the click sound, and only outside a menu transition.
		if (GUI.Button(this.tempRect, this.openFeint_tex, this.blankStyle) || this.DoPsButton(this.tempRect, buttonCounter))
		{
			if (!this.IsMenuInTransition())
			{
				this.PlayButtonClickSound();
			}
		}
	}

	/// <summary>
	/// Draws the music and sound toggles, either in the lower-left corner or near the top centre.
	/// Each button is drawn with the blank style, and the on or off texture for the current setting
	/// is laid over it. A click flips the setting in the main script. These toggles have no button
	/// index and no transition check, so they respond only to direct GUI clicks.
	/// </summary>
	private void DrawAudioButtons(bool drawInLowerLeft)
	{
		this.tempRect.width = Screen.width * 0.1f;
		this.tempRect.height = this.tempRect.width;
		if (drawInLowerLeft)
		{
			this.tempRect.x = 10f;
			this.tempRect.y = Screen.height - this.tempRect.height;
		}
		else
		{
			// In the top position, music starts 1.2 widths left of the screen centre and sound
			// moves 1.25 widths right of that. On a 1024-pixel screen, the buttons are 102.4 wide,
			// and they sit at x = 389.12 and x = 517.12.
			this.tempRect.x = Screen.width * 0.5f - this.tempRect.width * 1.2f;
			this.tempRect.y = 1f;
		}
		if (BaseObjectScript.mainScript.GetMusicEnabled())
		{
			if (GUI.Button(this.tempRect, string.Empty, this.blankStyle))
			{
				BaseObjectScript.mainScript.SetMusicEnabled(false);
				this.PlayButtonClickSound();
			}
			GUI.DrawTexture(this.tempRect, this.musicOn_tex);
		}
		else
		{
			if (GUI.Button(this.tempRect, string.Empty, this.blankStyle))
			{
				BaseObjectScript.mainScript.SetMusicEnabled(true);
				this.PlayButtonClickSound();
			}
			GUI.DrawTexture(this.tempRect, this.musicOff_tex);
		}
		if (drawInLowerLeft)
		{
			// In the lower-left position, the sound toggle is placed at a fixed fraction of the
			// screen width instead of next to the music button.
			this.tempRect.x = Screen.width * 0.1458f;
			this.tempRect.y = Screen.height - this.tempRect.height;
		}
		else
		{
			this.tempRect.x += this.tempRect.width * 1.25f;
			this.tempRect.y = 1f;
		}
		if (BaseObjectScript.mainScript.GetSoundEnabled())
		{
			if (GUI.Button(this.tempRect, string.Empty, this.blankStyle))
			{
				BaseObjectScript.mainScript.SetSoundEnabled(false);
				this.PlayButtonClickSound();
			}
			GUI.DrawTexture(this.tempRect, this.soundOn_tex);
		}
		else
		{
			if (GUI.Button(this.tempRect, string.Empty, this.blankStyle))
			{
				BaseObjectScript.mainScript.SetSoundEnabled(true);
				this.PlayButtonClickSound();
			}
			GUI.DrawTexture(this.tempRect, this.soundOff_tex);
		}
	}
}
