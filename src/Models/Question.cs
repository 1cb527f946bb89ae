/*
 * Record for a Questions table row; LevelData matches its title text to choose and build
 * localisation keys.
 */
using UnityEngine;
using Tortavel;
using SimpleSQL;
using Tortavel.Localisation;
using Tortavel.Utils;
using Tortavel.Utils.Database;

namespace OBTARO.Facemania.Models
{
	public class Question
	{
        public Question()
        {
        }

        public int id { get; set; }
        public int enabled { get; set; }
        public string title { get; set; }
    }
}
