// Stand-in for the Unity engine (UnityEngine): Application, scene loading, Resources, Time, Screen, Input, WWW and Debug.
using System;
using System.IO;

namespace UnityEngine.SocialPlatforms
{
}

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get { return Host.PersistentDataPath; }
		}

		/// <summary>
		/// data/StreamingAssets beside the assemblies.
		/// </summary>
		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "data", "StreamingAssets"); }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static NetworkReachability internetReachability
		{
			get { return Host.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("[open url] " + url);
		}

		/// <summary>
		/// Asks the host to end its loop.
		/// </summary>
		public static void Quit()
		{
			Console.Out.WriteLine("[quit]");
			Host.QuitRequested = true;
		}

		/// <summary>
		/// Replaces the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Host.sceneToLoad = name;
		}

		/// <summary>
		/// Loads the scene at the end of a frame once allowSceneActivation is true; progress stops at 0.9 until then.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Host.loading = new AsyncOperation(levelName);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal readonly string scene;

		internal AsyncOperation(string scene)
		{
			this.scene = scene;
			allowSceneActivation = true;
		}

		public float progress { get; internal set; }

		public bool isDone { get; internal set; }

		public bool allowSceneActivation { get; set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads data/Resources/path.* beside the assemblies as a TextAsset; null when missing.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "data", "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0 || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			Array.Sort(files);
			return new TextAsset(File.ReadAllBytes(files[0])) { name = Path.GetFileName(path) };
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation(null) { progress = 1f, isDone = true };
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; private set; }

		public string text
		{
			get { return new StreamReader(new MemoryStream(bytes)).ReadToEnd(); }
		}
	}

	public static class Time
	{
		/// <summary>
		/// The host's frame step.
		/// </summary>
		public static float deltaTime
		{
			get { return Host.FrameStep; }
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return Host.screenWidth; }
		}

		public static int height
		{
			get { return Host.screenHeight; }
		}
	}

	public static class Input
	{
		/// <summary>
		/// True during the frame after the host pressed the key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keys.Contains(key);
		}
	}

	public class WWW
	{
		/// <summary>
		/// Percent-escapes the text; spaces become '+'.
		/// </summary>
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}

	/// <summary>
	/// Prints to the console.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + message);
		}
	}
}
