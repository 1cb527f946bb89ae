// Stand-in for the Prime31 plug-ins' common part (namespace Prime31): object logging and the error type.
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		/// <summary>
		/// Prints the object as JSON.
		/// </summary>
		public static void logObject(object obj)
		{
			Debug.Log(JsonConvert.SerializeObject(obj));
		}
	}

	/// <summary>
	/// An error reported by a plug-in.
	/// </summary>
	public class P31Error
	{
	}
}
