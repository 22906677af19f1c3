/*
 * Controls one head object with six visual variants. Head type 0 hides it, 1–3 are hero heads, 4–6
 * are enemy heads, and any other type is logged and cleared. SetHeadType calls ResetHead, which
 * either clears the head or enables the matching variant. On the premenu or end screen the head is
 * attached to a HUD marker, otherwise to the player. DetachHead turns it into a tumbling physics
 * body, and CloneAndDetachHead does this on a copy that destroys itself after eight seconds.
 */
using UnityEngine;

public class HeadsScript_SS : BaseObjectScript 
{
	bool headEnabled;
	
	public GameObject knightHead;
	public GameObject parkerHead;
	public GameObject zombieSamHead;
	public GameObject kleerHead;
	public GameObject pumpkinHead;
	public GameObject werebullHead;
	
	int headType;
	
	public int GetHeadType()
	{
		return headType;
	}
	
	public void SetHeadType(int type)
	{
		headType = type;
		
		ResetHead();
	}
	
	public bool IsAnyHeadActive()
	{
		if(IsEnemyHeadActive() || IsHeroHeadActive())
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsEnemyHeadActive()
	{
		switch(GetHeadType())
		{
		case 4:
		case 5:
		case 6:
			return true;
		}
		
		return false;
	}
	
	public bool IsHeroHeadActive()
	{
		switch(GetHeadType())
		{
		case 1:
		case 2:
		case 3:
			return true;
		}
		
		return false;
	}
	
	void Awake()
	{
		Start();
		
		ClearHeads();
	}
	
	public void HeadUpdate ()
	{
		if(!headEnabled)
		{
			return;
		}
	}
	
	public void ResetHead()
	{
		if(headType > 0)
		{
			EnableHead();
		}
		else 
		{
			ClearHeads();
		}
	}
	
	/// <summary>
	/// Parks the head at (-40, 15, 0), unparented and kinematic, with its constant force, every
	/// collider and every variant turned off.
	/// </summary>
	void ClearHeads()
	{
		transform.parent = null;
		transform.position = new Vector3(-40, 15, 0);
			
		transform.rotation = Quaternion.identity;
		
		rigidbody.isKinematic = true;
		constantForce.enabled = false;
		
		headEnabled = false;
		
		knightHead.collider.enabled = false;
		parkerHead.collider.enabled = false;
		zombieSamHead.collider.enabled = false;
		kleerHead.collider.enabled = false;
		
		pumpkinHead.collider.enabled = false;
		werebullHead.collider.enabled = false;
		
		
		knightHead.active = false;
		parkerHead.active = false;
		zombieSamHead.active = false;
		kleerHead.active = false;
		
		pumpkinHead.active = false;
		werebullHead.active = false;
	}
	
	/// <summary>
	/// Clears first so only one variant is ever active. The default case returns before headEnabled
	/// is set.
	/// </summary>
	void EnableHead()
	{
		ClearHeads();
		
		switch(headType)
		{
		case 4: //kleer face
			kleerHead.active = true;
			break;
		case 2: //knight face
			knightHead.active = true;
			break;
		case 1:	//parker face
			parkerHead.active = true;
			break;
		case 5: //pumpkin face
			pumpkinHead.active = true;
			break;
		case 6: //werebull face
			werebullHead.active = true;
			break;
		case 3: //zombie face
			zombieSamHead.active = true;
			break;
			
		default:
			Debug.LogError("Head not set up correctly, disabling head");
			ClearHeads();
			return;
		}
		
		headEnabled = true;
		
		if(BaseObjectScript.mainScript.gameState == (int)EnumScript.GameStates.PREMENU 
			|| BaseObjectScript.theHudScript.IsOnEndScreen())
		{
			// On menu screens the head is scaled to 1.8 and parented to the HUD marker, so it
			// follows that marker.
			transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
			
			transform.position = BaseObjectScript.theHudScript.marker_head_hudSquibs.transform.position;
			transform.rotation = BaseObjectScript.theHudScript.marker_head_hudSquibs.transform.rotation;
			
			transform.parent = BaseObjectScript.theHudScript.marker_head_hudSquibs.transform;
		}
		else 
		{
			transform.localScale = new Vector3(1, 1, 1);
			
			transform.position = BaseObjectScript.thePlayerScript.marker_headsPos.transform.position;
			transform.rotation = BaseObjectScript.thePlayerScript.marker_headsPos.transform.rotation;
			
			transform.parent = BaseObjectScript.thePlayerScript.marker_headsPos.transform;
		}
	}
	
	/// <summary>
	/// Only an enabled head detaches. It takes the player's velocity plus a random kick: x −4 to 4
	/// on menu screens, −1 to 8 in play, y 3 to 10, and an integer spin of −1500 to 1499 about its
	/// local z.
	/// </summary>
	public void DetachHead()
	{
		if(headEnabled)
		{
			rigidbody.isKinematic = false;
			transform.parent = null;
			
			Vector3 tempVelocity = BaseObjectScript.thePlayerScript.rigidbody.velocity;
			
			if(BaseObjectScript.mainScript.gameState == (int)EnumScript.GameStates.PREMENU 
			|| BaseObjectScript.theHudScript.IsOnEndScreen())
			{
				tempVelocity.x += Random.Range(-4.0f, 4.0f);
			}
			else 
			{
				tempVelocity.x += Random.Range(-1.0f, 8.0f);
			}
			
			tempVelocity.y += Random.Range(3.0f, 10.0f);
								
			
			rigidbody.velocity = tempVelocity;
			
			rigidbody.AddRelativeTorque(Vector3.forward * Random.Range(-1500, 1500));
			
			constantForce.enabled = true;
			
			
			switch(headType)
			{
			case 4: //kleer face
				kleerHead.collider.enabled = true;
				
				break;
			case 2: //knight face
				knightHead.collider.enabled = true;
				
				break;
			case 1:	//parker face
				parkerHead.collider.enabled = true;
				
				break;
			case 5: //pumpkin face
				pumpkinHead.collider.enabled = true;
				
				break;
			case 6: //werebull face
				werebullHead.collider.enabled = true;
				
				break;
			case 3: //zombie face
				zombieSamHead.collider.enabled = true;
				
				break;
				
			default:
				Debug.LogError("Head not detached properly");
				return;
			}
		}
	}
	
	public void CloneAndDetachHead()
	{
		// The copy gets the current type and is detached. The name "headClone" lets DestroyMe
		// remove it after eight seconds.
		GameObject cloneHead = Instantiate(this.gameObject) as GameObject;
		cloneHead.name = "headClone";
		
		HeadsScript_SS temp = cloneHead.GetComponent<HeadsScript_SS>();
		temp.SetHeadType(GetHeadType());
		temp.DetachHead();
		
		temp.Invoke("DestroyMe", 8);
		
		Debug.Log("CloneAndDetachHead");
	}
	
	/// <summary>
	/// An object named "heads" is never destroyed here.
	/// </summary>
	public void DestroyMe()
	{
		if(gameObject.name == "heads")
		{
			return;
		}
		
		Destroy(gameObject);
	}
}
