/*
 * Immutable pair of an id and a letter string, stored lowercased at construction; a null letter
 * throws there.
 */
using System;

namespace OBTARO.Facemania.Models
{
	public class LetterModel
	{
		private int 	_id;
		private string 	_letter;

		public LetterModel (int id, string letter)
		{
			_id 		= id;
			_letter 	= letter.ToLower ();
		}

		public int Id
		{
			get 
			{
				return _id;
			}
		}

		public string Letter
		{
			get 
			{
				return _letter;
			}
		}
	}
}
