// Stand-in for a Facebook plug-in for Android (FacebookAndroid, FacebookManager). Sign-in is not rebuilt: logging in
// succeeds as if the player accepted; posts are printed and succeed. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	private static bool _sessionValid;
	private static int _posts;

	public static void init()
	{
		Debug.Log("Facebook: init");
	}

	public static void login()
	{
		Debug.Log("Facebook: login dialog shown");
		PluginCallbacks.Later(delegate
		{
			_sessionValid = true;
			Debug.Log("Facebook: logged in");
			FacebookManager.RaiseSessionOpened();
		});
	}

	public static void logout()
	{
		_sessionValid = false;
		Debug.Log("Facebook: logged out");
	}

	public static bool isSessionValid()
	{
		return _sessionValid;
	}

	/// <summary>
	/// Posts a photo with its caption to the player's timeline.
	/// </summary>
	public static void postImage(byte[] image, string caption)
	{
		Post("photo \"" + caption + "\"" + (image != null ? " (" + image.Length + " bytes)" : string.Empty));
	}

	/// <summary>
	/// Sends a request to the graph, e.g. a post to "me/feed".
	/// </summary>
	public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			pairs.Add(pair.Key + "=" + pair.Value);
		}
		Post(httpMethod + " " + graphPath + " {" + string.Join(", ", pairs) + "}");
	}

	private static void Post(string what)
	{
		_posts++;
		string id = _posts.ToString();
		Debug.Log("Facebook: posted " + what);
		PluginCallbacks.Later(delegate { FacebookManager.RaiseRequestCompleted(id); });
	}
}

public class FacebookManager : MonoBehaviour
{
	public static event Action sessionOpenedEvent;
	/// <summary>
	/// A request finished; the result is the new post's id.
	/// </summary>
	public static event Action<object> requestCompletedEvent;
	public static event Action<string> requestFailedEvent;

	internal static void RaiseSessionOpened()
	{
		if (sessionOpenedEvent != null)
		{
			sessionOpenedEvent();
		}
	}

	internal static void RaiseRequestCompleted(object result)
	{
		if (requestCompletedEvent != null)
		{
			requestCompletedEvent(result);
		}
	}
}
