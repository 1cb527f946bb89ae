using UnityEngine;

/// <summary>
/// The game's logger: hands messages on to Debug while Enabled.
/// </summary>
public static class ZedLogger
{
	public static bool Enabled = true;

	public static void Log(object message)
	{
		if (Enabled)
		{
			Debug.Log(message);
		}
	}

	public static void LogWarning(object message)
	{
		if (Enabled)
		{
			Debug.LogWarning(message);
		}
	}

	public static void LogError(object message)
	{
		if (Enabled)
		{
			Debug.LogError(message);
		}
	}
}
