/*
 * Serves enabled levels from the database in position order. The list is loaded on first use and
 * cached for the object's lifetime, while GetLevelWithID queries the database on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using Tortavel;
using OBTARO.Facemania.Models;
using Tortavel.Utils.Database;
using SimpleSQL;

namespace OBTARO.Facemania.Models
{
	public class GameModel
	{
		private List<LevelData> _levels;

		public List<LevelData> GetAllLevels ()
		{
			return AllLevels;
		}

		public LevelData GetLevelWithID (int levelID)
		{
			// Returns null when the id is absent or its level is disabled.
			string sqlQuery 		= "SELECT * FROM Levels WHERE enabled = 1 AND id = ?;";
			List<LevelData> levels 	= SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager().Query<LevelData>(sqlQuery, levelID);
			if(levels.Count > 0)
			{
				return levels[0];
			}

			return null;
		}

		public int GetFirstLevelID()
		{
			if(AllLevels.Count > 0) 
			{
				return AllLevels[0].id;
			}

			return -1;
		}

		public int GetLevelIDForLevelWithIndex(int index)
		{
			// An index at or past the end of the list gives -1.
			if(AllLevels.Count > index) 
			{
				return AllLevels[index].id;
			}
			
			return -1;
		}

		/// <summary>
		/// Returns -1 for an unknown id or for the last level; e.g. with ids 4, 7, 9 in order, 7
		/// gives 9 and 9 gives -1.
		/// </summary>
		public int GetNextLevelID(int levelID)
		{          
			for(int index = 0; index < AllLevels.Count; index++) 
			{
				if(AllLevels[index].id == levelID && index != (AllLevels.Count - 1))
				{
					return AllLevels[index + 1].id;
				}
			}

			return -1;
		}

		private List<LevelData> AllLevels
		{
			get 
			{ 
				if(_levels == null)
				{
					string sqlQuery = "SELECT * FROM Levels WHERE enabled = 1 ORDER BY position ASC;";
					_levels 		= SimpleSingleton<DatabaseManager>.Instance.GetDatabaseManager().Query<LevelData>(sqlQuery);
				}

				return _levels;
			}
		}
	}
}
