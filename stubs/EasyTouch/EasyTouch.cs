// Stand-in for EasyTouch (Hedgehog Team's touch and gesture package): the touch-down and swipe-end events, raised by the host.
/// <summary>
/// Gesture events; the host raises them through RaiseTouchDown and RaiseSwipeEnd.
/// </summary>
public static class EasyTouch
{
	public enum SwipeType
	{
		None,
		Left
	}

	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);

	public static event TouchDownHandler On_TouchDown;
	public static event SwipeEndHandler On_SwipeEnd;

	public static void RaiseTouchDown(Gesture gesture)
	{
		if (On_TouchDown != null)
		{
			On_TouchDown(gesture);
		}
	}

	public static void RaiseSwipeEnd(Gesture gesture)
	{
		if (On_SwipeEnd != null)
		{
			On_SwipeEnd(gesture);
		}
	}
}

/// <summary>
/// A touch gesture: the swipe's direction and length.
/// </summary>
public class Gesture
{
	public EasyTouch.SwipeType swipe;
	public float swipeLength;
}
