/*
 * Game-specific main script: setup goes to MainParentScript, and starting a new game also restarts
 * the player after the base reset.
 */
using UnityEngine;

public class MainScript_SS : MainParentScript 
{	
	/////////////////////////////////////////////////////////////////////////////
	// Setup and such
	/////////////////////////////////////////////////////////////////////////////
	
	public MainScript_SS()
	{
	}
	
	protected override void Start() 
	{
		base.Start();
	}
	
	protected override void StartNewGame()
	{
		base.StartNewGame();
		
		BaseObjectScript.thePlayerScript.RestartGame();
	}
}
