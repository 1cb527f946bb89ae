/*
 * Turns a Chartboost store item into a StoreItem. The price is the localized price string from the
 * Chartboost binding, and the reward comes from reward_amount. Type maps the item's display name
 * to an IAPs value through the name constants declared here.
 */
using UnityEngine;
using System;

namespace OBTARO.Facemania.API
{
	public class ChartboostStoreItem : StoreItem
	{
		public const string coinsXS = "Coins - XS";
		public const string coinsS = "Coins - S";
		public const string coinsM = "Coins - M";
		public const string coinsL = "Coins - L";
		public const string coinsXL = "Coins - XL";
		
		public const string removeAds = "Remove Ads";

		private Chartboost.CBStoreItem _originalItem = null;
		
		public ChartboostStoreItem(Chartboost.CBStoreItem item)
		{
			_originalItem = item;
			// The price is kept as the localized string, not as a number, so it can be shown to
			// the player directly.
			_price = Chartboost.CBBinding.storeLocalizedPriceForItem(item);
			_name = _originalItem.name;
			
			_reward = _originalItem.reward_amount;
		}
		
		/// <summary>
		/// This constructor leaves _originalItem null, so Item returns null for items built this
		/// way.
		/// </summary>
		public ChartboostStoreItem(string name, string price, double reward) : base(name, price, reward)
		{
		}

		public override IAPs Type
		{
			get
			{
				// Names are compared exactly and case-sensitively. "Coins - M" gives IAPs.CoinsM,
				// and any name not listed gives IAPs.None.
				switch(Name)
				{
				case coinsXS:
					return IAPs.CoinsXS;
					
				case coinsS:
					return IAPs.CoinsS;
					
				case coinsM:
					return IAPs.CoinsM;
					
				case coinsL:
					return IAPs.CoinsL;
					
				case coinsXL:
					return IAPs.CoinsXL;
					
				case removeAds:
					return IAPs.RemoveAds;
					
				default:
					return IAPs.None;
				}
			}
		}

		public Chartboost.CBStoreItem Item
		{
			get
			{
				return _originalItem;
			}
		}
	}
}
