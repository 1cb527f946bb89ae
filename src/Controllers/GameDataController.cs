using System.Collections.Generic;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Models;
using Tortavel.Utils.Database;

namespace OBTARO.Facemania.Controllers
{
	/// <summary>
	/// The game's read-only data: levels from one GameModel, hint prices from the store's products
	/// and the languages from the database.
	/// </summary>
	public class GameDataController : SimpleSingleton<GameDataController>
	{
		private GameModel _gameModel = new GameModel();

		public int GetFirstLevelID()
		{
			return _gameModel.GetFirstLevelID();
		}

		public int GetLevelIDForLevelWithIndex(int index)
		{
			return _gameModel.GetLevelIDForLevelWithIndex(index);
		}

		public int GetNextLevelID(int levelID)
		{
			return _gameModel.GetNextLevelID(levelID);
		}

		public LevelData GetLevelWithID(int levelID)
		{
			return _gameModel.GetLevelWithID(levelID);
		}

		public int GetPriceForHint(HintType hint)
		{
			return (int)GetProductForHint(hint).Price;
		}

		public int GetCounterForHint(HintType hint)
		{
			return GetProductForHint(hint).Counter;
		}

		/// <summary>
		/// Enabled languages in position order.
		/// </summary>
		public List<LanguageData> GetAllLanguages()
		{
			return SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager().Query<LanguageData>("SELECT * FROM Languages WHERE enabled = 1 ORDER BY position ASC;");
		}

		/// <summary>
		/// The enabled language with that id, or null.
		/// </summary>
		public LanguageData GetLanguageWithID(int id)
		{
			List<LanguageData> languages = SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager().Query<LanguageData>("SELECT * FROM Languages WHERE enabled = 1 AND id = ?;", id);
			if (languages.Count > 0)
			{
				return languages[0];
			}

			return null;
		}

		/// <summary>
		/// The store's product for that hint; without one, a default product (price 0, one use).
		/// </summary>
		private ProductItem GetProductForHint(HintType hint)
		{
			List<ProductItem> products = SimpleSingleton<APIManager>.Instance.Store.GetProducts();
			if (products != null)
			{
				foreach (ProductItem product in products)
				{
					if (product.Type == hint)
					{
						return product;
					}
				}
			}

			return new ProductItem();
		}
	}
}
