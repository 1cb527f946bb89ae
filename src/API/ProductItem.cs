/*
 * Holds a hint product's name, price and counter. Type derives a HintType from the name by
 * matching it against the four name constants. Subclasses set the protected fields directly.
 */
using System;
using UnityEngine;

namespace OBTARO.Facemania.API
{
	public class ProductItem
	{
		public const string ClearImage = "Clear Image";
		public const string DeleteLetter = "Delete Letter";
		public const string RevealLetter = "Reveal Letter";
		public const string SkipLevel = "Skip Level";

		protected string _name;
		protected double _price;
		protected int _counter;
		
		/// <summary>
		/// The default counter is 1, the same value ChartboostProductItem falls back to.
		/// </summary>
		public ProductItem()
		{
			_name = string.Empty;
			_price = 0;
			_counter = 1;
		}
		
		public ProductItem(string name, double price, int counter)
		{
			_name = name;
			_price = price;
			_counter = counter;
		}

		public HintType Type
		{
			get
			{
				// "Delete Letter" maps to HintType.RemoveLetter, so the constant names and the
				// enum names do not always match. A name that matches no constant gives
				// HintType.None.
				switch(Name)
				{
				case ClearImage:
				{
					return HintType.ClearImage;
				}
					
				case DeleteLetter:
				{
					return HintType.RemoveLetter;
				}
					
				case RevealLetter:
				{
					return HintType.RevealLetter;
				}
					
				case SkipLevel:
				{
					return HintType.SkipLevel;
				}
					
				default:
				{
					return HintType.None;
				}
				}
			}
		}

		#region Getters/Setters
		public string Name
		{
			get
			{
				return _name;
			}
		}
		
		public double Price
		{
			get
			{
				return _price;
			}
		}
		
		public int Counter
		{
			get
			{
				return _counter;
			}
		}
		#endregion
	}
}
