using System.IO;
using UnityEngine;
using SimpleSQL;

namespace Tortavel.Utils.Database
{
	/// <summary>
	/// Holds the one connection to the game data database shipped in the streaming assets.
	/// </summary>
	public class DatabaseManager : SimpleSingleton<DatabaseManager>
	{
		private SimpleSQLManager _databaseManager;

		/// <summary>
		/// Opens the database on first use and returns the same manager afterwards.
		/// </summary>
		public SimpleSQLManager GetDatabaseManager()
		{
			if (_databaseManager == null)
			{
				string databasePath = Path.Combine(Application.streamingAssetsPath, SimpleSingleton<GlobalSettings>.Instance.GetGameDataDatabaseFilename());
				_databaseManager = new SimpleSQLManager(databasePath);
			}

			return _databaseManager;
		}
	}
}
