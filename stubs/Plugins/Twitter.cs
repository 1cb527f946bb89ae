// Stand-in for the Prime31 Twitter plug-in for Android (TwitterCombo, TwitterAndroid, TwitterManager).
// Sign-in is not rebuilt: the login dialog is accepted as if by the player; tweets are printed and succeed.
// Answers come on the next frame.
using System;
using UnityEngine;

public static class TwitterCombo
{
	private static bool _loggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("Twitter: init");
	}

	public static void showLoginDialog()
	{
		Debug.Log("Twitter: login dialog shown");
		PluginCallbacks.Later(delegate
		{
			_loggedIn = true;
			Debug.Log("Twitter: logged in");
			TwitterManager.RaiseLoginSucceeded("player");
		});
	}

	public static bool isLoggedIn()
	{
		return _loggedIn;
	}
}

public static class TwitterAndroid
{
	public static void postStatusUpdate(string status, byte[] image)
	{
		Debug.Log("Twitter: tweet \"" + status + "\"" + (image != null ? " with an image of " + image.Length + " bytes" : string.Empty));
		PluginCallbacks.Later(delegate { TwitterManager.RaiseRequestDidFinish(status); });
	}
}

public class TwitterManager : MonoBehaviour
{
	public static event Action<string> loginFailedEvent;
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> requestDidFailEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void RaiseLoginSucceeded(string username)
	{
		if (loginSucceededEvent != null)
		{
			loginSucceededEvent(username);
		}
	}

	internal static void RaiseRequestDidFinish(object result)
	{
		if (requestDidFinishEvent != null)
		{
			requestDidFinishEvent(result);
		}
	}
}
