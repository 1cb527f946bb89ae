/*
 * Contract for an offer wall wrapper that shows the wall.
 */
namespace OBTARO.Facemania.API
{
	public interface IOfferWallWrapperInterface
	{
		void Init();

		void ShowOfferWall();

		void UpdateState();
	}
}
