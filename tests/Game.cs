using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Facemania.Tests
{
	/// <summary>
	/// Runs the example program as a player does: its commands on standard input, its print back.
	/// </summary>
	public static class Game
	{
		/// <summary>
		/// A new empty save folder.
		/// </summary>
		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "fm-game-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Runs the program with that save folder (a new one, removed afterwards, when none is given)
		/// and the commands, ';' between them; returns what it printed.
		/// </summary>
		public static string Run(string script, string folder = null)
		{
			string saves = folder ?? NewFolder();
			ProcessStartInfo start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = AppContext.BaseDirectory
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
			start.ArgumentList.Add(saves);
			try
			{
				using (Process process = Process.Start(start))
				{
					process.StandardInput.Write(script.Replace(';', '\n') + "\n");
					process.StandardInput.Close();
					var output = process.StandardOutput.ReadToEndAsync();
					var error = process.StandardError.ReadToEndAsync();
					if (!process.WaitForExit(180000))
					{
						process.Kill(true);
						throw new TimeoutException("the game did not end:\n" + output.Result);
					}
					return output.Result + error.Result;
				}
			}
			finally
			{
				if (folder == null)
				{
					Directory.Delete(saves, true);
				}
			}
		}

		/// <summary>
		/// The keys that type a word, then the wait for the level's end and the continue button.
		/// </summary>
		public static string Solve(string answer)
		{
			return string.Concat(answer.Select(c => "key " + c + ";")) + "wait 5;tap Continue;wait 2;";
		}

		/// <summary>
		/// The answers of the shipped levels, in order.
		/// </summary>
		public static readonly string[] Answers = { "ADAQUILL", "BRAM", "VELLORAN", "ZEPHYRA", "OTTOFERRUM", "LINNEA", "JUNOPETTIGREW", "KESTREL", "ROSATINDER", "ILSA" };

		/// <summary>
		/// What each `show` printed.
		/// </summary>
		public static List<Screen> Screens(string output)
		{
			List<Screen> screens = new List<Screen>();
			foreach (string line in output.Split('\n'))
			{
				Match label = Regex.Match(line, @"^  (.+?)(?: \((-?\d+), (-?\d+)\))?: (.*?)(  \(disabled\))?$");
				if (line.StartsWith("scene "))
				{
					screens.Add(new Screen { Name = line.Substring(6) });
				}
				else if (label.Success && screens.Count > 0)
				{
					screens[screens.Count - 1].Labels.Add(new Shown { Path = label.Groups[1].Value, X = Number(label.Groups[2]), Y = Number(label.Groups[3]), Text = label.Groups[4].Value });
				}
			}
			return screens;
		}

		static int Number(Group group)
		{
			return group.Success ? int.Parse(group.Value) : 0;
		}
	}

	public class Shown
	{
		public string Path;
		public int X;
		public int Y;
		public string Text;
	}

	public class Screen
	{
		public string Name;
		public List<Shown> Labels = new List<Shown>();

		/// <summary>
		/// The labels whose path ends so.
		/// </summary>
		public List<Shown> All(string path)
		{
			return Labels.Where(l => l.Path.EndsWith(path)).ToList();
		}

		/// <summary>
		/// The text of the first label whose path ends so, or null.
		/// </summary>
		public string Text(string path)
		{
			return All(path).Select(l => l.Text).FirstOrDefault();
		}
	}
}
