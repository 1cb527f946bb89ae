// Stand-in for a Google Play games-services plug-in (PlayGameServices, GPGManager). Sign-in is not rebuilt: it
// succeeds on the next frame as if the player accepted. The player's unlocked achievements are the service's record,
// kept across sessions in a file of the app's data folder. The achievements and leaderboards screens are printed.
using System;
using System.IO;
using UnityEngine;

public static class PlayGameServices
{
	private static bool _signedIn;

	private static string[] Unlocked()
	{
		string path = UnlockedPath();
		return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
	}

	private static string UnlockedPath()
	{
		return Path.Combine(Application.persistentDataPath, "games_services_achievements.txt");
	}

	public static void authenticate()
	{
		Debug.Log("Games services: sign-in");
		PluginCallbacks.Later(delegate
		{
			_signedIn = true;
			Debug.Log("Games services: signed in");
			GPGManager.RaiseAuthenticationSucceeded();
		});
	}

	public static bool isSignedIn()
	{
		return _signedIn;
	}

	public static bool isAchievementUnlocked(string achievementId)
	{
		return Array.IndexOf(Unlocked(), achievementId) >= 0;
	}

	public static void unlockAchievement(string achievementId)
	{
		if (!isAchievementUnlocked(achievementId))
		{
			File.AppendAllLines(UnlockedPath(), new string[] { achievementId });
			Debug.Log("Games services: achievement unlocked " + achievementId);
		}
	}

	public static void showAchievements()
	{
		if (_signedIn)
		{
			string[] unlocked = Unlocked();
			Debug.Log("Games services: achievements screen, unlocked: " + (unlocked.Length > 0 ? string.Join(", ", unlocked) : "none"));
		}
		else
		{
			Debug.Log("Games services: achievements need a sign-in");
		}
	}

	public static void showLeaderboards()
	{
		Debug.Log("Games services: leaderboards screen" + (_signedIn ? string.Empty : " needs a sign-in"));
	}
}

public class GPGManager : MonoBehaviour
{
	public static event Action authenticationSucceededEvent;

	internal static void RaiseAuthenticationSucceeded()
	{
		if (authenticationSucceededEvent != null)
		{
			authenticationSucceededEvent();
		}
	}
}
