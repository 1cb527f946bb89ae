using System;
using System.Collections.Generic;

namespace OBTARO.Facemania.Models
{
	/// <summary>
	/// The rules of a level: the answer's places (its characters without spaces), the keyboard's
	/// keys and which key sits in which place. Keys are compared lower-cased.
	/// </summary>
	public class WordModel
	{
		private const int KeyboardSize = 16;
		private const int MinimalExtraLetters = 4;
		private const string Alphabet = "abcdefghijklmnopqrstuvwxyz";

		private static readonly System.Random _random = new System.Random();

		private List<string> _answer;
		private List<LetterModel> _letters;
		private List<LetterModel> _extraLetters;
		private List<int> _removedLetters;

		/// <summary>
		/// The key id in each place, -1 for an empty place.
		/// </summary>
		private int[] _places;
		private bool[] _revealed;
		private int _placeForReveal;

		public WordModel(string word)
		{
			_answer = new List<string>();
			foreach (char character in word)
			{
				if (character != ' ')
				{
					_answer.Add(character.ToString().ToLower());
				}
			}

			_places = new int[_answer.Count];
			_revealed = new bool[_answer.Count];
			for (int i = 0; i < _places.Length; i++)
			{
				_places[i] = -1;
			}
			_placeForReveal = -1;

			_letters = new List<LetterModel>();
			_extraLetters = new List<LetterModel>();
			_removedLetters = new List<int>();

			foreach (string letter in _answer)
			{
				_letters.Add(new LetterModel(_letters.Count, letter));
			}

			// Extra letters are ones the answer lacks, so that each of them is really incorrect.
			string candidates = string.Empty;
			foreach (char character in Alphabet)
			{
				if (!_answer.Contains(character.ToString()))
				{
					candidates += character;
				}
			}
			if (candidates.Length == 0)
			{
				candidates = Alphabet;
			}

			int extraLetters = Math.Max(KeyboardSize - _answer.Count, MinimalExtraLetters);
			for (int i = 0; i < extraLetters; i++)
			{
				LetterModel extra = new LetterModel(_letters.Count, candidates[_random.Next(candidates.Length)].ToString());
				_letters.Add(extra);
				_extraLetters.Add(extra);
			}

			for (int i = _letters.Count - 1; i > 0; i--)
			{
				int j = _random.Next(i + 1);
				LetterModel swap = _letters[i];
				_letters[i] = _letters[j];
				_letters[j] = swap;
			}
		}

		/// <summary>
		/// The keyboard's keys in their shuffled order.
		/// </summary>
		public List<LetterModel> GetLetters()
		{
			return new List<LetterModel>(_letters);
		}

		/// <summary>
		/// One character per place, a space for an empty place.
		/// </summary>
		public string GetPlayerWord()
		{
			string word = string.Empty;
			foreach (int id in _places)
			{
				word += id == -1 ? " " : GetLetter(id).Letter;
			}
			return word;
		}

		/// <summary>
		/// Puts the key's letter into the first empty place; false for a placed or removed key or
		/// a full word.
		/// </summary>
		public bool AddLetter(int letterID)
		{
			int place = Array.IndexOf(_places, -1);
			if (!IsFree(letterID) || place == -1)
			{
				return false;
			}

			_places[place] = letterID;
			return true;
		}

		/// <summary>
		/// Empties the place and returns the key's id; -1 for an empty or revealed place.
		/// </summary>
		public int RemoveLetter(int letterIndex)
		{
			if (_revealed[letterIndex])
			{
				return -1;
			}

			int letterID = _places[letterIndex];
			_places[letterIndex] = -1;
			return letterID;
		}

		public void RemoveLetterWithID(int letterID)
		{
			int place = Array.IndexOf(_places, letterID);
			if (place != -1)
			{
				_places[place] = -1;
			}
		}

		public WordModelCheckResult IsTheAnswerCorrect()
		{
			if (Array.IndexOf(_places, -1) != -1)
			{
				return WordModelCheckResult.Incomplete;
			}

			for (int i = 0; i < _places.Length; i++)
			{
				if (!HoldsItsLetter(i))
				{
					return WordModelCheckResult.Incorrect;
				}
			}
			return WordModelCheckResult.Correct;
		}

		/// <summary>
		/// Chooses the first place that does not hold its own letter for RevealLetter; returns the
		/// id of the wrong key in it, -1 when it is empty or every place is right.
		/// </summary>
		public int PreparePlaceForRevealLetter()
		{
			_placeForReveal = -1;
			for (int i = 0; i < _places.Length; i++)
			{
				if (!HoldsItsLetter(i))
				{
					_placeForReveal = i;
					return _places[i];
				}
			}
			return -1;
		}

		/// <summary>
		/// When no free key has the chosen place's letter, returns a key with that letter that
		/// sits in a wrong place, for the caller to take out; -1 otherwise.
		/// </summary>
		public int ClearPlaceForLetter(int letterID)
		{
			if (_placeForReveal == -1 || FindFreeLetter(_answer[_placeForReveal]) != -1)
			{
				return -1;
			}

			for (int i = 0; i < _places.Length; i++)
			{
				if (_places[i] != -1 && !HoldsItsLetter(i) && GetLetter(_places[i]).Letter == _answer[_placeForReveal])
				{
					return _places[i];
				}
			}
			return -1;
		}

		/// <summary>
		/// Puts a free key with the chosen place's letter there for good; returns its id, -1 when
		/// nothing was revealed.
		/// </summary>
		public int RevealLetter(int letterID)
		{
			if (_placeForReveal == -1)
			{
				return -1;
			}

			int revealedID = FindFreeLetter(_answer[_placeForReveal]);
			if (revealedID != -1)
			{
				_places[_placeForReveal] = revealedID;
				_revealed[_placeForReveal] = true;
			}
			_placeForReveal = -1;
			return revealedID;
		}

		/// <summary>
		/// Takes an extra key out of play (and out of the word); returns its id, -1 when none is
		/// left.
		/// </summary>
		public int RemoveIncorrectLetter()
		{
			LetterModel letter = FindIncorrectLetter();
			if (letter == null)
			{
				return -1;
			}

			RemoveLetterWithID(letter.Id);
			_removedLetters.Add(letter.Id);
			return letter.Id;
		}

		public bool AreThereIncorrectLettersLeft()
		{
			return FindIncorrectLetter() != null;
		}

		private LetterModel FindIncorrectLetter()
		{
			foreach (LetterModel letter in _letters)
			{
				int place = Array.IndexOf(_places, letter.Id);
				if (_extraLetters.Contains(letter) && !_removedLetters.Contains(letter.Id) && (place == -1 || !_revealed[place]))
				{
					return letter;
				}
			}
			return null;
		}

		private int FindFreeLetter(string character)
		{
			foreach (LetterModel letter in _letters)
			{
				if (letter.Letter == character && IsFree(letter.Id))
				{
					return letter.Id;
				}
			}
			return -1;
		}

		private bool IsFree(int letterID)
		{
			return Array.IndexOf(_places, letterID) == -1 && !_removedLetters.Contains(letterID);
		}

		private bool HoldsItsLetter(int place)
		{
			return _places[place] != -1 && GetLetter(_places[place]).Letter == _answer[place];
		}

		private LetterModel GetLetter(int letterID)
		{
			return _letters.Find(letter => letter.Id == letterID);
		}
	}
}
