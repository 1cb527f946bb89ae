/*
 * Decides when the rate-me popup appears and handles the player's answer. Its thresholds and link
 * are held in memory, and the counters, dates and flags are kept in PlayerDataController. The
 * setters provide the values that ShouldDisplayPopup reads.
 */
using System;
using UnityEngine;
using Tortavel.Localisation;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Models;
using OBTARO.Facemania.Views;

namespace OBTARO.Facemania.Controllers
{
	public class RateMeController : SimpleSingleton<RateMeController>
	{
		private int _eventsDelayShift = 0;
		private int _eventsDelay = 0;
		private TimeSpan _displayDelay = TimeSpan.FromSeconds(0);
		private string _rateURL = string.Empty;

		public void SetEventsDelayShift(int shift)
		{
			_eventsDelayShift = shift;
		}

		public void SetEventsDelay(int delay)
		{
			_eventsDelay = delay;
		}

		public void SetDisplayDelay(TimeSpan delay)
		{
			_displayDelay = delay;
		}

		public void SetRateURL(string rateURL)
		{
			_rateURL = rateURL;
		}

		public void RegisterEvent()
		{
			SimpleSingleton<PlayerDataController>.Instance.RegisterRateMeEvent();
		}
		
		public void DisableRateMePopup()
		{
			SimpleSingleton<PlayerDataController>.Instance.DontDisplayRateMePopup();
			SimpleSingleton<PlayerDataController>.Instance.Save();
		}
		
		/// <summary>
		/// Restarts both the event count and the date, so the popup comes back only after both
		/// delays pass again.
		/// </summary>
		public void RemindLater()
		{
			RegisterDateAndResetCounter();
			SimpleSingleton<PlayerDataController>.Instance.Save();
		}
		
		public void Rate()
		{
			Application.OpenURL(_rateURL);
			DisableRateMePopup();
		}
		
		/// <summary>
		/// Shows only while the popup is enabled, the shifted event count is a multiple of the
		/// delay, and more than the display delay has passed since the last showing. For example, a
		/// shift of 1, a delay of 5 and 9 recorded events give 10, which qualifies.
		/// </summary>
		public bool ShouldDisplayPopup()
		{
			if (!SimpleSingleton<PlayerDataController>.Instance.DisplayRateMePopup)
			{
				return false;
			}
			
			int events = SimpleSingleton<PlayerDataController>.Instance.GetRateMeEventsCounter() + _eventsDelayShift;
			DateTime lastDisplayDate = SimpleSingleton<PlayerDataController>.Instance.GetRateMeDisplayDate();
			
			if (events % _eventsDelay == 0)
			{
				TimeSpan delta = DateTime.UtcNow - lastDisplayDate; 
				if (delta > _displayDelay)
				{
					return true;
				}
			}

			return false;
		}
		
		private void RegisterDateAndResetCounter()
		{
			SimpleSingleton<PlayerDataController>.Instance.RegisterRateMeDate();
			SimpleSingleton<PlayerDataController>.Instance.ResetRateMeEventsCounter();
		}

		/// <summary>
		/// Showing the popup records the date and zeroes the counter. The first showing ever also
		/// grants the rating coins, whatever the player then picks.
		/// </summary>
		public RateMePopupView DisplayPopup()
		{
			RegisterDateAndResetCounter();
			
			RateMePopupView popupView = PopupManagerController.Instance.ShowRateMePopup();
			
			if (!SimpleSingleton<PlayerDataController>.Instance.RewardedForRating)
			{
				SimpleSingleton<PlayerDataController>.Instance.RewardForRating();
				
				SimpleSingleton<PlayerDataController>.Instance.AddCoins(SimpleSingleton<GameplaySettings>.Instance.GetCoinsRewardsForRating());
			}
			
			return popupView;
		}
	}
}
