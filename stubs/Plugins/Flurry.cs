// Stand-in for the Prime31 Flurry analytics plug-in for Android (FlurryAndroid): prints each session start and event.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
	{
		Debug.Log("Flurry: session started");
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("Flurry: " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			pairs.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log("Flurry: " + eventName + " {" + string.Join(", ", pairs) + "}");
	}
}
