/*
 * Holds the game state and the audio. GoToState always sets gameState and Time.timeScale together,
 * and while in GAME, Update overrides timeScale each frame from the player script. Sound effects
 * play through this object's AudioSource and music through musicObj's. The on/off settings load
 * from PlayerPrefs at Start and are saved on each change. A music fade lowers the volume in Update
 * until playback stops, and PlayMusic cancels any fade.
 */
using UnityEngine;

public class MainParentScript : BaseObjectScript
{
	// 0 menu (the level is cleaned away), 1 game, 3/4 nothing drawn, 6 paused, 7 unpause
	public int gameState = (int)EnumScript.GameStates.PREMENU;
	
	// the game's sounds by number, played through this object's AudioSource
	public AudioClip[] soundClips;
	public GameObject musicObj;
	
	private bool soundEnabled = true;
	private bool musicEnabled = true;
	private float soundPitch = 1.0f;
	private float musicFadeSpeed = 0.0f;
	
	protected override void Start()
	{
		base.Start();
		
		// The keys store "disabled", so a key never written reads 0 and means enabled.
		soundEnabled = PlayerPrefs.GetInt("soundDisabled") == 0;
		musicEnabled = PlayerPrefs.GetInt("musicDisabled") == 0;
		
		PlayMusic();
	}
	
	void Update()
	{
		if(gameState == (int)EnumScript.GameStates.GAME)
		{
			// This replaces the 1 that GoToState set for GAME.
			Time.timeScale = BaseObjectScript.thePlayerScript.ComputeTimeScale();
		}
		
		// The volume falls 0.5 per second, so a fade from full volume stops the music after 2 s.
		if(musicFadeSpeed > 0 && musicObj.audio.isPlaying)
		{
			musicObj.audio.volume -= musicFadeSpeed * Time.deltaTime;
			
			if(musicObj.audio.volume <= 0)
			{
				musicObj.audio.Stop();
			}
		}
	}
	
	public void GoToState(int newState)
	{
		switch(newState)
		{
		case (int)EnumScript.GameStates.PREMENU:
			gameState = (int)EnumScript.GameStates.PREMENU;
			Time.timeScale = 1;
			BaseObjectScript.thePlayerScript.CleanGame();
			break;
		case (int)EnumScript.GameStates.GAME:
			gameState = (int)EnumScript.GameStates.GAME;
			Time.timeScale = 1;
			StartNewGame();
			break;
		case (int)EnumScript.GameStates.PAUSED:
			gameState = (int)EnumScript.GameStates.PAUSED;
			Time.timeScale = 0;
			break;
		// Resumes play without calling StartNewGame, unlike GAME.
		case 7:
			gameState = (int)EnumScript.GameStates.GAME;
			Time.timeScale = 1;
			break;
		default:
			gameState = newState;
			Time.timeScale = 1;
			break;
		}
	}
	
	public bool IsGamePaused()
	{
		return gameState == (int)EnumScript.GameStates.PAUSED;
	}
	
	protected virtual void StartNewGame()
	{
		PlayMusic();
	}
	
	public void PlayThisSound(int soundNum, bool playOneShot)
	{
		if(!soundEnabled)
		{
			return;
		}
		
		// The pitch is applied on every play, so SetSoundPitch affects the next sound.
		audio.pitch = soundPitch;
		
		if(playOneShot)
		{
			// One-shots overlap; the other path replaces the clip and restarts the source.
			audio.PlayOneShot(soundClips[soundNum]);
		}
		else
		{
			audio.clip = soundClips[soundNum];
			audio.Play();
		}
	}
	
	public void SetSoundPitch(float pitch)
	{
		soundPitch = pitch;
	}
	
	public bool GetSoundEnabled()
	{
		return soundEnabled;
	}
	
	public void SetSoundEnabled(bool enabled)
	{
		soundEnabled = enabled;
		PlayerPrefs.SetInt("soundDisabled", enabled ? 0 : 1);
	}
	
	public bool GetMusicEnabled()
	{
		return musicEnabled;
	}
	
	public void SetMusicEnabled(bool enabled)
	{
		musicEnabled = enabled;
		PlayerPrefs.SetInt("musicDisabled", enabled ? 0 : 1);
		
		if(enabled)
		{
			PlayMusic();
		}
		else
		{
			musicObj.audio.Stop();
		}
	}
	
	// the music speeds up with the player
	public void SetMusicSpeed(float speedFraction)
	{
		// The clamp keeps the pitch between 1.0 and 1.25; for example, 0.4 gives 1.1.
		musicObj.audio.pitch = 1.0f + Mathf.Clamp(speedFraction, 0, 1) * 0.25f;
	}
	
	public void StartFadingOutCurrentMusic()
	{
		musicFadeSpeed = 0.5f;
	}
	
	void PlayMusic()
	{
		musicFadeSpeed = 0.0f;
		musicObj.audio.volume = 1.0f;
		musicObj.audio.pitch = 1.0f;
		
		// Music already playing isn't restarted, though its volume and pitch are still reset.
		if(musicEnabled && !musicObj.audio.isPlaying)
		{
			musicObj.audio.Play();
		}
	}
}
