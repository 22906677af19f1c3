using UnityEngine;

public class CameraScript_SS : BaseObjectScript
{
	public GameObject camGameObj;
	public GameObject titleCamGameObj;
	public GameObject hudCamGameObj;
	
	// where the game camera sits from the player
	public Vector3 playerOffset = new Vector3(8, 3, -20);
	
	private float shakeAmount = 0;
	private float shakeTime = 0;
	private bool followPlayer = true;
	// where the camera rests, the shake aside
	private Vector3 restPos;
	
	void Update()
	{
		// When not following, restPos keeps its last value, so the camera stays where the player
		// was when following stopped.
		if(followPlayer)
		{
			restPos = BaseObjectScript.thePlayerScript.transform.position + playerOffset;
		}
		
		Vector3 camPos = restPos;
		
		// The shake adds a fresh random offset of up to ±shakeAmount to x and y each frame, but
		// never to restPos, so the camera settles back once shakeTime runs out.
		if(shakeTime > 0)
		{
			shakeTime -= Time.deltaTime;
			camPos.x += Random.Range(-shakeAmount, shakeAmount);
			camPos.y += Random.Range(-shakeAmount, shakeAmount);
		}
		
		camGameObj.transform.position = camPos;
	}
	
	public void SetCamerasEnabled(bool enabled)
	{
		camGameObj.camera.enabled = enabled;
		hudCamGameObj.camera.enabled = enabled;
	}
	
	public void SetHudEnabled(bool enabled)
	{
		hudCamGameObj.camera.enabled = enabled;
	}
	
	public void SetCameraShake(float amount, float time)
	{
		shakeAmount = amount;
		shakeTime = time;
	}
	
	// the camera stops and lets the player run on to the end of the level
	public void EnableLevelEndCamera()
	{
		followPlayer = false;
	}
	
	public void PlayerSpawnedDoSetup()
	{
		followPlayer = true;
		camGameObj.transform.position = BaseObjectScript.thePlayerScript.transform.position + playerOffset;
	}
	
	public void SetDeathPos()
	{
		followPlayer = false;
	}
	
	public override void ResetObject()
	{
		shakeTime = 0;
		PlayerSpawnedDoSetup();
	}
}
