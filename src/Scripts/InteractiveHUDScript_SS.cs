/*
 * Plays a 3D HUD button's press animation and passes its buttonID to the HUD while buttons are
 * active.
 */
using UnityEngine;

public class InteractiveHUDScript_SS : BaseObjectScript
{
	public string buttonID = string.Empty;
	
	public void ButtonClicked()
	{
		if(BaseObjectScript.theHudScript.GetAreButtonsActive())
		{
			animation.Play("button_pressed");
			BaseObjectScript.theHudScript.ButtonWasClicked(buttonID);
		}
	}
}
