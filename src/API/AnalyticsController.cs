/*
 * Forwards game analytics events to an analytics wrapper, but only when the global settings enable
 * APIs. When they are disabled the wrapper stays null and every Log method does nothing. The
 * constructor chooses the wrapper and then calls Init. Init initialises the wrapper once and sets
 * the inherited _initialized flag, so later Init calls are ignored. LogPurchase first turns a
 * scene name into a LogScreens value and then forwards the purchase with it.
 */
using UnityEngine;

namespace OBTARO.Facemania.API
{
	public class AnalyticsController : APIController
	{
		/// <summary>
		/// Null means analytics is off, so each public method checks it before forwarding.
		/// </summary>
		private IAnalyticsWrapperInterface _wrapper = null;

		public AnalyticsController()
		{
			if (SimpleSingleton<GlobalSettings>.Instance.APIsEnabled)
			{
				_wrapper = FlurryWrapper.Instance;
			}

			Init();
		}

		/*****************************************************************/
		/***********************   Initialization   **********************/
		/*****************************************************************/
		public override void Init()
		{
			// The guard keeps the wrapper from being initialised twice when Init is called again
			// after the constructor.
			if (!_initialized)
			{
				if (_wrapper != null)
				{
					_wrapper.Init();
				}
				_initialized = true;
			}
		}

		/*****************************************************************/
		/*********************   Flurry Analytics   **********************/
		/*****************************************************************/
		
		public void LogPurchase(string item, int levelNumber, int levelID, int currencyBalance, string screen)
		{
			LogScreens flurryScreen;
			// Scene names are matched exactly: "OptionsScene" gives LogScreens.Options. Any other
			// name, including null, goes to the default and is logged as Menu.
			switch (screen)
			{
				case "MenuScene":
					flurryScreen = LogScreens.Menu;
					break;
				case "OptionsScene":
					flurryScreen = LogScreens.Options;
					break;
				case "GameplayScene":
					flurryScreen = LogScreens.Game;
					break;
				case "CreditsScene":
					flurryScreen = LogScreens.Credits;
					break;
				default:
					flurryScreen = LogScreens.Menu;
					break;
			}

			if (_wrapper != null)
			{
				_wrapper.LogPurchase(item, levelNumber, levelID, currencyBalance, flurryScreen);
			}
		}

		public void LogHintUse(string hint, int levelNumber, int levelID)
		{
			if (_wrapper != null)
			{
				_wrapper.LogHintUse(hint, levelNumber, levelID);
			}
		}

		public void LogLevelCompletion(int levelNumber, int levelID, int hintsUsed, int mistakes, int currencyBalance)
		{
			if (_wrapper != null)
			{
				_wrapper.LogLevelCompletion(levelNumber, levelID, hintsUsed, mistakes, currencyBalance);
			}
		}

		public void LogGameCompletion()
		{
			if (_wrapper != null)
			{
				_wrapper.LogGameCompletion();
			}
		}
	}
}
