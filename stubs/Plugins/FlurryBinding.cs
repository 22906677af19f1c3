// Stand-in for the Flurry analytics plug-in (FlurryBinding): prints each event with its parameters.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlurryBinding
{
	public static void logEvent(string eventName, bool isTimed)
	{
		Engine.Log("Flurry: " + eventName);
	}

	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		string text = "Flurry: " + eventName;
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			text += " " + pair.Key + "=" + pair.Value;
		}
		Engine.Log(text);
	}
}
