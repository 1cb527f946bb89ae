using System;
using System.Collections.Generic;

namespace OBTARO.Facemania.API
{
	public interface IStoreWrapperInterface
	{
		event Action Initialized;
		event Action<IAPs> PurchaseProcessStarted;
		/// <summary>
		/// Item, success, reward amount, whether to show the result popup.
		/// </summary>
		event Action<IAPs, bool, int, bool> PurchaseProcessFinished;

		void Init();

		void PurchaseItem(IAPs item);

		List<StoreItem> GetItems();

		List<ProductItem> GetProducts();

		void RestorePurchases();
	}
}
