/*
 * Store wrapper whose Init only raises Initialized once, while its other members do nothing.
 * PurchaseItem logs and returns, and both item queries return null. It derives from
 * SimpleSingleton and is reached through its shared Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace OBTARO.Facemania.API
{
	public class AppleStoreWrapper : SimpleSingleton<AppleStoreWrapper>, IStoreWrapperInterface
	{
		private const string removeAds = "Facemania_RemoveAds";

		private bool _initialized;
		
		//=====================================================
		// PUBLIC INTERFACE
		//=====================================================	
		
		public event Action Initialized;
		public event Action<IAPs> PurchaseProcessStarted;
		public event Action<IAPs, bool, int, bool> PurchaseProcessFinished;
		
		public void Init()
		{
			if(!_initialized)
			{
				CreateEventListeners();
				_initialized = true;
				
				if(Initialized != null)
				{
					Initialized();
				}
			}
		}
		
		public void Destroy()
		{
			RemoveEventListeners();
		}
		
		public void RequestProductsList(string[] ids) 
		{
			
		}
		
		/// <summary>
		/// No PurchaseProcessStarted or PurchaseProcessFinished is raised, so anything waiting on
		/// those events gets no reply.
		/// </summary>
		public void PurchaseItem(IAPs item) 
		{
			//we cannot purchase with storekit, so ignore call
			ZedLogger.Log("StoreKit is not supported, so purchase won't happen");
			return;
		}
		
		public List<StoreItem> GetItems() 
		{			
			// Returns null rather than an empty list. StoreController.GetItems treats null as
			// "nothing here" and moves on to the next wrapper.
			return null;
		}
		
		public List<ProductItem> GetProducts()
		{
			return null;
		}
		
		public void RestorePurchases()
		{
			
		}

		//=====================================================
		// EVENT HANDLERS
		//=====================================================
		
		private void CreateEventListeners()
		{
						
		}
		
		private void RemoveEventListeners()
		{
			
		}
	}
}
