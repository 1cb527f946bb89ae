/*
 * Message names shared by senders and listeners of tutorial events.
 */
namespace OBTARO.Facemania.Events
{
	public class EventsList
	{
		public static string showTutorialStep = "showTutorialStep";
		public static string positionTutorialStep = "positionTutorialStep";
	}
}
