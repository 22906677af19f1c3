/*
 * Holds the HUD's shared data as fields: text styles, textures and materials, references to 3D
 * scene objects, and the menu, score, layout and timer state. Subclasses read and change the
 * protected fields. The public fields are filled from outside, as GameScene does for its HUD when
 * it builds the scene. Pausing goes through the static BaseObjectScript.mainScript, which must be
 * set before SetGamePaused is called. SetValue_Child is a hook that does nothing here.
 */
using UnityEngine;

public class HUDParentScript : BaseObjectScript
{
	// styles
	public GUIStyle ButtonStyle_A = new GUIStyle();
	public GUIStyle blankStyle = new GUIStyle();
	public GUIStyle SmallTextStyle = new GUIStyle();
	public GUIStyle MediumTextStyle = new GUIStyle();
	public GUIStyle LargeTextStyle = new GUIStyle();
	public GUIStyle HugeBoinkTextStyle = new GUIStyle();
	public GUIStyle RegularButtonTextStyle = new GUIStyle();
	
	// textures and materials
	public Texture2D blackSquare_tex;
	public Texture2D ps_cross_tex;
	public Texture2D companyLogos_tex;
	public Texture2D facebook_tex;
	public Texture2D twitter_tex;
	public Texture2D sam_tex;
	public Texture2D seriousBomb_tex;
	public Texture2D seriousBomb_Triple_tex;
	public Texture2D lock_tex;
	public Texture2D new_tex;
	public Texture2D openFeint_tex;
	public Texture2D musicOn_tex;
	public Texture2D musicOff_tex;
	public Texture2D soundOn_tex;
	public Texture2D soundOff_tex;
	public Texture2D tutorial_RageMeter_tex;
	public Texture2D tutorial_Pickups_tex;
	public Texture2D tutorial_Hazards_tex;
	public Material desertBackground_Mat;
	public Material jungleBackground_Mat;
	public Material desertTerrain_Mat;
	public Material jungleTerrain_Mat;
	
	// scene objects
	public GameObject titleContainer;
	public GameObject bombLogo;
	public GameObject bombLogoKamikaze;
	public GameObject rageMeter;
	public GameObject fireworkObj;
	public GameObject playButtonMarker;
	public GameObject statsButtonMarker;
	public GameObject moreGamesButtonMarker;
	public GameObject objectiveMarker;
	public GameObject marker_head_hudSquibs;
	public GameObject explosion_meter;
	public GameObject health_icon_animator;
	public GameObject objectiveObj_animator;
	public GameObject objectiveObj_cactus;
	public GameObject objectiveObj_jungleLog;
	public GameObject objectiveObj_missile;
	public GameObject objectiveObj_bomb;
	public GameObject objectiveObj_puntable;
	public GameObject objectiveObj_sam;
	/// <summary>
	/// Sized by whoever fills it; GameScene gives five icons.
	/// </summary>
	public GameObject[] health_icons;
	
	public Color bgFadeColor = Color.white;
	public Color button_text_color = Color.white;
	/// <summary>
	/// A dark grey at full opacity, 0.2 on each colour channel.
	/// </summary>
	public Color button_shadow_color = new Color(0.2f, 0.2f, 0.2f, 1);
	public float versionNum = 1.1f;
	
	// menus
	protected int maxHealthIcons;
	protected int spacing = 10;
	protected int currentMenu = 1;
	protected int nextMenu = 0;
	protected int currentButtonSet = 1;
	protected int helpMenu = 0;
	protected int displayMsg = 0;
	protected int activeButton = 0;
	protected int activeButtonMax = 0;
	protected int numCheatTouches = 0;
	protected int drawDamageOverlay = 0;
	protected int pauseCounter = 0;
	protected int fadeDir = -1;
	protected int systemMessagePosY = 0;
	
	// level and score
	protected int currentLevelNum = 0;
	protected int currentScoringType = 0;
	protected int currentLevelHighScore = 0;
	protected int myLastScore = 0;
	/// <summary>
	/// Both banners, and bgFadeTallyCount below, start at -1 rather than 0.
	/// </summary>
	protected int showWinBanner = -1;
	protected int showLoseBanner = -1;
	protected int endScreenTallyCount = 0;
	protected int bgFadeTallyCount = -1;
	protected int tempFinalScoreCounter = 0;
	protected int lastFloatingTextPos = 0;
	protected int numLevelsFinished = 0;
	protected int numBonusesAchieved = 0;
	protected int numPerfectBonusesAchieved = 0;
	
