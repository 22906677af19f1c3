/*
 * Drives the immediate-mode GUI for the title, main menu and pause screens, plus the shared
 * on-screen system message and the desert/jungle theme swap. OnGUI runs each GUI pass and picks a
 * screen from the game state and currentMenu. DoMainMenu then draws the background and the button
 * set chosen by DrawButtons. IncrementIntroVars and CalculateIntroVars advance introTimer and
 * fadeTimer, which DrawMenuBackground and the fade code read. Buttons move between screens by
 * setting currentMenu, nextMenu and buttonClicked, while the title logo animations keep
 * titleKamikazeVisible and menuPlayerLogoVisible in step with what is shown.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class HUDScript_SS : HUDParentScript
{
    /// <summary>
    /// With doFullDelete, every saved preference is erased. Otherwise only the keys "level1"
    /// through "level47" are zeroed, because the loop stops before 48.
    /// </summary>
    private void LockLevelsCheat(bool doFullDelete)
    {
        BaseObjectScript.mainScript.PlayThisSound(10, true);

        if (doFullDelete)
        {
            PlayerPrefs.DeleteAll();
        }
        else
        {
            for (int lockNum = 1; lockNum < 48; lockNum++)
            {
                PlayerPrefs.SetInt("level" + lockNum, 0);
            }
        }

        // Both paths can leave level 1 and level 42 at 0, so each is set back to 2 if it reads 0.
        // A full delete therefore still leaves those two entries nonzero.
        if (PlayerPrefs.GetInt("level" + 1) == 0)
            PlayerPrefs.SetInt("level" + 1, 2);
        if (PlayerPrefs.GetInt("level" + 42) == 0)
            PlayerPrefs.SetInt("level" + 42, 2);

        AddSystemMessage("Cheat Activated: Levels Locked");
    }

    private void IncrementIntroVars()
    {
        // Only the title screen (menu 1) counts down introTimer. Menus 20, 2 and 15 leave it
        // unchanged and are only clamped below.
        if (currentMenu == 20)
        {

        }
        else
        {
            if (currentMenu == 2 || currentMenu == 15)
            {

            }
            else if (currentMenu == 1)
            {
                //show title screen
                float temp = timeDelta;
                // Holding any key doubles the countdown speed. With timeDelta 0.02, a held key
                // takes 0.04 off per call instead of 0.02.
                if (Input.anyKey)
                    temp *= 2.0f;
                introTimer -= temp;
                // The logo intro starts once introTimer drops below 1. titleLogoAnimationStarted,
                // set inside TitleLogo_DoIntro, keeps this from firing again on later calls.
                if (!titleLogoAnimationStarted && introTimer < 1.0f)
                {
                    TitleLogo_DoIntro();
                }
            }
        }

        // Clamping keeps introTimer within 0..introTimerMax, so the countdown never goes negative
        // and the alpha math in DrawMenuBackground stays in range.
        introTimer = Mathf.Clamp(introTimer, 0, introTimerMax);

    }

    private void CalculateIntroVars()
    {
        // When timeScale is below 0.2, timeDelta may be too small to move the fade. A fixed step
        // of 0.033 per call keeps the fade moving while the game is slowed or paused.
        if (Time.timeScale < 0.2f)
            fadeTimer += fadeDir * 0.033f;
        else
            fadeTimer += fadeDir * timeDelta;
        // fadeDir is +1 or -1, as set by FadeOutBG and FadeInBG, so fadeTimer moves toward
        // fadeTimerMax or toward 0 and is clamped there.
        fadeTimer = Mathf.Clamp(fadeTimer, 0, fadeTimerMax);
        float temp = fadeTimer / fadeTimerMax;

        // Lerp(0,1,x) is just x, so fadeFraction = 1 - sin((1 - t)·π/2) for t =
        // fadeTimer/fadeTimerMax. t=0 gives 0, t=0.5 gives about 0.293, t=1 gives 1, so the curve
        // rises slowly at first and fastest near the end.
        fadeFraction = (1f - Mathf.Lerp(0f, 1f, Mathf.Sin((1f - temp) * Mathf.PI * 0.5f)));
    }

	void OnGUI()
	{
		// The GUI is chosen by game state. States 3 and 4 draw no screen of their own, and PAUSED
		// and state 7 share the pause/help handling.
		switch (BaseObjectScript.mainScript.gameState) {
		case (int)EnumScript.GameStates.PREMENU:			    
			{
                // On the pre-menu and pause states, currentMenu 15 replaces the normal screen with
                // the help screen.
                if (currentMenu == 15)
                {
                    DoHelpScreen();
                }
                else
                {
                    DoMainMenu();
                }
				break;
			}
		case (int)EnumScript.GameStates.GAME:
			{
				DoMainGame ();
				break;
			}
        case 3:
            {
                break;
            }
        case 4:
            {
                break;
            }
		case (int)EnumScript.GameStates.PAUSED:
		case 7:
			{
                if (currentMenu == 15)
                {
                    DoHelpScreen();
                }
                else
                {
                    DoPausedScreen();
                }
				break;
			}
		}

        // These are drawn after the switch in every state, so the system message and debug output
        // sit on top of whatever screen was drawn.
        DrawSystemMessage();
        DrawDebug();

    }

    private void DrawSystemMessage()
    {
        // A negative timer hides the message entirely. At exactly 0 it is still drawn, but fully
        // transparent.
        if (systemMessageTimer < 0)
            return;
        // Alpha follows the timer clamped to 0..1, so the message is opaque until its last second
        // and then fades. A timer of 0.4 gives alpha 0.4.
        float tempAlpha = Mathf.Clamp(systemMessageTimer, 0.0f, 1.0f);
        Vector2 tempSize = MediumTextStyle.CalcSize(new GUIContent(systemMessage));
        // Two full-width dark bands go behind the text. The outer one is 1.12× the text height at
        // 35% of the alpha, and the inner one is 1.08× at 70%, which softens the edges.
        tempRect.width = Screen.width;
        tempRect.height = tempSize.y * 1.12f;
        tempRect.x = 0;
        tempRect.y = systemMessagePosY - tempSize.y * 0.06f;
        GUI.color = new Color(0.05f, 0.05f, 0.05f, tempAlpha * 0.35f);
        GUI.DrawTexture(tempRect, blackSquare_tex);
        tempRect.height = tempSize.y * 1.08f;
        tempRect.y = systemMessagePosY - tempSize.y * 0.04f;
        GUI.color = new Color(0.05f, 0.05f, 0.05f, tempAlpha * 0.7f);
        GUI.DrawTexture(tempRect, blackSquare_tex);
        tempRect.width = Screen.width;
        tempRect.height = tempSize.y;
        tempRect.x = 10;
        tempRect.y = systemMessagePosY;
        // The text is drawn first in black at x=10, then again one pixel up and left in cyan, so
        // the black copy shows as a drop shadow.
        GUI.color = new Color(0, 0, 0, tempAlpha);
        GUI.Label(tempRect, systemMessage, MediumTextStyle);
        tempRect.x--;
        tempRect.y--;
        GUI.color = new Color(0.3f, 1.0f, 1.0f, tempAlpha);
        GUI.Label(tempRect, systemMessage, MediumTextStyle);        
        // GUI.color is shared GUI state, so it is reset to white for whatever is drawn after this.
        GUI.color = Color.white;
    }

    private void FadeInBG()
    {
        // A direction of -1 makes CalculateIntroVars run fadeTimer down to 0, which drives
        // fadeFraction to 0.
        fadeDir = -1;
    }

    private void FadeOutBG()
    {
        // A direction of +1 makes CalculateIntroVars run fadeTimer up to fadeTimerMax, which
        // drives fadeFraction to 1.
        fadeDir = 1;
    }

    private void DoMainMenu()
    {
        GUI.color = Color.white;

        // Backgrounds are drawn before the buttons so the buttons paint over them.
        DrawMenuBackground();
        DrawPrincessBackground();

        DrawButtons();

        // The title only accepts input after TitleLogo_Show has set titleKamikazeVisible. Any key
        // then moves to menu 2, sets the button set to match, and turns the cameras off through
        // the camera script.
        if (currentMenu == 1 && titleKamikazeVisible)
        {
            if (Input.anyKey)
            {
                currentMenu = 2;
                currentButtonSet = currentMenu;

                BaseObjectScript.theCameraScript.SetCamerasEnabled(false);
            }
        }
    }

    IEnumerator LoadStarterObjects()
    {
        // loadStarted is set before the load begins, so other code can see a load is already under
        // way.
        loadStarted = true;
        AsyncOperation async = Application.LoadLevelAdditiveAsync ("SS_Scene_ExtraStarterObjects");
        // Yielding the AsyncOperation suspends the coroutine until the additive scene load
        // completes.
        yield return async;

		yield return new WaitForSeconds(0);
    }

    public void SetCurrentTapPoints(int amount)
    {
        currentTapPoints = amount;
    }

    public void GainedTapPoints(int amount)
    {
        // The amount replaces the stored total, exactly as in SetCurrentTapPoints.
        currentTapPoints = amount;
    }

    public void GetTapPoints()
    {
    }

    public void TapjoyItemUnlockSuccessful()
    {
    }

    public void EnemyHeadPurchaseSuccessful()
    {
    }

    public void HeroHeadPurchaseSuccessful()
    {
    }

    void PostScoreToSocialNetwork()
    {
    }

    public string GetScoreAdjective(int score)
    {
        // Each else-if draws a fresh Random.value. The odds are therefore 40% for the first text,
        // 24% for the second (0.6·0.4) and 36% for the last. Scores of exactly 100 or 100000 fall
        // into the middle band.
        if (score < 100)
        {
            if (UnityEngine.Random.value < 0.4f)
            {
                return " just flubbed it with a measly score of ";
            }
            else if (UnityEngine.Random.value < 0.4f)
            {
                return " just blew it with an atrocious score of ";
            }
            else
            {
                return " just failed with a terrible score of ";
            }
        }
        else if (score > 100000)
        {
            if (UnityEngine.Random.value < 0.4f)
            {
                return " just dominated with a magnificent score of ";
            }
            else if (UnityEngine.Random.value < 0.4f)
            {
                return " just worked it with a gigantic score of ";
            }
            else
            {
                return " just impressed Mental with an amazing score of ";
            }
        }
        else
        {
            // With four chained 20% draws the texts come up 20%, 16%, 12.8% and 10.24%, and the
            // final fallback gets the remaining 40.96%.
            if (UnityEngine.Random.value < 0.2f)
            {
                return " just earned a sweet score of ";
            }
            else if (UnityEngine.Random.value < 0.2f)
            {
                return " just earned a husky score of ";
            }
            else if (UnityEngine.Random.value < 0.2f)
            {
                return " just earned a worthy score of ";
            }
            else if (UnityEngine.Random.value < 0.2f)
            {
                return " just earned a noble score of ";
            }
            else
            {
                return " just earned a phat score of ";
            }
        }
    }

    public string GetFacebookTaunt(int score)
    {
        // The upper bound here is 75000, not the 100000 used by GetScoreAdjective. A score of
        // 80000 therefore counts as high for the taunt but middle for the adjective.
        if (score < 100)
        {
            if (UnityEngine.Random.value < 0.5f)
            {
                return "You could easily beat this puny score.";
            }
            else
            {
                return "Even your mom could get a better score than this.";
            }
        }
        else if (score > 75000)
        {
            if (UnityEngine.Random.value < 0.5f)
            {
                return "Think twice about trying to one-up this score, it's probably too awesome to beat.";
            }
            else
            {
                return "Don't even consider making an attempt to beat this score, it's way too high.";
            }
        }
        else
        {
            // The middle band uses two chained 40% draws, giving 40%, 24% and 36%.
            if (UnityEngine.Random.value < 0.4f)
            {
                return "Mental dares you to try and beat this score. Show him what you're worth.";
            }
            else if (UnityEngine.Random.value < 0.4f)
            {
                return "Sam doesn't think you'll be able to conquer this score. Prove him wrong.";
            }
            else
            {
                return "Mental is waiting for someone to impress him with a higher score. You don't want to let him down do you?";
            }
        }
    }

    public string GetLevelString(int levelNum)
    {
        // Only 1–24 and 42–47 have names. Every other value, such as 0 or 30, gets the generic
        // fallback text.
        if(levelNum>=1 && levelNum<=24)
            return "Level "+levelNum;
        else if(levelNum==42)
            return "the Endless Points Challenge";
        else if(levelNum==43)
            return "the Frog Punt Challenge";
        else if(levelNum==44)
            return "the Missile Mayhem Challenge";
        else if(levelNum==45)
            return "the Mad Bomber Challenge";
        else if(levelNum==46)
            return "the Smash Master Challenge";
        else if(levelNum==47)
            return "the Long Jump Challenge";
        else
            return "a cool level";
    }

    public void AddSystemMessage(string message)
    {
        // Defaults to three quarters of the screen height and a 5-second timer. On a
        // 1080-pixel-high screen that places the message at y=810.
        AddSystemMessageWithOptions(message, (int)(Screen.height * 0.75f), 5.0f);
    }

    public void AddSystemMessageWithOptions(string message, int posY, float timer)
    {
        // Only one message is held at a time, so a new call replaces any message still showing and
        // restarts its timer.
        systemMessage = message;
        systemMessagePosY = posY;
        systemMessageTimer = timer;
    }

    public void MakeRageMeterBounce()
    {
        // rageMeter may be unassigned, so the bounce animation is skipped when it is null.
        if (rageMeter != null)
            rageMeter.animation.Play("rage_meter_bounce");
    }

    void TitleLogo_DoIntro()
    {
        // All logo methods do nothing when titleContainer is missing.
        if (titleContainer)
        {
            titleLogoAnimationStarted = true;
            // The title is marked not visible while the intro plays, so the title prompt and the
            // any-key advance in DoMainMenu stay off until TitleLogo_Show runs.
            SetTitleVisible(false);
            titleContainer.animation.Play("title_intro");
            bombLogo.animation.Play("bomb_logo_intro");
        }
    }

    void TitleLogo_Show(bool showTitle, bool showPlayer)
    {
        if (titleContainer)
        {
            // Visibility is restored even when neither animation plays, which re-enables the title
            // prompt and the any-key advance.
            SetTitleVisible(true);

            if (showTitle)
            {
                titleContainer.animation.Play("title_show");
            }
            if (showPlayer)
            {
                // menuPlayerLogoVisible stops the show animations from replaying, and the head
                // from being reset, while the player logo is already shown.
                if (!menuPlayerLogoVisible)
                {
                    BaseObjectScript.theHeadsScript.ResetHead();
                    menuPlayerLogoVisible = true;
                    bombLogo.animation.Play("bomb_logo_show");
                    bombLogoKamikaze.animation.Play("kamikaze_logo_show");
                }
            }
        }
    }

    void TitleLogo_Hide(bool hideTitle, bool hidePlayer)
    {
        if (titleContainer)
        {
            if (hideTitle)
            {
                titleContainer.animation.Play("title_hide");
            }
            // titleKamikazeVisible is cleared only when the player logo is actually hidden. Hiding
            // just the title leaves it set.
            if(hidePlayer)
            {
                if (menuPlayerLogoVisible)
                {   
                    menuPlayerLogoVisible = false;
                    SetTitleVisible(false);
                    bombLogo.animation.Play("bomb_logo_hide");
                    bombLogoKamikaze.animation.Play("kamikaze_logo_hide");
                }                
            }
        }
    }

    public void SetTitleVisible(bool visible)
    {
        titleKamikazeVisible = visible;
    }

    private void DrawMenuBackground()
    {
        GUI.color = Color.white;
        GUI.color = bgFadeColor;
        GUI.color = Color.white;

        if (currentMenu == 1)
        {
            // The prompt is half the screen wide, 6% of the screen width tall, centered
            // horizontally and 7% down from the top.
            if (titleKamikazeVisible)
            {
                tempRect.width = Screen.width * 0.5f;
                tempRect.height = Screen.width * 0.06f;
                tempRect.x = (Screen.width - tempRect.width) * 0.5f;
                tempRect.y = Screen.height * 0.07f;

                tempLabel = "Touch My Big Muscles!!!";

                // A dark copy goes first, then a second copy 2 pixels up and left, tinted by
                // buttonPulseTime/1.3. Red and green rise together, so the tint moves from
                // blue-dark toward yellow as the pulse grows.
                GUI.color = new Color(0, 0, 0, 0.8f);
                GUI.Label(tempRect, tempLabel, RegularButtonTextStyle);
                tempRect.x -= 2;
                tempRect.y -= 2;

                float tempWarningFlash = (buttonPulseTime / 1.3f);
                GUI.color = new Color(tempWarningFlash, tempWarningFlash, 0.2f, 1.0f);
                GUI.Label(tempRect, tempLabel, RegularButtonTextStyle);
                GUI.color = Color.white;
            }
            // Above introTimer 1, a black overlay covers the screen with alpha introTimer - 1.1,
            // clamped to 0..1. At 2.1 or more it is opaque, at 1.6 it is half, and at 1.1 or less
            // it is clear.
            if (introTimer > 1.0f)
            {
                float tempAlpha = introTimer - 1.1f;
                tempAlpha = Mathf.Clamp(tempAlpha, 0.0f, 1.0f);
                GUI.color = new Color(0.0f, 0.0f, 0.0f, tempAlpha);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackSquare_tex);

                if (introTimer < 4.0f)
                {
                    GUI.color = new Color(1.0f, 1.0f, 1.0f, tempAlpha);
                    DrawCopyright();
                    // The logo is 60% of the screen width, capped at 512, with a 2:1 aspect. A
                    // 1920-wide screen gives 1152, which caps to a centered 512×256 rectangle.
                    tempRect.width = Screen.width * 0.6f;
                    if (tempRect.width > 512)
                        tempRect.width = 512;
                    tempRect.height = tempRect.width * 0.5f;
                    tempRect.x = (Screen.width - tempRect.width) * 0.5f;
                    tempRect.y = (Screen.height - tempRect.height) * 0.5f;
                    GUI.DrawTexture(tempRect, companyLogos_tex);
                }
            }
        }

        GUI.color = Color.white;
    }

    private void DrawSpecialThanks()
    {
        string tempString = "Special Thanks:";
        tempString += "\nAlnerix, Torvovik Digital";
        tempString += "\nMommy's Best Games, Vlambeer";
        tempString += "\nSam \"Serious\" Stone, Casey Sample";

        // The text is measured so the label rectangle fits it exactly and can be centered
        // horizontally at 65% of the screen height.
        Vector2 tempSize = MediumTextStyle.CalcSize(new GUIContent(tempString));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;

        tempRect.x = (Screen.width - tempRect.width)*0.5f;
        tempRect.y = Screen.height * 0.65f;

        // MediumTextStyle is shared with other drawing code, so its alignment is saved and
        // restored around the centered label.
        TextAnchor oldAnchor = MediumTextStyle.alignment;
        MediumTextStyle.alignment = TextAnchor.UpperCenter;
        GUI.color = button_shadow_color;
        GUI.Label(tempRect, tempString, MediumTextStyle);
        GUI.color = Color.white;
        MediumTextStyle.alignment = oldAnchor;
    }

    private void DrawCopyright()
    {
        string tempString = "Copyright (c) Alnerix, All Rights Reserved";

        Vector2 tempSize = SmallTextStyle.CalcSize(new GUIContent(tempString));
        tempRect.height = tempSize.y;
        tempRect.width = Screen.width;
        tempRect.x = 3;
        // The label sits at the bottom left, raised by 5% of its own height so it does not touch
        // the screen edge.
        tempRect.y = Screen.height - tempRect.height * 1.05f;
        GUI.Label(tempRect, tempString, SmallTextStyle);
    }

    private void DrawWebsiteAndVersion(int buttonCounter)
    {
        // The version is cast to decimal and rounded to two places, so a versionNum of 1.2345
        // shows as 1.23.
        string tempString = "TeldeTia Entertainment" + "\n" + "www.TeldeTia.example" + "\nver: " + (Math.Round((decimal)versionNum,2));

        Vector2 tempSize = SmallTextStyle.CalcSize(new GUIContent(tempString));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;

        tempRect.x = 3;
        tempRect.y = 2;
        GUI.Label(tempRect, tempString, SmallTextStyle);
        // The social buttons start 4.5% of the screen height below the bottom of this top-left
        // text block.
        float tempYVal = tempRect.y + tempRect.height + (Screen.height * 0.045f);
        DrawSocialJoinUsButtons(tempYVal, buttonCounter);

    }

    private void DrawSocialJoinUsButtons(float yVal, int buttonCounter)
    {
        string tempString = "Join Us:";
        Vector2 tempSize = MediumTextStyle.CalcSize(new GUIContent(tempString));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;

        tempRect.x = Screen.width * 0.08f;
        tempRect.y = yVal;
        GUI.Label(tempRect, tempString, MediumTextStyle);
        // Icons begin just below the label, with a gap of 10% of the label height.
        tempRect.y += tempRect.height * 1.1f;

        // Each icon is a square whose side is 8% of screenWidthMod.
        tempRect.width = screenWidthMod * 0.08f;
        tempRect.height = tempRect.width;
        GUI.DrawTexture(tempRect, twitter_tex);
        // The same rectangle takes a mouse/touch click or a DoPsButton hit for this buttonCounter
        // index. The URL opens only when the menu is not in transition.
        if (GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton (tempRect, buttonCounter))
        {
            if (!IsMenuInTransition())
            {
                Application.OpenURL("http://twitter.com/#!/TeldeTia_Ent");
                AddSystemMessageWithOptions("Opening a semi-cool web page behind the game...", (int)(Screen.height * 0.7f), 5.0f);

            }
        }
        // The second icon sits 1.15 icon-widths to the right. buttonCounter is incremented so this
        // icon gets its own DoPsButton index.
        tempRect.x = tempRect.x + tempRect.width * 1.15f;
        GUI.DrawTexture(tempRect, facebook_tex);
        buttonCounter++;
        if (GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton (tempRect, buttonCounter))
        {
            if (!IsMenuInTransition())
            {
                Application.OpenURL("http://www.facebook.com/TeldeTiaEntertainment");
                AddSystemMessageWithOptions("Opening a semi-cool web page behind the game...", (int)(Screen.height * 0.75f), 5.0f);
            }
        }
    }

    public void ButtonWasClicked(string buttonID)
    {
        Debug.Log("ButtonWasClicked: " + buttonID);
    }

    private void DrawButtons()
    {
        tempRect.x = 0;
        tempRect.y = 0;
        // Both button groups share one size. groupPos_B slides right by buttonFraction·width·1.1
        // and groupPos mirrors it to the left. With buttonFraction 0.5 on a 1000-wide screen, the
        // groups sit at x=550 and x=-550.
        tempRect.width = groupSize.x;
        tempRect.height = groupSize.y;
        groupPos = tempRect;
        groupPos_B = tempRect;

        groupPos_B.x = buttonFraction * Screen.width * 1.1f;
        groupPos.x = -groupPos_B.x;

        // Overlay screens come first, in this order: quit, unlock full game, get full game, new
        // unlock. Only when none is set does currentButtonSet choose the buttons.
        if (showQuitMenu)
        {
            DrawQuitButtons();
        }
        else if (showUnlockFullGame)
        {
            DrawUnlockFullGameButtons();
        }
        else if (showGetFullGame)
        {
            DrawGetFullGameButtons();
        }
        else if(showNewUnlockMenu)
        {
            DrawNewUnlockScreen();
        }
        else
        {
            // Sets 3 and 11, and any value not listed, draw no buttons.
            switch (currentButtonSet)
            {
                case 2:
                    {
                        DrawMainButtons();
                        break;
                    }
                case 3:
                    {

                        break;
                    }
                case 4:
                    {
                        DrawLevelSelectButtons_A();
                        break;
                    }
                case 5:
                    {
                        DrawLevelSelectButtons_B();
                        break;
                    }
                case 10:
                    {
                        DrawLevelSelectButtons_Challenges();
                        break;
                    }
                case 11:
                    {

                        break;
                    }
                case 12:
                    {
                        DrawAboutButtons();
                        break;
                    }
                case 13:
                    {
                        DrawExtrasButtons();
                        break;
                    }
                case 17:
                    {
                        DrawStatsButtons();
                        break;
                    }
                case 15:
                    {
                        DrawHelpButtons();
                        break;
                    }
                case 16:
                    {
                        DrawPauseButtons();
                        break;
                    }
                case 18:
                    {
                        DrawEndScreenButtons();
                        break;
                    }
            }
        }


    }

    int GetInitialLevelSelectStoryScreen()
    {
        // With a level-24 value of 3 or more, the screen follows currentLevelNum: 19+ gives 7,
        // 13–18 gives 6, 7–12 gives 5, and lower gives 4. Level 15, for example, returns 6.
        if (PlayerPrefs.GetInt("level" + 24) >= 3)
        {
            if (currentLevelNum >= 19)
                return 7;
            if (currentLevelNum >= 13)
                return 6;
            if (currentLevelNum >= 7)
                return 5;
            else
                return 4;
        }
        else
        {
            // Otherwise the furthest of levels 19, 13 and 7 with a saved value of at least 1 picks
            // the screen, falling back to 4.
            if (PlayerPrefs.GetInt("level" + 19) >= 1)
            {
                return 7;
            }
            else if (PlayerPrefs.GetInt("level" + 13) >= 1)
            {
                return 6;
            }
            else if (PlayerPrefs.GetInt("level" + 7) >= 1)
            {
                return 5;
            }
            else
            {
                return 4;
            }
        }
    }

    private void DrawMainButtons()
    {
        Vector2 tempSize = new Vector2(0, 0);
        int buttonCounter = 0;


        GUI.BeginGroup(groupPos);

        tempSize = HugeBoinkTextStyle.CalcSize(new GUIContent("Play"));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;

        // Button positions come from scene markers projected through the title camera. Screen
        // space has its origin at the bottom left and GUI space at the top left, so y is flipped
        // with Screen.height - y.
        Vector3 tempVect3 = BaseObjectScript.theCameraScript.titleCamGameObj.camera.WorldToScreenPoint (playButtonMarker.transform.position);

        // The left-group buttons end at their marker, because the rectangle is shifted left by its
        // own width.
        tempRect.x = tempVect3.x - tempRect.width;
        tempRect.y = Screen.height - tempVect3.y;
        buttonCounter = 1;

        // attackPressedDown triggers Play without a click and without the IsMenuInTransition
        // check.
        if (((GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton(tempRect, buttonCounter)) && !IsMenuInTransition()) || attackPressedDown)
        {
            // In demo mode, or in freemium mode without the full unlock, Play starts a game
            // directly on the desert assets. Otherwise it goes through menu 19 with nextMenu 4.
            if (IsDemoActive() || (IsFreemiumActive() && !IsFullGameUnlocked()))
            {
                LoadDesertAssets();
                StartNewGame(3, false, false);
                TitleLogo_Hide(true, true);
            }
            else
            {
                PlayButtonClickSound();
                currentMenu = 19;
                nextMenu = 4;
                TitleLogo_Hide(true, true);
                buttonClicked = "Play";
                buttonClickedTimer = 0.3f;
                attackPressedDown = false;
                LoadDesertAssets();
                ComputeStats();
            }
        }
        DrawMenuButtonText(tempRect, "Play", true);


        tempSize = HugeBoinkTextStyle.CalcSize(new GUIContent("Stats"));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;
        
        tempVect3 = BaseObjectScript.theCameraScript.titleCamGameObj.camera.WorldToScreenPoint (statsButtonMarker.transform.position);
        tempRect.x = tempVect3.x - tempRect.width;
        tempRect.y = Screen.height - tempVect3.y;
        buttonCounter = 3;
        if (GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton(tempRect, buttonCounter))
        {
            if (!IsMenuInTransition())
            {
                PlayButtonClickSound();
                currentMenu = 19;
                nextMenu = 17;
                // statsCalledFromMainMenu is set so the stats screen knows it was opened from
                // here. Only the title is hidden, and the player logo stays.
                statsCalledFromMainMenu = true;
                TitleLogo_Hide(true, false);
                buttonClicked = "Stats";
                buttonClickedTimer = 0.3f;
                ComputeStats();
            }
        }
        DrawMenuButtonText(tempRect, "Stats", true);


        GUI.EndGroup();

        GUI.BeginGroup(groupPos_B);

        tempSize = HugeBoinkTextStyle.CalcSize(new GUIContent("Info"));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;
        // Info and Heads reuse the Play and Stats markers, mirrored with x = Screen.width -
        // marker.x, so the right group is a reflection of the left one.
        tempVect3 = BaseObjectScript.theCameraScript.titleCamGameObj.camera.WorldToScreenPoint (playButtonMarker.transform.position);
        tempRect.x = Screen.width - tempVect3.x;
        tempRect.y = Screen.height - tempVect3.y;
        buttonCounter = 2;
        if (GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton(tempRect, buttonCounter))
        {
            if (!IsMenuInTransition())
            {
                PlayButtonClickSound();
                // Opening Info resets numCheatTouches to 0.
                numCheatTouches = 0;
                currentMenu = 19;
                nextMenu = 12;
                TitleLogo_Hide(true, false);
                buttonClicked = "Info";
                buttonClickedTimer = 0.3f;
            }
        }
        DrawMenuButtonText(tempRect, "Info", false);


        tempSize = HugeBoinkTextStyle.CalcSize(new GUIContent("Heads"));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;
        tempVect3 = BaseObjectScript.theCameraScript.titleCamGameObj.camera.WorldToScreenPoint (statsButtonMarker.transform.position);
        tempRect.x = Screen.width - tempVect3.x;
        tempRect.y = Screen.height - tempVect3.y;
        buttonCounter = 4;
        if (GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton(tempRect, buttonCounter))
        {
            if (!IsMenuInTransition())
            {
                PlayButtonClickSound();
                currentMenu = 19;
                nextMenu = 13;
                TitleLogo_Hide(true, false);

                LogFlurryEvent(7, 0, 0f);
                buttonClicked = "Heads";
                buttonClickedTimer = 0.3f;
            }
        }
        DrawMenuButtonText(tempRect, "Heads", false);

        string tempString = "Quit";

        tempSize = RegularButtonTextStyle.CalcSize(new GUIContent(tempString));
        tempRect.width = tempSize.x;
        tempRect.height = tempSize.y;

        // On large screens Quit sits further from the right edge: 2.25 text widths away instead of
        // 1.5.
        if (isLargeScreen)
            tempRect.x = Screen.width - (tempRect.width * 2.25f);
        else
            tempRect.x = Screen.width - (tempRect.width * 1.5f);
        tempVect3 = BaseObjectScript.theCameraScript.titleCamGameObj.camera.WorldToScreenPoint (moreGamesButtonMarker.transform.position);
        tempRect.y = Screen.height - tempVect3.y;
        // buttonCounter is 4 here, so Quit gets index 5.
        buttonCounter++;


        if (GUI.Button(tempRect, string.Empty, blankStyle) || DoPsButton(tempRect, buttonCounter))
        {
            if (!IsMenuInTransition())
            {
                PlayButtonClickSound();
                QuitApplication();
            }
        }

        TextAnchor oldAnchor = RegularButtonTextStyle.alignment;
        RegularButtonTextStyle.alignment = TextAnchor.UpperCenter;
        GUI.contentColor = button_text_color;
        GUI.Label(tempRect, tempString, RegularButtonTextStyle);
        tempRect.x--;
        tempRect.y--;
        GUI.contentColor = button_shadow_color;
        GUI.Label(tempRect, tempString, RegularButtonTextStyle);
        RegularButtonTextStyle.alignment = oldAnchor;
        GUI.contentColor = Color.white;

        GUI.EndGroup();
        // activeButtonMax holds the highest index used here (5), which caps the indexes passed to
        // DoPsButton.
        activeButtonMax = buttonCounter;

    }

    public bool IsJungleThemeActive()
    {
        return jungleThemeActive;
    }

	void LoadDesertAssets()
	{
        // The flag check skips the material and renderer swaps when the desert theme is already
        // active.
        if (jungleThemeActive)
        {
            jungleThemeActive = false;
            SetSkyboxMaterial(false);
            SetTerrainMaterial(false);

            SetBackgroundObjectsActive(false);
        }
	}

	void LoadJungleAssets()
	{
        // The flag check skips the swaps when the jungle theme is already active.
        if (!jungleThemeActive)
        {
            jungleThemeActive = true;
            SetSkyboxMaterial(true);
            SetTerrainMaterial(true);

            SetBackgroundObjectsActive(true);
        }
	}

    void SetSkyboxMaterial(bool useJungle)
    {
        // The skybox is looked up by tag on each call. If it is missing, an error is logged and
        // nothing changes.
        GameObject tempObj = GameObject.FindGameObjectWithTag("Skybox_bg");
        if (tempObj != null)
        {
            if (useJungle)
                tempObj.renderer.material = jungleBackground_Mat;
            else
                tempObj.renderer.material = desertBackground_Mat;
        }
        else
        {
            Debug.LogError("skybox not found, can't set skybox material");
        }
    }

    void SetTerrainMaterial(bool useJungle)
    {
        GameObject[] tempArray = GameObject.FindGameObjectsWithTag("Terrain");

        foreach (GameObject tempObj in tempArray)
        {
            // GetComponentInChildren also checks the tagged object itself. Objects with no
            // MeshRenderer are skipped.
            MeshRenderer tempRenderer = tempObj.GetComponentInChildren<MeshRenderer>();
            
            if(tempRenderer!=null)
            {
                if (useJungle)
                    tempRenderer.material = jungleTerrain_Mat;
                else
                    tempRenderer.material = desertTerrain_Mat;
            }
        }

        // Objects tagged TerrainPreGap get the same material as Terrain, so both sets switch theme
        // together.
        tempArray = GameObject.FindGameObjectsWithTag("TerrainPreGap");

        foreach (GameObject tempObj in tempArray)
        {
            MeshRenderer tempRenderer = tempObj.GetComponentInChildren<MeshRenderer>();

            if (tempRenderer != null)
            {
                if (useJungle)
                    tempRenderer.material = jungleTerrain_Mat;
                else
                    tempRenderer.material = desertTerrain_Mat;
            }
        }
    }

    void SetBackgroundObjectsActive(bool useJungle)
    {
        GameObject tempObj = GameObject.FindGameObjectWithTag("Desert");
        // Only the Renderers are toggled, so the Desert and Jungle objects stay active and just
        // stop drawing. The two sets are always switched to opposite states.
        Renderer[] tempArray = tempObj.GetComponentsInChildren<Renderer>();

        foreach (Renderer tempRend in tempArray)
        {
            if(useJungle)
                tempRend.enabled = false;
            else
                tempRend.enabled = true;
            
        }

        tempObj = GameObject.FindGameObjectWithTag("Jungle");
        tempArray = tempObj.GetComponentsInChildren<Renderer>();
        
        foreach (Renderer tempRend in tempArray)
        {
            if (useJungle)
                tempRend.enabled = true;
            else
                tempRend.enabled = false;
        }

        
        
    }

}
