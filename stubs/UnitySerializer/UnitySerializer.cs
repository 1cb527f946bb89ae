// Stand-in for the UnitySerializer package (Serialization.UnitySerializer): saves the [SerializeThis]
// fields of an object graph as JSON with Newtonsoft.Json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Serialization
{
	public static class UnitySerializer
	{
		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new SerializeThisContractResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			Formatting = Formatting.Indented
		};

		public static void SerializeToFile(object obj, string fileName)
		{
			File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonConvert.SerializeObject(obj, Settings));
		}

		/// <summary>
		/// Reads the object saved in that file; null when there is no such file.
		/// </summary>
		public static T DeserializeFromFile<T>(string fileName) where T : class
		{
			string path = Path.Combine(Application.persistentDataPath, fileName);
			if (!File.Exists(path))
			{
				return null;
			}

			return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings);
		}

		/// <summary>
		/// Gives each object exactly its fields marked [SerializeThis], of its class and its bases.
		/// </summary>
		private class SerializeThisContractResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> properties = new List<JsonProperty>();
				for (Type current = type; current != null; current = current.BaseType)
				{
					foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsDefined(typeof(SerializeThis), false))
						{
							JsonProperty property = CreateProperty(field, memberSerialization);
							property.Readable = true;
							property.Writable = true;
							properties.Add(property);
						}
					}
				}
				return properties;
			}
		}
	}
}
