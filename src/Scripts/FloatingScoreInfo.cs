using UnityEngine;

/// <summary>
/// Plain data for one floating score text: text, position, lifetime and colours.
/// </summary>
public struct FloatingScoreInfo
{
	public string theText;
	public float lifetime;
	public float lifetimeMax;
	public Vector2 pos;
	public bool useAltColor;
	public Color myColor;
	public Color myShadowColor;
}
