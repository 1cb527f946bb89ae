/*
 * Turns a Chartboost store item into a ProductItem by copying its name and amount, and reads an
 * optional "counter" entry from its meta dictionary.
 */
using UnityEngine;
using System;

namespace OBTARO.Facemania.API
{
	public class ChartboostProductItem : ProductItem
	{
		private Chartboost.CBStoreItem _originalItem = null;

		public ChartboostProductItem(Chartboost.CBStoreItem item)
		{
			_originalItem = item;
			_name = _originalItem.name;
			_price = _originalItem.amount;
			
			if (_originalItem.meta.ContainsKey("counter"))
			{
				// A missing key or a value that does not parse gives a counter of 1. A value of
				// "3" gives 3. TryParse writes 0 on failure, so the reset below is needed.
				bool result = Int32.TryParse(_originalItem.meta["counter"].ToString(), out _counter);

				if (!result)
				{
					_counter = 1;
				}
			}
			else
			{
				_counter = 1;
			}

		}
		
		/// <summary>
		/// Items built this way have no Chartboost item, so Item returns null for them.
		/// </summary>
		public ChartboostProductItem(string name, int price, int counter) : base(name, price, counter)
		{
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
