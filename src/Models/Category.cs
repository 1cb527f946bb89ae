/*
 * Plain record for a category, with settable properties and an integer enabled flag instead of a
 * bool.
 */
using UnityEngine;
using Tortavel;
using SimpleSQL;
using Tortavel.Localisation;
using Tortavel.Utils;
using Tortavel.Utils.Database;

namespace OBTARO.Facemania.Models
{
	class Category
	{
        public Category()
        {
        }

        public int id { get; set; }
        public int enabled { get; set; }
        public string title { get; set; }
    }
}
