// Stand-in for the Unity engine (UnityEngine): the frame loop, messages by name, end-of-frame destroys and scene loads; Host is the console host's API (not Unity's).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plays the engine's part for a console host: scenes, frames, keys and broadcasts.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// Scene name to the builder that creates the scene's root objects.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static float FrameStep = 1f / 30f;
		public static string PersistentDataPath;
		public static bool InternetReachable = true;
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double time;
		internal static int frameCount;
		internal static int screenWidth = 640;
		internal static int screenHeight = 960;
		internal static string sceneToLoad;
		internal static AsyncOperation loading;
		private static bool _building;

		/// <summary>
		/// The name of the scene last built.
		/// </summary>
		public static string LoadedScene { get; private set; }

		/// <summary>
		/// Every live object, roots and children, active or not.
		/// </summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		public static void SetScreen(int width, int height)
		{
			screenWidth = width;
			screenHeight = height;
		}

		/// <summary>
		/// Input.GetKeyDown(key) is true during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			_pressed.Add(key);
		}

		/// <summary>
		/// Runs frames until that much game time has passed.
		/// </summary>
		public static void Run(float seconds)
		{
			double end = time + seconds;
			while (time + 1e-6 < end)
			{
				Step();
			}
		}

		/// <summary>
		/// Sends the message (0 or 1 parameter) to every component of every active object.
		/// </summary>
		public static void Broadcast(string methodName, object value)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					go.Dispatch(methodName, value);
				}
			}
		}

		/// <summary>
		/// One frame: Start of new components, Update, coroutines, LateUpdate, then destroys and a scene load.
		/// </summary>
		public static void Step()
		{
			frameCount++;
			time += FrameStep;
			keys.UnionWith(_pressed);
			_pressed.Clear();
			bool starting = true;
			while (starting)
			{
				starting = false;
				foreach (Component component in LiveComponents())
				{
					if (!component.started && component.live)
					{
						component.started = starting = true;
						Send(component, "Start", null);
					}
				}
			}
			Call("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (!coroutine.done && coroutine.Ready)
				{
					coroutine.Resume();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			Call("LateUpdate");
			EndFrame();
			keys.Clear();
		}

		private static List<Component> LiveComponents()
		{
			var live = new List<Component>();
			foreach (GameObject go in objects)
			{
				if (go.activeInHierarchy)
				{
					live.AddRange(go.components);
				}
			}
			return live;
		}

		private static void Call(string message)
		{
			foreach (Component component in LiveComponents())
			{
				if (component.live && component.started)
				{
					Send(component, message, null);
				}
			}
		}

		private static void EndFrame()
		{
			List<KeyValuePair<Object, double>> due;
			while ((due = destroyQueue.FindAll(entry => entry.Value <= time + 1e-5)).Count > 0)
			{
				destroyQueue.RemoveAll(entry => entry.Value <= time + 1e-5);
				due.ForEach(entry => Kill(entry.Key));
			}
			if (loading != null)
			{
				loading.progress = 0.9f;
				if (loading.allowSceneActivation)
				{
					sceneToLoad = loading.scene;
					loading.progress = 1f;
					loading.isDone = true;
					loading = null;
				}
			}
			if (sceneToLoad != null)
			{
				string scene = sceneToLoad;
				sceneToLoad = null;
				Load(scene);
			}
		}

		private static void Load(string scene)
		{
			if (!Scenes.TryGetValue(scene, out Action build))
			{
				Debug.LogError("Level '" + scene + "' couldn't be loaded because it is not in the host's scene table.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
				{
					Kill(go);
				}
			}
			LoadedScene = scene;
			_building = true;
			try
			{
				build();
			}
			finally
			{
				_building = false;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					RefreshTree(go);
				}
			}
		}

		/// <summary>
		/// Destroys now: OnDisable and OnDestroy run, children go with their object.
		/// </summary>
		private static void Kill(Object obj)
		{
			if (obj.destroyed || obj is Transform)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Component component in go.components.ToArray())
				{
					End(component);
				}
				foreach (Transform child in go.transform.children.ToArray())
				{
					Kill(child.gameObject);
				}
				go.transform.Attach(null);
				objects.Remove(go);
			}
			else if (obj is Component component)
			{
				End(component);
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		private static void End(Component component)
		{
			if (component.live)
			{
				component.live = false;
				Send(component, "OnDisable", null);
			}
			if (component.awoken)
			{
				Send(component, "OnDestroy", null);
			}
			component.destroyed = true;
			StopCoroutines(component);
		}

		internal static void StopCoroutines(Component owner)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (coroutine.owner == (object)owner)
				{
					coroutine.done = true;
				}
			}
		}

		/// <summary>
		/// Brings the components of the object and its children up to date with their activity.
		/// </summary>
		internal static void RefreshTree(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
			{
				Refresh(component);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				RefreshTree(child.gameObject);
			}
		}

		/// <summary>
		/// Awake when the object is first active, then OnEnable/OnDisable as it turns on or off; an inactive
		/// object's coroutines end.
		/// </summary>
		internal static void Refresh(Component component)
		{
			if (_building || component.destroyed)
			{
				return;
			}
			if (!component.gameObject.activeInHierarchy)
			{
				StopCoroutines(component);
				if (component.live)
				{
					component.live = false;
					Send(component, "OnDisable", null);
				}
				return;
			}
			if (!component.awoken)
			{
				component.awoken = true;
				Send(component, "Awake", null);
				if (component.destroyed || !component.gameObject.activeInHierarchy)
				{
					return;
				}
			}
			bool on = !(component is Behaviour behaviour) || behaviour.enabled;
			if (on != component.live)
			{
				component.live = on;
				Send(component, on ? "OnEnable" : "OnDisable", null);
			}
		}

		/// <summary>
		/// Calls the message on the component if its class (or a base, private ones included) has a method of
		/// that name with 0 or 1 parameter; the most derived wins. Exceptions are printed.
		/// </summary>
		internal static bool Send(Component component, string methodName, object value)
		{
			Type type = component.GetType();
			if (!_methods.TryGetValue((type, methodName), out MethodInfo method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == methodName && m.GetParameters().Length <= 1);
				}
				_methods[(type, methodName)] = method;
			}
			if (method == null)
			{
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 1 && value == null && parameters[0].ParameterType.IsValueType)
			{
				value = Activator.CreateInstance(parameters[0].ParameterType);
			}
			try
			{
				method.Invoke(component, parameters.Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Report(e);
			}
			return true;
		}

		/// <summary>
		/// Prints an exception like Unity's console: its type and message, then the first line of its stack.
		/// </summary>
		internal static void Report(Exception e)
		{
			Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
			string trace = (e.StackTrace ?? "").TrimStart();
			int end = trace.IndexOf('\n');
			Console.Out.WriteLine("  " + (end < 0 ? trace : trace.Substring(0, end)).TrimEnd());
		}
	}
}
