// Stand-in for the Prime31 AdMob plug-in for Android (AdMobAndroid, AdMobAndroidManager): no ad server is here;
// it keeps whether its banner is shown and prints each call.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
	smartBanner
}

public enum AdMobAdPlacement
{
	TopCenter
}

public static class AdMobAndroid
{
	private static bool _bannerShown;

	public static void init(string publisherId)
	{
		Debug.Log("AdMob: init");
	}

	public static void setTestDevices(string[] testDevices)
	{
		Debug.Log("AdMob: " + testDevices.Length + " test devices");
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		_bannerShown = true;
		Debug.Log("AdMob: banner " + type + " shown at " + placement);
	}

	public static void refreshAd()
	{
		Debug.Log("AdMob: banner refreshed");
	}

	public static void hideBanner(bool shouldHide)
	{
		_bannerShown = !shouldHide;
		Debug.Log("AdMob: banner " + (_bannerShown ? "shown" : "hidden"));
	}
}

public class AdMobAndroidManager : MonoBehaviour
{
	/// <summary>
	/// No code in this stub ever raises these events, unlike the plug-in, which raises them as ads
	/// load, fail, open or close.
	/// </summary>
	public static event Action dismissingScreenEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action leavingApplicationEvent;
	public static event Action presentingScreenEvent;
	public static event Action receivedAdEvent;

	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;
}
