/*
 * Shared player state: health, jumps, deaths and score, with a bonus score kept apart from the
 * base score. Subclasses override Update, KillPlayer and RestartGame; here KillPlayer only marks
 * death and zeroes health.
 */
using UnityEngine;

public class PlayerParentScript : BaseObjectScript
{
	public bool isDead = false;
	public int health = 3;
	public int healthMax = 3;
	public int isOnGround = 0;
	public int numJumpsLeft = 2;
	public int numJumpsMax = 2;
	public int numDeaths = 0;
	public float score = 0;
	
	// the kamikaze's body, hidden while he is dead
	public GameObject renderMeshObj;
	
	private int bonusScore = 0;
	private float bonusWinScore = 0;
	
	public int GetHealth()
	{
		return health;
	}
	
	public int GetMaxHealth()
	{
		return healthMax;
	}
	
	public int GetScore()
	{
		return (int)score;
	}
	
	public int GetScorePlusBonus()
	{
		// The score is truncated before the bonus is added: a score of 12.7 with a bonus of 5
		// gives 17.
		return GetScore() + bonusScore;
	}
	
	public int GetBonusScore()
	{
		return bonusScore;
	}
	
	public void SetBonusScore(int amount)
	{
		bonusScore = amount;
	}
	
	public float GetBonusWinScore()
	{
		return bonusWinScore;
	}
	
	public void SetBonusWinScore(float amount)
	{
		bonusWinScore = amount;
	}
	
	public void SetRenderMeshVisible(bool visible)
	{
		// Toggles every renderer under renderMeshObj, its own included, so renderMeshObj must be
		// assigned.
		foreach(Renderer meshRenderer in renderMeshObj.GetComponentsInChildren<Renderer>())
		{
			meshRenderer.enabled = visible;
		}
	}
	
	protected override void Start()
	{
		base.Start();
		// Jumps are refilled only after base.Start has registered the script.
		numJumpsLeft = numJumpsMax;
	}
	
	protected virtual void Update()
	{
	}
	
	public virtual void KillPlayer(int damageType)
	{
		isDead = true;
		health = 0;
	}
	
	public virtual void RestartGame()
	{
		// Health, score and numDeaths are left unchanged here.
		isDead = false;
		isOnGround = 0;
		numJumpsLeft = numJumpsMax;
	}
}
