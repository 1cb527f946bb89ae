using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBTARO.Facemania.Controllers;
using OBTARO.Facemania.Views;
using OBTARO.Facemania.Views.Effects;
using UnityEngine;
using Xunit;

namespace Facemania.Tests
{
	/// <summary>
	/// The popups' queue in the menu scene, the level view, and the level image's effects clearing.
	/// </summary>
	public class ViewTests
	{
		[Fact]
		public void PopupsComeOneAtATime()
		{
			Program.Start(ModelTests.FreshPlayer());
			PopupManagerController popups = PopupManagerController.Instance;
			List<string> seen = new List<string>();
			popups.PopupQueueStarted += () => seen.Add("started");
			popups.PopupQueueEnded += () => seen.Add("ended");
			popups.PopupOpen += popup => seen.Add("open " + popup.name);
			popups.PopupClose += popup => seen.Add("close " + popup.name);

			PopupView quit = popups.ShowConfirmQuitPopup();
			PopupView failed = popups.ShowTransactionFailedPopup();
			Host.Run(1);
			Assert.Equal(new[] { "started", "open " + quit.name }, seen);

			// The next one opens as the first starts closing; the run ends with the last.
			quit.CancelButtonClick();
			Host.Run(1);
			failed.CancelButtonClick();
			Host.Run(1);
			Assert.Equal(new[] { "started", "open " + quit.name, "open " + failed.name, "close " + quit.name, "ended", "close " + failed.name }, seen);
		}

		[Fact]
		public void LevelViewLaysOutWordsShakesOneHintAndFreesItsImages()
		{
			Program.Start(ModelTests.FreshPlayer());
			Program.Execute("tap Play");
			Host.Run(5);
			GameScreenController screen = (GameScreenController)UnityEngine.Object.FindObjectsOfType(typeof(GameScreenController))[0];
			LevelView level = (LevelView)UnityEngine.Object.FindObjectsOfType(typeof(LevelView))[0];

			// Words that fill their line to the end make one row, centred, and no empty row after it.
			LevelWordView words = (LevelWordView)UnityEngine.Object.Instantiate(screen.levelViewPrefab.wordView);
			words.SetNumberOfLetters(new[] { "ABCDE", "FGHIJK" });
			Assert.All(words.GetComponentsInChildren<LevelWordLetterView>(), letter => Assert.Equal(0f, letter.transform.localPosition.y));

			// A single hint button shakes every ten seconds, and play goes on.
			Texture image = level.Image;
			Texture decoded = level.imageView.effectPlane.renderer.material.mainTexture;
			LevelHintButtonView[] buttons = level.hintButtons;
			level.hintButtons = new[] { buttons[0] };
			Task frames = Task.Run(() => Host.Run(25));
			bool ended = frames.Wait(TimeSpan.FromSeconds(30));
			// All the buttons back end a shake that would not, before the next test runs.
			level.hintButtons = buttons;
			frames.Wait();
			Assert.True(ended, "the hint shake did not end");

			// The level's textures go with it.
			foreach (char letter in "ADAQUILL")
			{
				Program.Execute("key " + letter);
			}
			Host.Run(5);
			Program.Execute("tap Continue");
			Host.Run(3);
			Assert.True(image == null && decoded == null);
		}

		[Fact]
		public void ImageEffectsClearWithPercents()
		{
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			camera.orthographicSize = 10;
			Transform container = new GameObject("Tiles").transform;
			GameObject tile = new GameObject("Tile");
			tile.AddComponent<Renderer>();
			ILevelEffect[] effects = { new LevelImageEffectZoom(), new LevelImageEffectTiles(container, tile, null), new LevelImageEffectPixelation(null) };
			foreach (ILevelEffect effect in effects)
			{
				effect.Init(null, camera, null);
			}

			List<(double, int, double)> seen = new List<(double, int, double)>();
			foreach (float percents in new[] { 1f, 0.5f, 0f })
			{
				foreach (ILevelEffect effect in effects)
				{
					effect.Process(null, camera, null, percents);
				}
				seen.Add((Math.Round(camera.orthographicSize, 3), container.GetComponentsInChildren<Renderer>().Length, Math.Round(camera.GetComponent<Pixelated>().pixelWidth, 3)));
			}
			// Zoomed to a fifth, all 25 tiles and coarse pixels; half way; the clear image.
			Assert.Equal(new[] { (2.0, 25, 30.0), (6.0, 13, 15.5), (10.0, 0, 1.0) }, seen);

			// A view size the image sets itself becomes the full view.
			camera.orthographicSize = 20;
			effects[0].Process(null, camera, null, 0.5f);
			Assert.Equal(12, camera.orthographicSize, 3);
		}
	}
}
