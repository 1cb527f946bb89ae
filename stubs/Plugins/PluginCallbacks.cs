// Stand-in for the way the mobile plug-ins answer (billing, Twitter, Facebook, e-mail composer, games services):
// their native side reports back through a message on a later frame. A hidden object runs the queued answers in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the plug-in stand-ins' answers on the next frame, after the call that asked for them has returned.
/// </summary>
internal class PluginCallbacks : MonoBehaviour
{
	private static PluginCallbacks _runner;
	private static List<Action> _answers = new List<Action>();

	/// <summary>
	/// Queues an answer for the next frame.
	/// </summary>
	internal static void Later(Action answer)
	{
		if (_runner == null)
		{
			GameObject holder = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(holder);
			_runner = holder.AddComponent<PluginCallbacks>();
		}
		_answers.Add(answer);
	}

	/// <summary>
	/// Answers still queued are lost with the object that would receive them.
	/// </summary>
	private void OnDestroy()
	{
		_answers.Clear();
	}

	private void Update()
	{
		// Answers queued while these run wait for the next frame.
		Action[] due = _answers.ToArray();
		_answers.Clear();
		foreach (Action answer in due)
		{
			answer();
		}
	}
}
