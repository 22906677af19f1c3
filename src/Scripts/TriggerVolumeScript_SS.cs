using UnityEngine;

// On TriggerVolume_GenerateLevelSection: the level grows a section each time the player reaches it
public class TriggerVolumeScript_SS : BaseObjectScript
{
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "PlayerCollision")
		{
			BaseObjectScript.theRandomGeneratorScript.gameObject.SendMessage("GenerateLevelSection");
		}
	}
}
