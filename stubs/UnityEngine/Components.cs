// Stand-in for the Unity engine (UnityEngine): the components (Transform, behaviours, camera, renderer, audio, colliders) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A part of a game object. The engine's lifecycle state of the component is kept here.
	/// </summary>
	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		internal bool live;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	/// <summary>
	/// A component that can be enabled: only enabled ones get Start, Update and LateUpdate.
	/// </summary>
	public class Behaviour : Component
	{
		[SerializeField]
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Host.Refresh(this);
			}
		}
	}

	/// <summary>
	/// The base of scripts; messages (Awake, Start, Update, ...) are found on the subclass by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine to its first yield now; it goes on in later frames.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			Host.coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}
	}

	public class YieldInstruction
	{
	}

	/// <summary>
	/// Resumes the coroutine once that many seconds of game time have passed.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A running routine, with the routines it yielded to nested on a stack.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
		private object _wait;
		private double _resumeAt;
		private int _frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			_routines.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (_wait is Coroutine coroutine)
				{
					return coroutine.done;
				}
				if (_wait is AsyncOperation operation)
				{
					return operation.isDone;
				}
				return Host.frameCount > _frame && Host.time + 1e-5 >= _resumeAt;
			}
		}

		internal void Resume()
		{
			while (!done)
			{
				IEnumerator routine = _routines.Peek();
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					Host.Report(e);
					done = true;
					return;
				}
				if (!more)
				{
					_routines.Pop();
					done = _routines.Count == 0;
				}
				else if (routine.Current is IEnumerator nested)
				{
					_routines.Push(nested);
				}
				else
				{
					_wait = routine.Current;
					_frame = Host.frameCount;
					_resumeAt = _wait is WaitForSeconds wait ? Host.time + wait.seconds : 0;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Position, scale and angles, relative to the parent; rotations are not applied to positions.
	/// </summary>
	public class Transform : Component
	{
		[SerializeField]
		private Vector3 _localPosition;
		[SerializeField]
		private Vector3 _localScale = Vector3.one;
		[SerializeField]
		private Vector3 _localEulerAngles;
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the world position and scale, as in Unity.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (value == _parent)
				{
					return;
				}
				Vector3 worldPosition = position;
				Vector3 worldScale = lossyScale;
				Attach(value);
				position = worldPosition;
				_localScale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
				Host.RefreshTree(gameObject);
			}
		}

		internal void Attach(Transform newParent)
		{
			_parent?.children.Remove(this);
			_parent = newParent;
			newParent?.children.Add(this);
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localEulerAngles; }
			set { _localEulerAngles = value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
			set { _localPosition = _parent == null ? value : Divide(value - _parent.position, _parent.lossyScale); }
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	/// <summary>
	/// Renders into its target texture on Render: it shows what the nearest renderer's material shows.
	/// </summary>
	public class Camera : Behaviour
	{
		[field: SerializeField]
		public RenderTexture targetTexture { get; set; }

		[field: SerializeField]
		public float orthographicSize { get; set; } = 5f;

		/// <summary>
		/// Copies the main texture of the nearest active renderer (under the camera, then under each of its
		/// parents in turn) into the target texture; no shader effect is drawn.
		/// </summary>
		public void Render()
		{
			for (Transform t = transform; t != null && targetTexture != null; t = t.parent)
			{
				foreach (Renderer renderer in t.GetComponentsInChildren<Renderer>())
				{
					if (renderer.material.mainTexture != null)
					{
						targetTexture.Draw(renderer.material.mainTexture);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws its object with a material.
	/// </summary>
	public class Renderer : Component
	{
		[SerializeField]
		private Material _material;
		private bool _ownMaterial;

		/// <summary>
		/// As in Unity, the first read gives the renderer its own copy of the material it shares.
		/// </summary>
		public Material material
		{
			get
			{
				if (!_ownMaterial)
				{
					_material = new Material(_material?.shader) { mainTexture = _material?.mainTexture };
					_ownMaterial = true;
				}
				return _material;
			}
		}
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }

		public Texture mainTexture { get; set; }
	}

	public class Shader : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// The sound device: playing prints the clip's name.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.Out.WriteLine("[audio] " + clip.name);
		}
	}

	public class Collider : Component
	{
		[field: SerializeField]
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		[field: SerializeField]
		public Vector3 center { get; set; }

		[field: SerializeField]
		public Vector3 size { get; set; } = Vector3.one;
	}
}
