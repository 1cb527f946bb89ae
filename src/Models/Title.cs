/*
 * Record for a Titles table row; LevelData turns its title text into TITLE_ keys and name-key
 * choices.
 */
using UnityEngine;
using Tortavel;
using SimpleSQL;
using Tortavel.Localisation;
using Tortavel.Utils;
using Tortavel.Utils.Database;

namespace OBTARO.Facemania.Models
{
	class Title
	{
        public Title()
        {
        }

        public int id { get; set; }
        public int enabled { get; set; }
        public string title { get; set; }
    }
}
