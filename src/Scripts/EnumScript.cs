// The numbers the game's scripts share: scoring types, states, menus and sounds.

public class EnumScript
{
	/// <summary>
	/// MAX is 5, one past SCORE.
	/// </summary>
	public enum Stats { JUMP, COMBO, RAGE, SPEED, SCORE, MAX }
	
	/// <summary>
	/// PREMENU is 0 and GAME is 1; PAUSED is 6, used by HUDParentScript.SetGamePaused.
	/// </summary>
	public enum GameStates { PREMENU = 0, GAME = 1, PAUSED = 6 }
	
	/// <summary>
	/// Several values match other enums: MISSILE 12, BOMB 13, SAM 14, OBSTACLE 15 and PUNTABLE 16
	/// equal LevelType's MISS_RAND, BOMBS, SAM, SMASH and PUNT.
	/// </summary>
	public enum ScoringType { DIST = 8, MISSILE = 12, BOMB = 13, SAM = 14, OBSTACLE = 15, PUNTABLE = 16, TERRAIN = 20, HAY = 21, CORN = 22, HUT = 23 }
	
	public enum PlayerDamageType { GENERIC, OBSTACLE, TERRAIN, KAMIKAZE }
	
	// HUDScript_SS.LogFlurryEvent's event types
	public enum Flurry { DAMAGED = 4, DIED = 5, HAPPY = 8 }
}

public class GameState
{
	/// <summary>
	/// Matches EnumScript.GameStates.GAME, 1.
	/// </summary>
	public const int INGAME = 1;
}

public class HUD_SS
{
	public enum scoringTypeEnum { BOMBS = 13, SAM_CHUNKS = 14 }
}

public enum LevelType { MISS_RAND = 12, BOMBS = 13, SAM = 14, SMASH = 15, PUNT = 16 }

public enum ScoringType
{
	MissileScoring = 6,
	MadBomberScoring = 7,
	EndlessScoring = 8,
	FrogPuntScoring = 9,
	JumpScoring = 10,
	ObjectiveScoring = 11,
	MissileCalibrationScoring = 12,
	MadBomberFetchScoring = 13,
	BeatSamScoring = 14,
	SmashScoring = 15,
	PuntCalibrationScoring = 16,
	SmashMasterScoring = 17
}

public enum TallySection
{
	NoSuicide = 1,
	NoDamage = 2,
	NoDeath = 3,
	ObjectiveAchieved = 4,
	ScoreModifierUp = 5,
	PlayClickSoundStart = 7,
	Score = 8,
	LaunchFireworks = 9,
	NewHighScoreUnlocks = 10,
	Finished = 11
}

public enum FullMenuType { ShowNewUnlock = 22 }

// sound numbers of MainParentScript.PlayThisSound beside the literal ones (0 - 13, 26)
public enum SoundNames { ClickNoise1 = 14, ClickNoise2, ClickNoise3, ClickNoiseChallenge, NewHighScore, PlayerGotHit }

public class AudioManager
{
	public enum audioIndex
	{
		/// <summary>
		/// The implicit members count up from 27, ending at SAM_TAUNT_D = 47.
		/// </summary>
		SERIOUS_BOMB_HIT_PLAYER = 27, SERIOUS_BOMB_ATTACKED, SAM_SHOCKED, SAM_LAUNCH_MISSILE, SAM_EQUIP_BOMB,
		SAM_UH_OH, DEATH_SAM, SAM_EXPLODE, SAM_EATEN,
		SAM_START_GAME_A, SAM_START_GAME_B, SAM_START_GAME_C, SAM_START_GAME_D,
		SAM_DEATH_A, SAM_DEATH_B, SAM_DEATH_C, SAM_DEATH_D,
		SAM_TAUNT_A, SAM_TAUNT_B, SAM_TAUNT_C, SAM_TAUNT_D
	}
}

public class SegmentScript_SS
{
	public enum stepTypeEnum { FINAL_STEP }
}

public enum BombEnum { WHITE, RED, MISSILE_RED, MISSILE_GREEN }
