using UnityEngine;

/// <summary>
/// Questions about the device the game runs on.
/// </summary>
public static class PlatformHelper
{
	public static bool ConnectedToInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
