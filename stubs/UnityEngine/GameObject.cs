// Stand-in for the Unity engine (UnityEngine): GameObject, the holder of components, with activity, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An object in the scene: a Transform and other components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		/// <summary>
		/// The object's Renderer, or null.
		/// </summary>
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating runs the pending Awake of the components; deactivating stops their coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			if (selfActive != value)
			{
				selfActive = value;
				Host.RefreshTree(this);
			}
		}

		/// <summary>
		/// The first active object with that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		internal Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds a component with the inspector defaults; on an active object its Awake runs at once.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			Component component = Attach(componentType);
			ApplyDefaults(component);
			Host.Refresh(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// The object itself first, then its active children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null)
				{
					break;
				}
				if (child.gameObject.selfActive)
				{
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform.children)
				{
					child.gameObject.Collect(found, includeInactive);
				}
			}
		}

		/// <summary>
		/// Calls the method of that name (with no parameter or one) on every component; an error when none has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!Dispatch(methodName, value))
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// SendMessage without the error: returns whether any component had the method.
		/// </summary>
		internal bool Dispatch(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= Host.Send(component, methodName, value);
			}
			return received;
		}
	}
}
