// Stand-in for the Chartboost plug-in: ChartboostAndroid/ChartboostAndroidManager (interstitials) and the store
// types of namespace Chartboost. No ad server is here: showing an interstitial fails at once, as without a connection.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Debug.Log("Chartboost: init");
	}

	public static void cacheInterstitial(string location)
	{
		Debug.Log("Chartboost: cache interstitial " + (location ?? "(default)"));
	}

	/// <summary>
	/// No interstitial could be loaded, so the failure is reported at once.
	/// </summary>
	public static void showInterstitial(string location)
	{
		Debug.Log("Chartboost: show interstitial " + (location ?? "(default)") + ": none cached, no ad server");
		ChartboostAndroidManager.RaiseDidFailToCacheInterstitial(location);
	}
}

public class ChartboostAndroidManager : MonoBehaviour
{
	public static event Action didFailToCacheMoreAppsEvent;
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action<string> didFinishMoreAppsEvent;
	public static event Action didCloseMoreAppsEvent;
	public static event Action<string> didFailToCacheInterstitialEvent;
	public static event Action<string> didShowInterstitialEvent;
	public static event Action didShowMoreAppsEvent;

	internal static void RaiseDidFailToCacheInterstitial(string location)
	{
		if (didFailToCacheInterstitialEvent != null)
		{
			didFailToCacheInterstitialEvent(location);
		}
	}
}

namespace Chartboost
{
	/// <summary>
	/// An item of a store view.
	/// </summary>
	public class CBStoreItem
	{
		public class IAP
		{
			public string iap_id;
		}

		public string name;
		public double amount;
		public double reward_amount;
		public Hashtable meta = new Hashtable();
		public IAP iap;

		public Hashtable getHash()
		{
			Hashtable hash = new Hashtable();
			hash["name"] = name;
			hash["amount"] = amount;
			hash["reward_amount"] = reward_amount;
			hash["meta"] = meta;
			return hash;
		}
	}

	public static class CBBinding
	{
		/// <summary>
		/// No store answered, so no localised price is known.
		/// </summary>
		public static string storeLocalizedPriceForItem(CBStoreItem item)
		{
			return null;
		}
	}

	public class CBManager : MonoBehaviour
	{
		public enum CBStorePurchaseStatus
		{
			Success,
			Error,
			RequestError,
			ErrorInsufficientFunds
		}

		public enum CBStoreViewStatus
		{
			Loading,
			Loaded,
			Changed,
			Cached,
			Failed
		}
	}

	public class CBStoreBalances : IEnumerable<CBStoreBalances.Balance>
	{
		public class Balance
		{
			public string currency;
			public double amount;
		}

		private List<Balance> _balances = new List<Balance>();

		public IEnumerator<Balance> GetEnumerator()
		{
			return _balances.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
