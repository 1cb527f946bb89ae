/*
 * StoreItem holds one product's name, formatted price and reward. StoreController passes store
 * calls to an ordered list of IStoreWrapperInterface wrappers. The constructor fills that list,
 * adding the Google wrapper only when GlobalSettings enables APIs, so with APIs off every call
 * does nothing and the queries return null. Init subscribes to each wrapper and then initializes
 * it. The wrappers' Initialized and purchase events are then re-raised from the controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace OBTARO.Facemania.API
{
	public class StoreItem
	{
		protected string _name;
		protected string _price;
		protected double _reward;
		protected double _unformattedPrice;
		
		public StoreItem() 
		{
		}
		
		public StoreItem(string name, string price, double reward) 
		{
			_name = name;
			_price = price;
			_reward = reward;
			// This constructor sets _unformattedPrice to 0, and StoreItem never changes it, so
			// only a subclass can supply another value.
			_unformattedPrice = 0;
		}

		/// <summary>
		/// Base items report IAPs.None, and a subclass overrides this to name its purchase.
		/// </summary>
		public virtual IAPs Type 
		{
			get
			{
				return IAPs.None;
			}
		}
		
		public string Name 
		{
			get 
			{
				return _name;
			}
		}
		
		public string Price 
		{
			get 
			{
				return _price;
			}
		}
		
		public double Reward
		{
			get
			{
				return _reward;
			}
		}
		
		public double UnformattedPrice
		{
			get
			{
				return _unformattedPrice;
			}
		}
	}
	
	public class StoreController : APIController
	{
		private List<IStoreWrapperInterface> _wrappers;
		
		//=====================================================
		// PUBLIC INTERFACE
		//=====================================================	
		
		public event Action<IAPs> PurchaseProcessStarted;
		public event Action<IAPs, bool, int, bool> PurchaseProcessFinished;
		
		public StoreController()
		{				
			_wrappers = new List<IStoreWrapperInterface>();
			
			// List order is precedence: GetItems and GetProducts return the first non-null answer
			// found in this order.
			if(SimpleSingleton<GlobalSettings>.Instance.APIsEnabled)
			{
				// precedence order
				_wrappers.Add(SimpleSingleton<GoogleStoreWrapper>.Instance);
			}
		}

		public override void Init()
		{
            if(!_initialized)
            {
			    // Subscribing before wrapper.Init matters because a wrapper such as
			    // AppleStoreWrapper raises Initialized synchronously inside Init, and a later
			    // subscription would miss it.
			    CreateEventListeners();

			    foreach(IStoreWrapperInterface wrapper in _wrappers)
			    {
				    wrapper.Init();
			    }
                
                _initialized = true;
            }
		}
		
		public void PurchaseItem(IAPs item)
		{
			// Every wrapper is asked to buy, not just the first, so with two wrappers one call
			// starts two purchases.
			foreach(IStoreWrapperInterface wrapper in _wrappers)
			{
				wrapper.PurchaseItem(item);
			}
		}
		
		public List<StoreItem> GetItems()
		{
			List<StoreItem> items = null;
			
			// If the first wrapper returns null and the second returns a list, the second list is
			// returned. If every wrapper returns null, or the list is empty, the result is null.
			foreach(IStoreWrapperInterface wrapper in _wrappers)
			{
				items = wrapper.GetItems();
				
				if(items != null)
				{
					break;
				}
			}
			
			return items;
		}
		
		public List<ProductItem> GetProducts()
		{
			List<ProductItem> items = null;
			
			foreach(IStoreWrapperInterface wrapper in _wrappers)
			{
				items = wrapper.GetProducts();
				
				if(items != null)
				{
					break;
				}
			}
			
			return items;
		}

		public void RestorePurchases()
		{
			foreach(IStoreWrapperInterface wrapper in _wrappers)
			{
				wrapper.RestorePurchases();
			}
		}

		//=====================================================
		// EVENT HANDLERS
		//=====================================================
		
		protected override void CreateEventListeners()
		{			
			base.CreateEventListeners();
			
			foreach(IStoreWrapperInterface wrapper in _wrappers)
			{								
				wrapper.Initialized += WrapperInitialized;
				wrapper.PurchaseProcessStarted += WrapperPurchaseProcessStarted;
				wrapper.PurchaseProcessFinished += WrapperPurchaseProcessFinished;
			}
		}

		private void WrapperInitialized()
		{
			// SendInitializedEvent is called once for each wrapper that raises Initialized.
			SendInitializedEvent();
		}
		
		private void WrapperPurchaseProcessStarted(IAPs item)
		{
			if(PurchaseProcessStarted != null)
			{
				PurchaseProcessStarted(item);
			}
		}
		
		/// <summary>
		/// The arguments pass through unchanged, and nothing happens when no one subscribes to the
		/// controller's event.
		/// </summary>
		private void WrapperPurchaseProcessFinished(IAPs item, bool success, int rewardAmount, bool showPopup)
		{
			if(PurchaseProcessFinished != null)
			{
				PurchaseProcessFinished(item, success, rewardAmount, showPopup);
			}
		}

	}
}
