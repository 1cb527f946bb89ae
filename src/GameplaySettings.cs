/*
 * Holds the gameplay tuning values, read through SimpleSingleton and set to fixed numbers in the
 * constructor. Of these, only the no-mistakes bonus and the rating reward can be changed
 * afterwards, each through its own setter.
 */
using UnityEngine;

namespace OBTARO.Facemania
{
	public class GameplaySettings : SimpleSingleton<GameplaySettings>
	{
		int coinsPerLevel;
		int minimalCoinsPerLevel;
		float timePerLevel;
		int initialNumberOfCoins;
		int bonusCoinsForNoMistakes;

		int coinsRewardsForRating;

		public GameplaySettings ()
		{
			coinsPerLevel = 20;
			minimalCoinsPerLevel = 1;
			timePerLevel = 30;
			initialNumberOfCoins = 100;
			bonusCoinsForNoMistakes = 3;

			// Starts at 0 until SetCoinsRewardForRating is called; RateMePopupView formats this
			// value into its pre-reward text.
			coinsRewardsForRating = 0;
		}

		public int GetCoinsPerLevel()
		{
			return coinsPerLevel;
		}

		public int GetMinimalCoinsPerLevel()
		{
			return minimalCoinsPerLevel;
		}

		public float GetTimePerLevel()
		{
			return timePerLevel;
		}

		public int GetInitialNumberOfCoins()
		{
			return initialNumberOfCoins;
		}

		public int GetBonusCoinsForNoMistakes()
		{
			return bonusCoinsForNoMistakes;
		}

		public int GetCoinsRewardsForRating()
		{
			return coinsRewardsForRating;
		}

		public void SetBonusCoinsForNoMistakes(int newValue)
		{
			bonusCoinsForNoMistakes = newValue;
		}

		public void SetCoinsRewardForRating(int amount)
		{
			coinsRewardsForRating = amount;
		}
	}
}
