// Stand-in for NGUI (Tasharen Entertainment's UI package): UIButton, UIButtonMessage and UIButtonSound.
using UnityEngine;

/// <summary>
/// A button; a disabled one takes no click (see UICamera.Click).
/// </summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

/// <summary>
/// On click sends functionName, with this object, to target (its own object when none is set).
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

/// <summary>
/// The clip a button plays and the event that plays it; subclasses play it.
/// </summary>
public class UIButtonSound : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
}
