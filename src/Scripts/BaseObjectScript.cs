/*
 * Base class of the scene's scripts: each instance stores itself in the static field matching its
 * type, so other scripts reach the player, HUD, camera and the rest through BaseObjectScript.
 * Registration happens on Awake and again on Start, so a subclass that overrides Start must call
 * base.Start to stay registered. ResetObject is an empty hook that subclasses override.
 */
using UnityEngine;

public class BaseObjectScript : MonoBehaviour
{
	public static MainParentScript mainScript;
	public static HUDScript_SS theHudScript;
	public static PlayerScript_SS thePlayerScript;
	public static HeadsScript_SS theHeadsScript;
	public static SamBossScript_SS theSamScript;
	public static ObjectsController_SS theObjectsControllerScript;
	public static RandomLevelGeneratorScript_SS theRandomGeneratorScript;
	public static CameraScript_SS theCameraScript;
	public static AchievementScript_SS theAchievementScript;
	public static LeaderboardScript_SS theLeaderboardScript;
	
	// every script of the scene is awake before any of them starts
	void Awake()
	{
		SetStaticScript();
	}
	
	protected virtual void Start()
	{
		// HeadsScript_SS has its own Awake, which starts here
		SetStaticScript();
	}
	
	void SetStaticScript()
	{
		// At most one field is assigned per call, and a later instance of the same type overwrites
		// the earlier one; calling twice for one instance is harmless.
		if(this is MainParentScript)
			mainScript = (MainParentScript)this;
		else if(this is HUDScript_SS)
			theHudScript = (HUDScript_SS)this;
		else if(this is PlayerScript_SS)
			thePlayerScript = (PlayerScript_SS)this;
		else if(this is HeadsScript_SS && gameObject.name == "heads")
			theHeadsScript = (HeadsScript_SS)this;
		else if(this is SamBossScript_SS)
			theSamScript = (SamBossScript_SS)this;
		else if(this is ObjectsController_SS)
			theObjectsControllerScript = (ObjectsController_SS)this;
		else if(this is RandomLevelGeneratorScript_SS)
			theRandomGeneratorScript = (RandomLevelGeneratorScript_SS)this;
		else if(this is CameraScript_SS)
			theCameraScript = (CameraScript_SS)this;
		else if(this is AchievementScript_SS)
			theAchievementScript = (AchievementScript_SS)this;
		else if(this is LeaderboardScript_SS)
			theLeaderboardScript = (LeaderboardScript_SS)this;
	}
	
	/// <summary>
	/// Obstacles and pickups override this to restore their starting state.
	/// </summary>
	public virtual void ResetObject()
	{
	}
}
