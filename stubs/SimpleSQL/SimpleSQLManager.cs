// Stand-in for the SimpleSQL plug-in (SimpleSQL.SimpleSQLManager): queries an SQLite database
// through sqlite-net-pcl.
using System.Collections.Generic;
using SQLite;

namespace SimpleSQL
{
	/// <summary>
	/// A read-only connection to one database file.
	/// </summary>
	public class SimpleSQLManager
	{
		private SQLiteConnection _connection;

		public SimpleSQLManager(string databasePath)
		{
			_connection = new SQLiteConnection(databasePath, SQLiteOpenFlags.ReadOnly);
		}

		/// <summary>
		/// Runs the query with its ? placeholders bound to args and maps each row to a T by column name.
		/// </summary>
		public List<T> Query<T>(string query, params object[] args) where T : new()
		{
			return _connection.Query<T>(query, args);
		}
	}
}
