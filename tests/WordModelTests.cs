/*
 * Tests WordModel: a phrase becomes a word of places, ignoring spaces, plus a keyboard of
 * LetterModel keys with distinct ids that are put into places, taken back, checked, taken out of
 * play or revealed. Each test reads ids from GetLetters once and passes them to the add, remove
 * and reveal calls. Tests in this assembly run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using OBTARO.Facemania.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Facemania.Tests
{
	/// <summary>
	/// The rules of a level's word, as GameplayController calls them.
	/// </summary>
	public class WordModelTests
	{
		/// <summary>
		/// The id of a key showing that letter, other than the ones given.
		/// </summary>
		static int Key(List<LetterModel> keys, string letter, params int[] except)
		{
			// First throws if no key shows the letter outside the given ids.
			return keys.First(k => k.Letter == letter && !except.Contains(k.Id)).Id;
		}

		[Fact]
		public void KeyboardAddingTakingBackAndCheck()
		{
			WordModel word = new WordModel("Al Bo");
			List<LetterModel> keys = word.GetLetters();

			Assert.Equal(16, keys.Count);
			Assert.Equal(16, keys.Select(k => k.Id).Distinct().Count());
			Assert.All("albo", c => Assert.Contains(keys, k => k.Letter == c.ToString()));
			// Four letters and twelve letters both give 16 keys, while thirteen give 17.
			Assert.Equal(16, new WordModel("Abcdef Ghijkl").GetLetters().Count);
			Assert.Equal(17, new WordModel("Abcdef Ghijklm").GetLetters().Count);

			int a = Key(keys, "a"), l = Key(keys, "l"), b = Key(keys, "b"), o = Key(keys, "o");
			// Each empty place shows as a space, and the phrase's space is no place, so "Al Bo"
			// gives four.
			Assert.Equal("    ", word.GetPlayerWord());
			Assert.Equal(WordModelCheckResult.Incomplete, word.IsTheAnswerCorrect());

			Assert.True(word.AddLetter(l));
			// A key already placed cannot be added again.
			Assert.False(word.AddLetter(l));
			Assert.Equal("l   ", word.GetPlayerWord());
			// Taking back from an empty place gives -1, while a filled place gives its key's id.
			Assert.Equal(-1, word.RemoveLetter(1));
			Assert.Equal(l, word.RemoveLetter(0));
			Assert.Equal("    ", word.GetPlayerWord());

			foreach (int id in new[] { l, a, b, o })
			{
				Assert.True(word.AddLetter(id));
			}
			Assert.Equal("labo", word.GetPlayerWord());
			Assert.Equal(WordModelCheckResult.Incorrect, word.IsTheAnswerCorrect());
			// With every place filled, any further key is refused.
			Assert.False(word.AddLetter(keys.First(k => k.Id != l && k.Id != a && k.Id != b && k.Id != o).Id));

			Assert.Equal(l, word.RemoveLetter(0));
			Assert.Equal(a, word.RemoveLetter(1));
			Assert.Equal(WordModelCheckResult.Incomplete, word.IsTheAnswerCorrect());
			// Places 0 and 1 were emptied, and adding fills them in order, so a lands at 0 and l
			// at 1.
			Assert.True(word.AddLetter(a));
			Assert.True(word.AddLetter(l));
			Assert.Equal("albo", word.GetPlayerWord());
			Assert.Equal(WordModelCheckResult.Correct, word.IsTheAnswerCorrect());
		}

		[Fact]
		public void RemovingWrongLettersAndRevealing()
		{
			WordModel word = new WordModel("Ada Lo");
			List<LetterModel> keys = word.GetLetters();

			// An extra key placed in the word leaves it when it is taken out of play.
			int extra = keys.First(k => !"adlo".Contains(k.Letter)).Id;
			Assert.True(word.AddLetter(extra));
			Assert.True(word.AreThereIncorrectLettersLeft());
			List<int> removed = new List<int>();
			for (int id = word.RemoveIncorrectLetter(); id != -1; id = word.RemoveIncorrectLetter())
			{
				removed.Add(id);
			}
			// The keyboard has 16 keys and "adalo" needs five, so eleven are taken out.
			Assert.Equal(11, removed.Distinct().Count());
			Assert.Contains(extra, removed);
			Assert.False(word.AreThereIncorrectLettersLeft());
			Assert.Equal("     ", word.GetPlayerWord());
			// A key taken out of play cannot be placed again.
			Assert.False(word.AddLetter(extra));
			Assert.Equal("aadlo", string.Concat(keys.Where(k => !removed.Contains(k.Id)).Select(k => k.Letter).OrderBy(c => c)));

			int d = Key(keys, "d"), l = Key(keys, "l"), o = Key(keys, "o");

			// A wrong letter in the place: it is given back and the place's letter revealed.
			word.AddLetter(d);
			// The first unrevealed place, 0, holds the wrong key d, which is returned for the
			// caller to take back.
			Assert.Equal(d, word.PreparePlaceForRevealLetter());
			word.RemoveLetterWithID(d);
			Assert.Equal("     ", word.GetPlayerWord());
			// No other place holds the needed a, so there is nothing to clear.
			Assert.Equal(-1, word.ClearPlaceForLetter(d));
			int a = word.RevealLetter(d);
			Assert.Equal("a", keys.Single(k => k.Id == a).Letter);
			Assert.Equal("a    ", word.GetPlayerWord());
			// A revealed place cannot be taken back.
			Assert.Equal(-1, word.RemoveLetter(0));

			// The needed letter sits in a wrong place (and in its own place, where it stays).
			int other = Key(keys, "a", a);
			word.AddLetter(d);
			word.AddLetter(l);
			word.AddLetter(other);
			Assert.Equal("adla ", word.GetPlayerWord());
			Assert.Equal(l, word.PreparePlaceForRevealLetter());
			word.RemoveLetterWithID(l);
			// Place 2 needs a, which sits in place 3, so that key is named for removal and then
			// reused by RevealLetter.
			Assert.Equal(other, word.ClearPlaceForLetter(l));
			word.RemoveLetterWithID(other);
			Assert.Equal("ad   ", word.GetPlayerWord());
			Assert.Equal(other, word.RevealLetter(l));
			Assert.Equal("ada  ", word.GetPlayerWord());

			// An empty place: nothing to give back.
			Assert.Equal(-1, word.PreparePlaceForRevealLetter());
			Assert.Equal(-1, word.ClearPlaceForLetter(-1));
			Assert.Equal(l, word.RevealLetter(-1));
			Assert.True(word.AddLetter(o));
			Assert.Equal(WordModelCheckResult.Correct, word.IsTheAnswerCorrect());
			Assert.Equal(-1, word.PreparePlaceForRevealLetter());
			// Once every place is correct, there is nothing left to reveal.
			Assert.Equal(-1, word.RevealLetter(-1));
		}
	}
}
