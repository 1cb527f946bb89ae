/*
 * Contract for an analytics wrapper that logs purchases, hint uses, level completions and game
 * completion.
 */
namespace OBTARO.Facemania.API
{
	public interface IAnalyticsWrapperInterface
	{
		void Init();

		/// <summary>
		/// screen tells which LogScreens screen the purchase came from.
		/// </summary>
		void LogPurchase(string item, int levelNumber, int levelID, int currencyBalance, LogScreens screen);

		void LogHintUse(string hint, int levelNumber, int levelID);

		void LogLevelCompletion(int levelNumber, int levelID, int hintsUsed, int mistakes, int currencyBalance);

		void LogGameCompletion();
	}
}
