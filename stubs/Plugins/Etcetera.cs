// Stand-in for the Prime31 Etcetera plug-in for Android (EtceteraAndroid, EtceteraAndroidManager): the web view and
// the e-mail composer print what they would show; the composer reports on the next frame that the player left it.
// Clearing the app's notifications has nothing to clear here.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showWebView(string url)
	{
		Debug.Log("Etcetera: web view shows " + url);
	}

	/// <summary>
	/// Whether the device can send e-mail (an e-mail app is always there).
	/// </summary>
	public static bool isEmailAvailable()
	{
		return true;
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Debug.Log("Etcetera: e-mail composer to \"" + toAddress + "\", subject \"" + subject + "\", text \"" + text + "\"" + (attachmentFilePath != null ? ", attachment " + attachmentFilePath : string.Empty));
		PluginCallbacks.Later(EtceteraAndroidManager.RaiseEmailComposerClosed);
	}

	/// <summary>
	/// Removes the app's notifications from the status bar, which resets their count.
	/// </summary>
	public static void cancelAllNotifications()
	{
		Debug.Log("Etcetera: notifications cleared");
	}
}

public class EtceteraAndroidManager : MonoBehaviour
{
	/// <summary>
	/// The player has left the e-mail composer.
	/// </summary>
	public static event Action emailComposerClosedEvent;

	internal static void RaiseEmailComposerClosed()
	{
		if (emailComposerClosedEvent != null)
		{
			emailComposerClosedEvent();
		}
	}
}
