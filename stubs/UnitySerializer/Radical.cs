// Stand-in for the UnitySerializer package's Radical helpers.
using System;
using UnityEngine;

public static class Radical
{
	/// <summary>
	/// Destroys the component of that type on the object; a null object does nothing.
	/// </summary>
	public static void RemoveComponent(GameObject obj, Type type)
	{
		if (obj == null)
		{
			return;
		}

		foreach (Component component in obj.GetComponents<Component>())
		{
			if (type.IsInstanceOfType(component))
			{
				UnityEngine.Object.Destroy(component);
				return;
			}
		}
	}
}
