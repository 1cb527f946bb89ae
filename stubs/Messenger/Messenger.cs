// Stand-in for the Messenger event bus (a community C# messaging script for Unity): listeners of two-argument messages by name.
using System;
using System.Collections.Generic;

public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// Calls the listeners of a message; a message without listeners does nothing.
/// </summary>
public static class Messenger
{
	static readonly Dictionary<string, Delegate> _listeners = new Dictionary<string, Delegate>();

	public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
	{
		Delegate current;
		_listeners.TryGetValue(eventType, out current);
		_listeners[eventType] = Delegate.Combine(current, handler);
	}

	/// <summary>
	/// Throws when the handler does not listen to that message.
	/// </summary>
	public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
	{
		Delegate current;
		if (!_listeners.TryGetValue(eventType, out current) || Array.IndexOf(current.GetInvocationList(), handler) < 0)
		{
			throw new InvalidOperationException("Messenger: no such listener for " + eventType);
		}
		current = Delegate.Remove(current, handler);
		if (current == null)
		{
			_listeners.Remove(eventType);
		}
		else
		{
			_listeners[eventType] = current;
		}
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		Delegate current;
		if (_listeners.TryGetValue(eventType, out current))
		{
			((Callback<T, U>)current)(arg1, arg2);
		}
	}

	/// <summary>
	/// Removes every listener.
	/// </summary>
	public static void Cleanup()
	{
		_listeners.Clear();
	}
}
