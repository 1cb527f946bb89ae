/*
 * A StoreItem for Google product identifiers. Type maps each known product id to an IAPs value,
 * and SetPrice lets the price string be replaced after the item is built.
 */
using UnityEngine;
using System;

namespace OBTARO.Facemania.API
{
	public class GoogleStoreItem : StoreItem
	{
		public GoogleStoreItem(string name, string price, double reward) : base(name, price, reward)
		{
		}
		
		public override IAPs Type
		{
			get
			{
				// Ids must match exactly. "facemania_coinpack_04_big" gives IAPs.CoinsL, and an
				// unknown id gives IAPs.None.
				switch(Name)
				{
				case "facemania_coinpack_01_smallest":
				{
					return IAPs.CoinsXS;
				}
					
				case "facemania_coinpack_02_small":
				{
					return IAPs.CoinsS;
				}
					
				case "facemania_coinpack_03_medium":
				{
					return IAPs.CoinsM;
				}
					
				case "facemania_coinpack_04_big":
				{
					return IAPs.CoinsL;
				}
					
				case "facemania_coinpack_05_biggest":
				{
					return IAPs.CoinsXL;
				}
					
				case "facemania_remove_ads":
				{
					return IAPs.RemoveAds;
				}
					
				default:
				{
					return IAPs.None;
				}
				}
			}
		}
		
		/// <summary>
		/// Replaces the price given at construction, for example once a localized price is known.
		/// </summary>
		public void SetPrice(string price)
		{
			_price = price;
		}
	}
}