	// head packs and gravy: nothing is bought in this build
	protected int enemyHeadsUnlocked = 0;
	protected int heroHeadsUnlocked = 0;
	protected int currentTapPoints = 0;
	protected int fullGamePrice_tapJoyPoints = 500;
	protected int headPackPrice_tapJoyPoints = 150;
	
	// layout
	protected Rect tempRect = new Rect(0, 0, 0, 0);
	protected Rect groupPos = new Rect(0, 0, 0, 0);
	protected Rect groupPos_B = new Rect(0, 0, 0, 0);
	protected Vector2 groupSize;
	protected Vector2 buttonSize;
	protected Vector2 levelButtonSize;
	protected float screenWidthMod;
	protected float screenHeightMod;
	
	// timers
	protected float buttonFraction = 0;
	protected float buttonPulseTime = 1;
	protected float colorPulsePercent = 0;
	protected float timeDelta = 0;
	protected float buttonClickedTimer = 0;
	protected float buttonTimer = 0;
	protected float princessTimer = 0;
	protected float princessTimerMax = 3;
	/// <summary>
	/// introTimer starts at its maximum, 5. fadeFraction starts at 1, with a fade time of 0.5.
	/// </summary>
	protected float introTimer = 5;
	protected float introTimerMax = 5;
	/// <summary>
	/// Starts at -1 rather than 0.
	/// </summary>
	protected float systemMessageTimer = -1;
	protected float objectiveDisplayTimer = 0;
	protected float fadeTimer = 0;
	protected float fadeTimerMax = 0.5f;
	protected float fadeFraction = 1;
	
	protected bool isLargeScreen = false;
	protected bool activeButtonPressed = false;
	protected bool isCirclePressed = false;
	protected bool jumpPressedDown = false;
	protected bool attackPressedDown = false;
	protected bool pausePressedDown = false;
	protected bool helpCalledFromMainGame = false;
	protected bool helpCalledFromMainMenu = false;
	protected bool statsCalledFromMainMenu = false;
	protected bool showQuitMenu = false;
	protected bool showUnlockFullGame = false;
	protected bool showGetFullGame = false;
	protected bool showNewUnlockMenu = false;
	protected bool showGetMoreGame = false;
	protected bool showSocialNetworkButton = false;
	protected bool fullGamePurchaseRequested = false;
	protected bool drawDebugWindow = false;
	protected bool drawPrincess = false;
	protected bool drawJumpButton = false;
	protected bool drawAttackButton = false;
	protected bool titleKamikazeVisible = false;
	protected bool titleLogoAnimationStarted = false;
	protected bool menuPlayerLogoVisible = false;
	protected bool loadStarted = false;
	protected bool jungleThemeActive = false;
	protected bool highScoreAchieved = false;
	protected bool showOldHighScoreAtLevelEnd = false;
	protected bool bronzeAchieved = false;
	protected bool silverAchieved = false;
	protected bool scoreModifierIncreased = false;
	protected bool playerSuicidedThisRound = false;
	protected bool playerWasDamagedThisRound = false;
	protected bool playerDiedThisRound = false;
	protected bool extraHeadLifeUsed = false;
	protected bool quickTally = false;
	
	protected string tempLabel = string.Empty;
	protected string buttonClicked = string.Empty;
	protected string systemMessage = string.Empty;
	
	/// <summary>
	/// Three slots, allocated once here.
	/// </summary>
	protected FloatingScoreInfo[] floatingTextInfos = new FloatingScoreInfo[3];
	
	/// <summary>
	/// Returns false unless a subclass overrides it. The meaning of type and value is left to that
	/// override.
	/// </summary>
	public virtual bool SetValue_Child(int type, float value)
	{
		return false;
	}
	
	// the game's side of a pause: its state and time
	public void SetGamePaused(bool paused)
	{
		// Paused passes GameStates.PAUSED, 6; unpaused passes 7 as it stands. Nothing on the HUD
		// changes here; only the main script's state does.
		BaseObjectScript.mainScript.GoToState(paused ? (int)EnumScript.GameStates.PAUSED : 7);
	}
}
