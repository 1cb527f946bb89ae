// Stand-in for the PlayHaven plug-in (PlayHavenManager and namespace PlayHaven): its content server is not
// reachable here, so every content request answers 0 and shows nothing; other calls are printed.
using UnityEngine;

public class PlayHavenManager : MonoBehaviour
{
	public enum WhenToRegisterForPushNotifications
	{
		AwayFromLaunch
	}

	public delegate void DismissHandler(int requestId, PlayHaven.DismissType dismissType);
	public delegate void ErrorHandler(int requestId, PlayHaven.Error error);

	public string tokenAndroid;
	public string secretAndroid;
	public bool lockToken;
	public bool lockSecret;
	public bool cancelAllOnLevelLoad;
	public bool defaultShowsOverlayImmediately;
	public string badgeMoreGamesPlacement;
	public bool enableApplePushNotifications;
	public bool enableAndroidPushNotifications;
	public WhenToRegisterForPushNotifications whenToRegisterForPush;

	public event DismissHandler OnDismissContent;
	public event ErrorHandler OnErrorContentRequest;
	public event ErrorHandler OnErrorOpenRequest;

	private void Awake()
	{
		// The plug-in's manager lives for the whole session.
		DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
		Debug.Log("PlayHaven: init");
	}

	public void RegisterForPushNotifications()
	{
		Debug.Log("PlayHaven: registered for push notifications");
	}

	/// <summary>
	/// Returns the request's id, 0 when the server is not reachable (always, here).
	/// </summary>
	public int ContentRequest(string placement, bool showsOverlayImmediately)
	{
		Debug.Log("PlayHaven: content request " + placement + ": server not reachable");
		return 0;
	}

	public void ProductPurchaseTrackingRequest(PlayHaven.Purchase purchase, PlayHaven.PurchaseResolution resolution)
	{
		Debug.Log("PlayHaven: purchase " + purchase.productIdentifier + " tracked as " + resolution);
	}
}

namespace PlayHaven
{
	public enum PurchaseResolution
	{
		Buy,
		Failure
	}

	public enum DismissType
	{
	}

	public class Error
	{
	}

	public class Purchase
	{
		public string productIdentifier;
		public double price;
		public int quantity;
	}
}
