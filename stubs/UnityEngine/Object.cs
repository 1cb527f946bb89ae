// Stand-in for the Unity engine (UnityEngine): Object with Unity's overloaded null, cloning (Instantiate), Destroy and the serialized-field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Marks a private field as serialized: Instantiate copies it and a new component gets its default.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// The base of every engine object. A destroyed object compares equal to null and is false.
	/// </summary>
	public class Object
	{
		private string _name = "";
		internal bool destroyed;

		/// <summary>
		/// A component's name is its game object's name.
		/// </summary>
		public string name
		{
			get { return this is Component component ? component.gameObject.name : _name; }
			set
			{
				if (this is Component component)
				{
					component.gameObject.name = value;
				}
				else
				{
					_name = value;
				}
			}
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		private static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		/// <summary>
		/// Clones a game object (with its children) or a component's game object and returns the clone
		/// of what was passed; references into the cloned hierarchy point at the clones.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(root, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			clone.name = root.name + "(Clone)";
			Host.RefreshTree(clone);
			return map[original];
		}

		private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(original.name);
			clone.selfActive = original.selfActive;
			map[original] = clone;
			foreach (Component component in original.components)
			{
				map[component] = component is Transform ? clone.transform : clone.Attach(component.GetType());
			}
			foreach (Transform child in original.transform.children)
			{
				CloneTree(child.gameObject, map).transform.Attach(clone.transform);
			}
			return clone;
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(field.FieldType))
					{
						yield return field;
					}
				}
			}
		}

		private static bool IsSerializable(Type type)
		{
			if (typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			if (type.IsArray)
			{
				return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(type.GetGenericArguments()[0]);
			}
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsSerializableClass(type);
		}

		private static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(Object).Assembly && !typeof(Object).IsAssignableFrom(type);
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in SerializedFields(from.GetType()))
			{
				field.SetValue(to, CopyValue(field.GetValue(from), map));
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj)
			{
				return map.TryGetValue(obj, out Object clone) ? clone : obj;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			if (value != null && IsSerializableClass(value.GetType()))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Unity's inspector defaults: null serialized strings, arrays, lists and [Serializable] class values get
		/// an empty or new value.
		/// </summary>
		internal static void ApplyDefaults(object target, int depth = 0)
		{
			foreach (FieldInfo field in SerializedFields(target.GetType()))
			{
				Type type = field.FieldType;
				if (depth > 7 || type.IsValueType || field.GetValue(target) != null)
				{
					continue;
				}
				if (type == typeof(string))
				{
					field.SetValue(target, "");
				}
				else if (type.IsArray)
				{
					field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (type.IsGenericType || IsSerializableClass(type))
				{
					object value = Activator.CreateInstance(type, true);
					ApplyDefaults(value, depth + 1);
					field.SetValue(target, value);
				}
			}
		}

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>
		/// Destroys the object at the end of the first frame t seconds from now.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null))
			{
				Host.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Host.time + t));
			}
		}

		/// <summary>
		/// Keeps the object's root when a scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		/// <summary>
		/// Active game objects or components of active game objects of that type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Host.objects)
			{
				if (go.activeInHierarchy)
				{
					if (type.IsInstanceOfType(go))
					{
						found.Add(go);
					}
					foreach (Component component in go.components)
					{
						if (type.IsInstanceOfType(component))
						{
							found.Add(component);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	/// <summary>
	/// A data asset that is not attached to a game object.
	/// </summary>
	public class ScriptableObject : Object
	{
	}
}
