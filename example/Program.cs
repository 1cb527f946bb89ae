using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using OBTARO.Facemania.Views;
using Tortavel.Utils;
using Tortavel.Utils.UserInterface;

/// <summary>
/// The console host: plays Unity's part (scenes, frames, input) and takes the player's commands
/// from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "facemania"));

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Execute(line))
		{
		}

		// Unity sends OnApplicationQuit however the game ends: quit, its own Quit or the end of input.
		Host.Broadcast("OnApplicationQuit", null);
	}

	/// <summary>
	/// Sets the stand-in up, registers the scenes and loads the menu.
	/// </summary>
	public static void Start(string persistentDataPath)
	{
		Directory.CreateDirectory(persistentDataPath);
		Host.PersistentDataPath = persistentDataPath;
		Host.FrameStep = 1f / 30f;
		Host.SetScreen(640, 960);
		Scenes.Register();

		// The first frame loads the menu, the second runs its Start.
		Application.LoadLevel(ScenesManager.MAIN_MENU_SCENE);
		Host.Step();
		Host.Step();
	}

	/// <summary>
	/// Runs one command and then one frame; false ends the program.
	/// </summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}

		Console.WriteLine("> " + line.Trim());
		string rest = string.Join(" ", words.Skip(1));
		string allButLast = string.Join(" ", words.Skip(1).Take(words.Length - 2));
		GameObject target;

		switch (words[0])
		{
		case "wait":
			Host.Run(Number(rest));
			return true;
		case "tap":
			List<GameObject> buttons = Live().Where(o => IsButton(o) && Reachable(o)).ToList();
			target = Pick(buttons.Where(o => o.name == rest)) ?? Pick(buttons.Where(o => o.GetComponentsInChildren<UILabel>(false).Any(l => Same(l.text, rest))));
			if (Found(target, rest))
			{
				UICamera.Click(target);
			}
			break;
		case "key":
			UIButton key = Live().Select(o => o.GetComponent<KeyboardButtonView>())
				.Where(k => k != null && k.label != null && Same(k.label.text, rest) && Reachable(k.gameObject))
				.Select(k => k.GetComponentInChildren<UIButton>())
				.FirstOrDefault(b => b != null && b.isEnabled);
			if (Found(key == null ? null : key.gameObject, rest))
			{
				UICamera.Click(key.gameObject);
			}
			break;
		case "send":
			target = Live().LastOrDefault(o => o.name == allButLast || o.GetComponents<Component>().Any(c => c.GetType().Name == allButLast));
			if (words.Length > 2 && Found(target, allButLast))
			{
				target.SendMessage(words[words.Length - 1], target);
			}
			break;
		case "back":
			Host.PressKey(KeyCode.Escape);
			break;
		case "drag":
			target = Live().LastOrDefault(o => o.name == allButLast);
			if (words.Length > 2 && Found(target, allButLast))
			{
				UICamera.Press(target, true);
				Host.Step();
				UICamera.Drag(target, new Vector2(0, Number(words[words.Length - 1])));
				Host.Run(0.5f);
				UICamera.Press(target, false);
			}
			break;
		case "touch":
			EasyTouch.RaiseTouchDown(new Gesture());
			break;
		case "swipe":
			Gesture swipe = new Gesture();
			Enum.TryParse(words.Length > 1 ? words[1] : string.Empty, true, out swipe.swipe);
			swipe.swipeLength = Number(words[words.Length - 1]);
			EasyTouch.RaiseSwipeEnd(swipe);
			break;
		case "pause":
		case "resume":
			Host.Broadcast("OnApplicationPause", words[0] == "pause");
			break;
		case "show":
			Show();
			return true;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return true;
		}

		Host.Step();
		return true;
	}

	/// <summary>
	/// Prints the scene's name, then each active label's object path, place and text, leaving out
	/// what the player can't see (faded out, shrunk away or off the screen); labels of disabled
	/// buttons are marked.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + Host.LoadedScene);
		foreach (GameObject o in Live())
		{
			UIButton button = o.GetComponent<UIButton>() ?? (o.transform.parent != null ? o.transform.parent.GetComponent<UIButton>() : null);
			foreach (UILabel label in o.GetComponents<UILabel>().Where(Seen))
			{
				Vector3 at = o.transform.position;
				Console.WriteLine("  " + PathOf(o.transform) + " (" + Mathf.RoundToInt(at.x) + ", " + Mathf.RoundToInt(at.y) + "): " + (label.text ?? string.Empty).Replace("\n", "\\n") + (button != null && !button.isEnabled ? "  (disabled)" : string.Empty));
			}
		}
	}

	static bool Seen(UILabel label)
	{
		return label.alpha > 0.01f && OnScreen(label.transform);
	}

	static bool OnScreen(Transform t)
	{
		ScreenHelpers.ScreenSize screen = ResolutionSwitch.screenSize;
		return t.lossyScale.x > 0.05f && Math.Abs(t.position.x) <= screen.width * 0.5f && Math.Abs(t.position.y) <= screen.height * 0.5f;
	}

	static IEnumerable<GameObject> Live()
	{
		return Host.Objects.Where(o => o.activeInHierarchy).ToList();
	}

	/// <summary>
	/// While a popup's background is up, it takes the touches of everything but the popups.
	/// </summary>
	static bool Reachable(GameObject o)
	{
		PopupBackgroundView background = Live().Select(g => g.GetComponent<PopupBackgroundView>())
			.FirstOrDefault(b => b != null && b.GetComponent<BoxCollider>() != null && b.GetComponent<BoxCollider>().enabled);
		Transform t = o.transform;
		while (background != null && t != null && t != background.transform.parent)
		{
			t = t.parent;
		}
		return t != null;
	}

	static bool IsButton(GameObject o)
	{
		return o.GetComponent<UIButton>() != null || o.GetComponent<UIButtonMessage>() != null || o.GetComponent<Collider>() != null;
	}

	/// <summary>
	/// The newest match on the screen that takes clicks, else the newest match on the screen.
	/// </summary>
	static GameObject Pick(IEnumerable<GameObject> matches)
	{
		List<GameObject> seen = matches.Where(o => OnScreen(o.transform)).ToList();
		return seen.LastOrDefault(o => o.GetComponent<UIButton>() == null || o.GetComponent<UIButton>().isEnabled) ?? seen.LastOrDefault();
	}

	static bool Found(GameObject o, string name)
	{
		if (o == null)
		{
			Console.WriteLine("no such object: " + name);
		}
		return o != null;
	}

	static bool Same(string text, string name)
	{
		return string.Equals((text ?? string.Empty).Trim(), name, StringComparison.OrdinalIgnoreCase);
	}

	static float Number(string text)
	{
		float value;
		float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
