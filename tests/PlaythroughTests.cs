/*
 * Drives the whole game through Game.Run, which takes a semicolon-separated script of player
 * actions (tap, key, swipe, drag, touch, back, wait, show, quit) and returns the text the run
 * printed. Game.Screens splits that text into one Screen per show, in order, so each test indexes
 * its screens by counting the shows in its script. A Screen's labels are looked up by their object
 * path. Other checks search the printed log for audio, analytics, sharing and store lines. Levels
 * and Game.Solve produce scripts that answer levels. Tests that need state to carry across runs
 * pass the same Game.NewFolder folder to each Run and delete it at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Facemania.Tests
{
	/// <summary>
	/// Each part of the game, played through the example program as a player would.
	/// </summary>
	public class PlaythroughTests
	{
		/// <summary>
		/// Levels are numbered from 1: Levels(3, 5) skips two answers and takes three, solving
		/// levels 3, 4 and 5 in turn.
		/// </summary>
		static string Levels(int from, int to)
		{
			return string.Concat(Game.Answers.Skip(from - 1).Take(to - from + 1).Select(Game.Solve));
		}

		[Fact]
		public void Start()
		{
			// A single show gives a single screen.
			Screen menu = Game.Screens(Game.Run("show"))[0];

			Assert.Equal("MenuScene", menu.Name);
			Assert.Equal("v 1.1.0 (739)", menu.Text("Version"));
			Assert.Equal("Log in", menu.Text("Facebook/buttonLabel"));
			Assert.Equal("Log in and get 100 coins!", menu.Text("Facebook/rewardLabel"));
			Assert.DoesNotContain(menu.Labels, l => l.Text.Contains("MISSING LOCALISATION"));
		}

		[Fact]
		public void MovingBetweenScreens()
		{
			// Nine shows give the nine screens below. The loading scene is still up at 1.9 s and
			// the gameplay scene is up 0.3 s later. Back from the menu opens the quit popup that
			// the final OK confirms.
			string output = Game.Run("tap Play;wait 1.9;show;wait 0.3;show;back;wait 3;show;tap Options;wait 3;tap Credits;wait 3;show;"
				+ "back;wait 3;show;tap Languages;wait 1;show;back;wait 1;show;back;wait 3;show;back;wait 1;show;tap OK");
			List<Screen> screens = Game.Screens(output);

			Assert.Equal(new[] { "LoadingScene", "GameplayScene", "MenuScene", "CreditsScene", "OptionsScene", "OptionsScene", "OptionsScene", "MenuScene", "MenuScene" },
				screens.Select(s => s.Name));
			// The language list and the main options share the options scene, and each hides the
			// other's buttons.
			Assert.Equal("Deutsch", screens[5].Text("02 Language Button/label"));
			Assert.Null(screens[5].Text("Buttons/Credits/Label"));
			Assert.Equal("Credits", screens[6].Text("Buttons/Credits/Label"));
			Assert.Null(screens[6].Text("02 Language Button/label"));
			Assert.Null(screens[7].Text("ConfirmQuitPopupView(Clone)/Text"));
			Assert.NotNull(screens[8].Text("ConfirmQuitPopupView(Clone)/Text"));
			Assert.Contains("[quit]", output);
		}

		[Fact]
		public void PlayingALevel()
		{
			// Shows in order: 0 the level, 1 after one key, 2 after tapping the first slot, 3 to 5
			// at 1, 4 and 9 s after the right answer, 6 after the wrong BMAR, and 7 after clearing
			// slots 1 to 3 and typing RAM to make BRAM.
			string output = Game.Run("tap Play;wait 5;show;key A;show;tap 0 letter;show;key A;key D;key A;key Q;key U;key I;key L;key L;wait 1;show;wait 3;show;wait 5;show;"
				+ "tap Continue;wait 2;key B;key M;key A;key R;wait 1;show;tap 1 letter;tap 2 letter;tap 3 letter;key R;key A;key M;wait 10;show");
			List<Screen> screens = Game.Screens(output);

			Screen level = screens[0];
			Assert.Equal("1", level.Text("LevelNumber/label"));
			Assert.Equal("Full name?", level.Text("Question/label"));
			// There are eight slots for the eight letters of the answer. Among the 16 keys, each
			// answer letter appears at least as often as it occurs in the answer, so A and L
			// appear twice.
			Assert.Equal(8, level.All("letter/label").Count);
			List<string> keys = level.All("Key(Clone)/Button/Label").Select(l => l.Text).ToList();
			Assert.Equal(16, keys.Count);
			Assert.All("ADAQUILL".GroupBy(c => c), letter => Assert.True(keys.Count(k => k == letter.Key.ToString()) >= letter.Count()));

			Assert.Equal("A", screens[1].Text("Word/0 letter/label"));
			// Tapping a filled slot empties it; Trim allows for padding around the empty label.
			Assert.Equal("", screens[2].Text("Word/0 letter/label").Trim());

			// No mistake: the level's coins and the bonus, and the counter rises by both.
			Assert.Equal("Ada Quill", screens[4].Text("levelTitle"));
			int coins = int.Parse(screens[4].Text("coinsLabel/label"));
			Assert.Equal("+5", screens[5].Text("bonusCoinsLabel/label"));
			// The counter is read from the earlier screen 3, which already counts the 100 starting
			// coins, the level's coins and the 5 bonus.
			Assert.Equal(100 + coins + 5, int.Parse(screens[3].Text("Coins/label")));

			// A full wrong word: its effect, a mistake, and no bonus.
			Assert.Contains("[audio] incorrect_word", output);
			Assert.Equal("BMAR", string.Concat(screens[6].All("letter/label").Select(l => l.Text.Trim())));
			Assert.Contains("level number=2, level ID=2, hints used=0, mistakes=1", output);
			Assert.Null(screens[7].Text("bonusCoinsLabel/label"));
			// The second level's total adds only its own coins, since the mistake removed the
			// bonus.
			Assert.Equal(100 + coins + 5 + int.Parse(screens[7].Text("coinsLabel/label")), int.Parse(screens[7].Text("Coins/label")));

			// The one-line fun fact leaves the coins and buttons in place, the long one moves them down.
			Assert.Equal(0, screens[5].All("coinsAndNavigationContainer/Continue/Label")[0].Y);
			Assert.True(screens[7].All("coinsAndNavigationContainer/Continue/Label")[0].Y < 0);
		}

		/// <summary>
		/// The coins the analytics line of a level's completion gives, before its own coins.
		/// </summary>
		static int Balance(string output, int level)
		{
			// The comma after the ID keeps level 1 from matching level 10, and [^\n]* keeps the
			// balance on the same line as that ID.
			return int.Parse(Regex.Match(output, "level ID=" + level + ", [^\\n]*currency balance=(\\d+)").Groups[1].Value);
		}

		[Fact]
		public void GoingOn()
		{
			// Level 2 is answered key by key. The shows fall after a swipe of 100 (0), a swipe of
			// 200 (1), level 5 (2), Later (3), level 10 (4) and Rate (5).
			string output = Game.Run("tap Play;wait 5;" + Levels(1, 1) + string.Concat("BRAM".Select(c => "key " + c + ";"))
				+ "wait 5;swipe left 100;wait 2;show;swipe left 200;wait 2;show;" + Levels(3, 5) + "show;tap Later;wait 2;show;"
				+ Levels(6, 10) + "show;tap Rate;wait 2;show");
			List<Screen> screens = Game.Screens(output);

			// The shorter swipe leaves level 2's completion screen up; the longer one moves on to
			// level 3, which has no title yet.
			Assert.Equal("2", screens[0].Text("LevelNumber/label"));
			Assert.NotNull(screens[0].Text("levelTitle"));
			Assert.Equal("3", screens[1].Text("LevelNumber/label"));
			Assert.Null(screens[1].Text("levelTitle"));

			// The third level asks for an interstitial that cannot load, and the fourth comes.
			int third = output.IndexOf("level ID=3,");
			// The interstitial line must fall between the analytics lines of levels 3 and 4.
			Assert.InRange(output.IndexOf("interstitial", third), third, output.IndexOf("level ID=4,"));

			// The first rate-me popup pays the rating reward, the second does not.
			Assert.Equal("Rate the game and get 100 coins!", screens[2].Text("RateMePopupView(Clone)/Text"));
			// Level 6's balance exceeds level 5's by the 100 reward plus level 5's own coins,
			// taken to be between 1 and 25.
			Assert.InRange(Balance(output, 6) - Balance(output, 5), 101, 125);
			Assert.Equal("6", screens[3].Text("LevelNumber/label"));
			Assert.Null(screens[3].Text("RateMePopupView(Clone)/Text"));
			Assert.NotNull(screens[4].Text("RateMePopupView(Clone)/Text"));
			// After the second popup, the counter is only level 10's coins above that level's
			// balance, so no second reward was paid.
			Assert.InRange(int.Parse(screens[4].Text("Coins/label")) - Balance(output, 10), 1, 25);
			// Tapping Rate opens the game's store page.
			Assert.Contains("[open url] https://play.google.com/store/apps/details?id=com.TalbeVel.CelebQuiz.gp", output);
			Assert.Null(screens[5].Text("RateMePopupView(Clone)/Text"));
		}

		[Fact]
		public void TheEnd()
		{
			// Logging in first gives coins. Level 8 is solved with an extra show before its
			// completion screen is left. The shows are: 0 the rate-me popup after level 5, 1 level
			// 8 done, 2 the game completed, and 3 level 1 after Play again.
			string output = Game.Run("tap Facebook;wait 1;tap Play;wait 5;" + Levels(1, 5) + "show;tap Never;wait 2;" + Levels(6, 7)
				+ Game.Solve("KESTREL").Replace("wait 5;", "wait 5;show;") + Levels(9, 10) + "wait 2;show;tap Back;wait 3;tap Play;wait 5;show");
			List<Screen> screens = Game.Screens(output);

			// After "never" the rate-me popup does not come back at the tenth level.
			Assert.NotNull(screens[0].Text("RateMePopupView(Clone)/Text"));
			Assert.Null(screens[2].Text("RateMePopupView(Clone)/Text"));
			Assert.Equal("You named every face!", screens[2].Text("GameCompletion(Clone)/Text"));
			Assert.Contains("achievement unlocked Facemania_Allfacesguessed", output);
			Assert.Contains("Flurry: Game completed", output);
			// After the last level, Play starts again at level 1.
			Assert.Equal("1", screens[3].Text("LevelNumber/label"));
			Assert.Equal("Full name?", screens[3].Text("Question/label"));

			// Level 8 has no encyclopedia link: its button is gone.
			Assert.Equal("Read more", screens[0].Text("Encyclopedia/Label"));
			Assert.Equal("Dario Kestrel", screens[1].Text("levelTitle"));
			Assert.Null(screens[1].Text("Encyclopedia/Label"));
			// Ten levels: the achievement, once, and its post in the background.
			Assert.Single(Regex.Matches(output, "achievement unlocked Facemania_10levelscleared"));
			Assert.Single(Regex.Matches(output, "Facebook: posted POST me/feed [{]link=http://studio.example/Facemania/land.php"));
		}

		[Fact]
		public void Hints()
		{
			// The login brings the coins to 200. Shows: 0 the clear-image confirmation, 1 after
			// Cancel, 2 after paying, 3 after revealing a letter, 4 a skip without enough coins, 5
			// the shop, 6 ask-a-friend.
			string poor = Game.Run("tap Facebook;wait 1;tap Play;wait 5;tap ClearImage;wait 1;show;tap Cancel;wait 1;show;tap ClearImage;wait 1;tap OK;wait 2;show;tap ClearImage;"
				+ "tap RevealLetter;wait 1;tap OK;wait 1;show;tap SkipLevel;wait 1;tap OK;wait 1;show;tap OK;wait 1;show;tap Cancel;wait 1;tap AskFriend;wait 1;show");
			List<Screen> screens = Game.Screens(poor);
			Assert.Equal("Clear the picture for 80 coins?", screens[0].Text("ConfirmImageClearHintPopupView(Clone)/Text"));
			Assert.Equal("200", screens[1].Text("Coins/label"));
			// Clearing costs 80, taking 200 to 120; revealing costs another 80, down to 40.
			Assert.Equal("120", screens[2].Text("Coins/label"));
			// A used ClearImage button is removed, so tapping it again prints no such object.
			Assert.Contains("no such object: ClearImage", poor);
			Assert.Equal("A", screens[3].Text("Word/0 letter/label"));
			Assert.Equal("40", screens[3].Text("Coins/label"));
			// At 40 coins the skip is refused with a popup whose OK opens the shop without
			// changing the balance.
			Assert.NotNull(screens[4].Text("NotEnoughCoinsPopupView(Clone)/Text"));
			Assert.Equal("2000 coins", screens[5].Text("BuyCoinsPopupView(Clone)/Buttons/Pack3/titlelabel"));
			Assert.Equal("40", screens[5].Text("Coins/label"));
			Assert.NotNull(screens[6].Text("AskFriendPopupView(Clone)/Text"));

			// With the coins of six levels: every wrong letter of the seventh removed, then a skip.
			string rich = Game.Run("tap Facebook;wait 1;tap Play;wait 5;" + Levels(1, 5) + "tap Later;wait 2;" + Levels(6, 6) + "show;"
				+ string.Concat(Enumerable.Repeat("tap RemoveLetter;wait 1;tap OK;wait 1;", 4)) + "show;tap RemoveLetter;tap SkipLevel;wait 1;tap OK;wait 5;show;tap Continue;wait 2;key K;key E;key S;key T;key R;key E;key L;wait 5;tap Continue;wait 2;"
				+ Levels(9, 10) + "tap Later;wait 2;show");
			screens = Game.Screens(rich);
			int coins = int.Parse(screens[0].Text("Coins/label"));
			// Level 7 shows 17 keys; four removals, 240 coins together, leave only the 13 letters
			// of its answer.
			Assert.Equal(17, screens[0].All("Key(Clone)/Button/Label").Count);
			Assert.Equal(coins - 240, int.Parse(screens[1].Text("Coins/label")));
			Assert.Equal(string.Concat("JUNOPETTIGREW".OrderBy(c => c)), string.Concat(screens[1].All("Key(Clone)/Button/Label").Select(l => l.Text).OrderBy(c => c)));
			// With no wrong letter left, the RemoveLetter button is gone.
			Assert.Contains("no such object: RemoveLetter", rich);
			Assert.Equal("+1", screens[2].Text("coinsLabel/label"));
			// The skip costs another 200 (440 in all) and pays the skipped level's 1 coin; level
			// 8's balance line shows the same total.
			Assert.Equal(coins - 440 + 1, int.Parse(screens[2].Text("Coins/label")));
			Assert.Equal(coins - 440 + 1, Balance(rich, 8));
			// The skipped level comes back after the last one.
			Assert.Equal("7", screens[3].Text("LevelNumber/label"));
		}

		[Fact]
		public void Shop()
		{
			// Shows: 0 the shop, 1 while the pack purchase is processing, 2 after it failed, 3
			// after the remove-ads purchase failed.
			string output = Game.Run("tap Play;wait 5;tap Coins;wait 1;show;tap Pack3;wait 0.3;show;wait 2;show;tap OK;wait 1;tap Coins;wait 1;tap RemoveAds;wait 2;show");
			List<Screen> screens = Game.Screens(output);

			Assert.Equal(new[] { "350 coins", "750 coins", "2000 coins", "4500 coins", "10000 coins", "Remove ads" },
				screens[0].All("titlelabel").Select(l => l.Text));
			Assert.NotNull(screens[1].Text("ProcessingPopupView(Clone)/Text"));
			Assert.Contains("facemania_coinpack_03_medium: not paid", output);
			Assert.Null(screens[2].Text("ProcessingPopupView(Clone)/Text"));
			Assert.Equal("The purchase failed.", screens[2].Text("TransactionFailedPopupView(Clone)/Text"));
			Assert.Contains("facemania_remove_ads: not paid", output);
			Assert.NotNull(screens[3].Text("TransactionFailedPopupView(Clone)/Text"));
			// Failed purchases leave the balance at its starting 100 on every screen.
			Assert.All(screens, s => Assert.Equal("100", s.Text("Coins/label")));
		}

		[Fact]
		public void MenuSocial()
		{
			// Three taps log in, out and in again; shows 0 to 2 follow each tap, and show 3 is the
			// level after Play.
			string output = Game.Run("tap Facebook;wait 1;show;tap Facebook;wait 1;show;tap Facebook;wait 1;tap MoreGames;wait 1;tap Achievements;wait 1;show;tap Play;wait 5;show");
			List<Screen> screens = Game.Screens(output);

			Assert.Equal("Log out", screens[0].Text("Facebook/buttonLabel"));
			// The reward label stays empty once the reward has been paid, even after logging out.
			Assert.Equal("", screens[0].Text("Facebook/rewardLabel"));
			Assert.Equal("Log in", screens[1].Text("Facebook/buttonLabel"));
			Assert.Equal("", screens[1].Text("Facebook/rewardLabel"));
			Assert.Equal("Log out", screens[2].Text("Facebook/buttonLabel"));
			// Logging in twice pays the 100 reward only once, giving 200 coins.
			Assert.Equal("200", screens[3].Text("Coins/label"));
			Assert.Contains("content request moregames", output);
			Assert.Contains("Games services: signed in", output);
			Assert.Null(screens[2].Text("SignIn/Label"));
			Assert.Contains("Games services: achievements screen", output);
		}

		[Fact]
		public void Options()
		{
			string folder = Game.NewFolder();
			// Shows: 0 options, 1 the language list, 2 after choosing Deutsch, 3 the reset popup,
			// 4 the new level 1 after the reset.
			string output = Game.Run("tap Play;wait 5;" + Levels(1, 1) + "back;wait 3;tap Options;wait 3;show;tap Website;tap Email;tap Languages;wait 1;show;tap Deutsch;wait 1;show;"
				+ "back;wait 1;tap ResetProgress;wait 1;show;tap OK;wait 1;back;wait 3;tap Play;wait 5;show", folder);
			List<Screen> screens = Game.Screens(output);

			Assert.Null(screens[0].Text("Buttons/Debug/Label"));
			Assert.Contains("[open url] http://www.example.com", output);
			Assert.Contains("[open url] mailto:support@example.com", output);
			Assert.Equal(new[] { "English", "Deutsch" }, screens[1].All("Language Button/label").Select(l => l.Text));
			Assert.Equal("Kontakt", screens[2].Text("Contact"));
			Assert.Equal("Optionen", screens[3].Text("MainSettings/Title"));
			Assert.Equal("Wieder bei Level 1 beginnen?", screens[3].Text("ConfirmResetProgressPopupView(Clone)/Text"));
			// Reset puts the player back at level 1 with 100 coins but keeps the German language.
			Assert.Equal("1", screens[4].Text("LevelNumber/label"));
			Assert.Equal("100", screens[4].Text("Coins/label"));
			Assert.Equal("Ganzer Name?", screens[4].Text("Question/label"));

			// A new run in the same folder starts in German, so the language choice is saved.
			Screen restarted = Game.Screens(Game.Run("show", folder))[0];
			Assert.Equal("Spielen", restarted.Text("Play/Label"));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void Credits()
		{
			// Shows: 0 the credits, 1 one second later, 2 after a drag of -100, 3 a minute later.
			string output = Game.Run("tap Options;wait 3;tap Credits;wait 3;show;wait 1;show;drag TouchArea -100;wait 1;show;wait 60;show");
			List<int> y = Game.Screens(output).Select(s => s.All("Strip/Title")[0].Y).ToList();

			// The strip moves 10 per second of wait.
			Assert.Equal(10, y[1] - y[0]);
			// A drag down by 100 holds the strip back by that much against the scrolling.
			Assert.InRange(y[2] - y[1], -100, -50);
			Assert.True(y[3] < y[2], "the strip wraps around to the bottom");
		}

		[Fact]
		public void Tutorial()
		{
			string folder = Game.NewFolder();
			// Shows: 0 after the level opens, 1 to 3 after each touch, 4 after level 1. The folder
			// keeps this run's save for the second run.
			List<Screen> screens = Game.Screens(Game.Run("tap Play;wait 4;show;touch;wait 1;show;touch;wait 1;show;touch;wait 1;show;" + Levels(1, 1) + "wait 5;show", folder));

			// Each tip sits at the X of what it points to: first the first key, then the first
			// letter slot.
			Assert.Equal(screens[0].All("Key(Clone)/Button/Label")[0].X, screens[0].All("Tip1/label")[0].X);
			Assert.Equal(screens[1].All("Word/0 letter/label")[0].X, screens[1].All("Tip2/label")[0].X);
			Assert.NotNull(screens[2].Text("Tip3/label"));
			Assert.Null(screens[3].Text("Tip3/label"));
			Assert.DoesNotContain(screens[4].Labels, l => l.Path.Contains("Tutorial"));

			// The tutorial is not shown again in a new run on the same save.
			Screen restarted = Game.Screens(Game.Run("tap Play;wait 8;show", folder))[0];
			Assert.DoesNotContain(restarted.Labels, l => l.Path.Contains("Tutorial"));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void Sharing()
		{
			// The first level's completion is shared to Facebook, Twitter and e-mail with one
			// text, and the second level is shared through AskFriend with another. The first
			// Twitter share asks for an account to be set up.
			string output = Game.Run("tap Play;wait 5;key A;key D;key A;key Q;key U;key I;key L;key L;wait 5;"
				+ "tap Facebook;wait 1;tap Share;wait 2;tap Facebook;wait 1;show;tap Share;wait 2;show;tap OK;wait 1;"
				+ "tap Twitter;wait 2;show;tap OK;wait 1;tap Twitter;wait 2;show;tap OK;wait 1;tap Email;wait 2;show;tap OK;wait 1;tap Encyclopedia;wait 1;"
				+ "tap Continue;wait 4;tap AskFriend;wait 1;tap Facebook;wait 1;tap Share;wait 2;show;tap OK;wait 1;tap AskFriend;wait 1;tap Twitter;wait 2;show;"
				+ "tap OK;wait 1;tap AskFriend;wait 1;tap Email;wait 2;show");
			List<Screen> screens = Game.Screens(output);

			Assert.Equal("I guessed this face!", screens[0].Text("SocialSharePopupView(Clone)/Text"));
			Assert.Contains("Facebook: posted photo \"I guessed this face!\"", output);
			Assert.Equal("Set up a Twitter account first.", screens[2].Text("SetupTwitterPopupView(Clone)/Text"));
			Assert.Contains("Twitter: tweet \"I guessed this face!", output);
			Assert.Contains("e-mail composer to \"\", subject \"Facemania\", text \"I guessed this face!\"", output);
			Assert.Contains("web view shows https://encyclopedia.example/wiki/Ada_Quill", output);
			Assert.Contains("Facebook: posted photo \"Who is this? Help me guess!\"", output);
			Assert.Contains("Twitter: tweet \"Who is this?", output);
			Assert.Contains("text \"Who is this? Help me guess!\"", output);
			// Shows 0 and 2 are the share popup and the Twitter setup popup; each of the others
			// follows a successful share.
			foreach (int shared in new[] { 1, 3, 4, 5, 6, 7 })
			{
				Assert.Equal("Shared!", screens[shared].Text("SharingSuccessPopupView(Clone)/Text"));
			}
		}

		[Fact]
		public void Saving()
		{
			string folder = Game.NewFolder();
			// The first run sets German, passes the tutorial, solves level 1, spends ten seconds
			// on level 2 and quits, leaving a save file in the folder.
			string first = Game.Run("tap Options;wait 3;tap Languages;wait 1;tap Deutsch;wait 1;back;wait 1;back;wait 3;tap Play;wait 5;touch;wait 1;touch;wait 1;touch;wait 1;"
				+ Levels(1, 1) + "wait 10;show;quit", folder);
			string second = Game.Run("show;tap Play;wait 5;show;key B;key R;key A;key M;wait 5;show", folder);
			Screen left = Game.Screens(first)[0];
			List<Screen> screens = Game.Screens(second);

			Assert.True(File.Exists(Path.Combine(folder, "fm_playerdata_alpha.dat")));
			Assert.Equal("Spielen", screens[0].Text("Play/Label"));
			// Coins and level come back from the save, and the tutorial is not repeated.
			Assert.Equal(left.Text("Coins/label"), screens[1].Text("Coins/label"));
			Assert.Equal("2", screens[1].Text("LevelNumber/label"));
			Assert.DoesNotContain(screens[1].Labels, l => l.Path.Contains("Tutorial"));
			// The level goes on from its time: about ten seconds of thirty were used before.
			Assert.InRange(int.Parse(screens[2].Text("coinsLabel/label")), 11, 15);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void Sounds()
		{
			// The revealed letter fills the first slot, so the answer is typed from its second
			// letter.
			string output = Game.Run("tap Facebook;wait 1;tap Play;wait 5;tap ClearImage;wait 0.1;tap OK;tap RevealLetter;wait 0.1;tap OK;wait 3;"
				+ "key D;key A;key Q;key U;key I;key L;key L;wait 1");
			// Echoed commands start with "> ", so this slice begins at the second hint's OK.
			string second = output.Substring(output.LastIndexOf("> tap OK"));

			// The second hint's sound waits until the first has played.
			Assert.Contains("[audio] hint_use", output.Substring(0, output.LastIndexOf("> tap OK")));
			// Nothing plays between the second OK and the wait of 3; that hint's sound comes
			// during the wait.
			Assert.DoesNotContain("[audio]", second.Substring(0, second.IndexOf("> wait 3")));
			Assert.Contains("[audio] hint_use", second.Substring(second.IndexOf("> wait 3")));
			Assert.Contains("[audio] level_completed", output);
		}
	}
}
