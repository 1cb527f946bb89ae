/*
 * Builds the store popup from a list of server store items and reports the player's choice through
 * events. SetStoreItemsData fills the coin-pack buttons in list order, fills the remove-ads
 * button, and hides the free-coins, restore and unused buttons. Each hidden row shrinks the layout
 * by one 64-unit step. Each click handler acts only while the popup is fully opened, raises its
 * event if anyone is subscribed, and then closes the popup.
 */
using OBTARO.Facemania.Controllers;
using System;
using System.Collections.Generic;
using UnityEngine;
using API = OBTARO.Facemania.API;

namespace OBTARO.Facemania.Views
{
	public class BuyCoinsPopupView : PopupView
	{
		public event Action<API.IAPs> BuyCoins;

		public event Action GetFreeCoins;

		public event Action RemoveAds;

		public event Action RestorePurchase;

		public Transform background;
		public Transform header;
		public Transform cancelButton;
		public Transform buttonsContainer;
		public BuyCoinsButton[] coinsButtons;
		public BuyCoinsButton freeCoinsButton;
		public BuyCoinsButton removeAdsButton;
		public BuyCoinsButton restorePurchasesButton;

		/// <summary>
		/// Call this once per popup. ReduceHeight changes sizes relative to their current values,
		/// so a second call would shrink the layout again.
		/// </summary>
		public void SetStoreItemsData(List<API.StoreItem> items)
		{
			// Items of any type other than these five packs or RemoveAds are ignored.
			List<API.IAPs> supportedCoinsPacks = new List<API.IAPs>
			{
				API.IAPs.CoinsXS,
				API.IAPs.CoinsS,
				API.IAPs.CoinsM,
				API.IAPs.CoinsL,
				API.IAPs.CoinsXL
			};
			List<API.StoreItem> coinsButtonsData = new List<API.StoreItem>();
			bool foundAdsRemovePack = false;

			if (!SimpleSingleton<GlobalSettings>.Instance.OfferwallEnabled) {
				NGUITools.SetActive(freeCoinsButton.gameObject, false);
				ReduceHeight(1);
			}

			// The restore button is always hidden, which always takes one step off the height.
			NGUITools.SetActive(restorePurchasesButton.gameObject, false);
			ReduceHeight(1);

			if (items != null) {
				for (int i = 0; i < items.Count; i++) {
					// Check if the item on the server IAP list is one of the supported coins packs.
					if (supportedCoinsPacks.Contains(items[i].Type)) {
						coinsButtonsData.Add(items[i]);
					}
					// Check if the item on the server IAP list is the ads remove.
					else if (items[i].Type == API.IAPs.RemoveAds) {
						removeAdsButton.SetData((int)items[i].Reward, items[i].Price, items[i].Type);
						foundAdsRemovePack = true;
					}
				}
			}

			for (int i = 0; i < coinsButtons.Length; i++) {
				// Hide extra buttons.
				if (i > (coinsButtonsData.Count - 1)) {
					NGUITools.SetActive(coinsButtons[i].gameObject, false);
					ReduceHeight(1);
				}
				// Fill buttons with pack data.
				else {
					coinsButtons[i].SetData((int)coinsButtonsData[i].Reward, coinsButtonsData[i].Price, coinsButtonsData[i].Type);
				}
			}

			// The remove-ads button stays visible only if the server listed it and the player has
			// not already removed ads.
			if ((SimpleSingleton<PlayerDataController>.Instance.AreAdsRemoved()) || (!foundAdsRemovePack)) {
				NGUITools.SetActive(removeAdsButton.gameObject, false);
				ReduceHeight(1);
			}
		}

		private void ReduceHeight(int units)
		{
			// Each unit is 64. The background loses 64 in height, the header and buttons container
			// move down 32, and the cancel button moves up 32, so the frame closes in from both
			// ends.
			int dimensions = units * 64;

			ReduceHeightForSprite(background, dimensions);
			ReducePositionForSprite(header, dimensions / 2);
			ReducePositionForSprite(buttonsContainer, dimensions / 2);
			ReducePositionForSprite(cancelButton, -(dimensions / 2));
		}

		private void ReduceHeightForSprite(Transform t, int size)
		{
			Vector3 updatedScale = t.localScale;
			updatedScale.y -= size;
			t.localScale = updatedScale;
		}

		private void ReducePositionForSprite(Transform t, int size)
		{
			Vector3 updatedPosition = t.localPosition;
			updatedPosition.y -= size;
			t.localPosition = updatedPosition;
		}

		private void BuyCoinsPack(API.IAPs coinsPackTyp)
		{
			if (GetCurrentState() == ViewState.Opened) {
				if (BuyCoins != null) {
					BuyCoins.Invoke (coinsPackTyp);
				}

				Close ();
			}
		}

		/// <summary>
		/// Reads the pack type from the clicked object's BuyCoinsButton component; clicks from
		/// objects without one are ignored.
		/// </summary>
		private void BuyCoinsPackButtonClick(GameObject button)
		{
			if (button != null) {
				BuyCoinsButton buyCoinsButton = button.GetComponent<BuyCoinsButton>();

				if (buyCoinsButton != null) {
					BuyCoinsPack(buyCoinsButton.Type);
				}
			}
		}

		private void BuyRemoveAdsButtonClick(GameObject button)
		{
			if (GetCurrentState() == ViewState.Opened) {
				if (RemoveAds != null) {
					RemoveAds.Invoke ();
				}

				Close ();
			}
		}

		private void RestorePurchasesButtonClick(GameObject button)
		{
			if (GetCurrentState() == ViewState.Opened) {
				if (RestorePurchase != null) {
					RestorePurchase.Invoke ();
				}

				Close ();
			}
		}

		private void BuyCoinsPackFreeButtonClick(GameObject button)
		{
			if (GetCurrentState() == ViewState.Opened) {
				if (GetFreeCoins != null) {
					GetFreeCoins.Invoke ();
				}

				Close ();
			}
		}
	}
}
