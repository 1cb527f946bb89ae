// Stand-in for NGUI (Tasharen Entertainment's UI package): UICamera, the event source, with the host's entry points for clicks, presses and drags.
using UnityEngine;

/// <summary>
/// Delivers input events to objects; the generic event handler gets each event too.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static GameObject genericEventHandler;

	/// <summary>
	/// The host's click: OnPress(true), OnPress(false), OnClick; nothing on a disabled button.
	/// </summary>
	public static void Click(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
		{
			return;
		}
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
	}

	/// <summary>
	/// The host's press or release of a touch on an object.
	/// </summary>
	public static void Press(GameObject go, bool isDown)
	{
		Notify(go, "OnPress", isDown);
	}

	/// <summary>
	/// The host's drag of a pressed touch: OnDrag(delta).
	/// </summary>
	public static void Drag(GameObject go, Vector2 delta)
	{
		Notify(go, "OnDrag", delta);
	}

	static void Notify(GameObject go, string message, object value)
	{
		go.Dispatch(message, value);
		if (genericEventHandler != null && genericEventHandler != go)
		{
			genericEventHandler.Dispatch(message, value);
		}
	}
}
