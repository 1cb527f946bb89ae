/*
 * Controls the offer wall through the TapJoy wrapper singleton, which is used only when the global
 * settings enable both APIs and the offer wall. Otherwise the wrapper is null and ShowOfferWall
 * and UpdateState do nothing. The constructor calls Init. Init registers the base event listeners,
 * then initialises the wrapper, and runs only once.
 */
namespace OBTARO.Facemania.API
{
	public class OfferWallController : APIController
	{
		private IOfferWallWrapperInterface _wrapper = null;

		public OfferWallController()
		{
			if (SimpleSingleton<GlobalSettings>.Instance.APIsEnabled && SimpleSingleton<GlobalSettings>.Instance.OfferwallEnabled)
			{
				_wrapper = SimpleSingleton<TapJoyWrapper>.Instance;
			}
			else
			{
				_wrapper = null;
			}

			Init();
		}

		/*****************************************************************/
		/***********************   Initialization   **********************/
		/*****************************************************************/
		public override void Init()
		{
			if (!_initialized)
			{
				// Listeners are registered even when there is no wrapper, so the base class's
				// setup still runs.
				CreateEventListeners();

				if (_wrapper != null)
				{
					_wrapper.Init();
				}
				
				_initialized = true;
			}
		}

		/*****************************************************************/
		/********************   Offer wall functions   *******************/
		/*****************************************************************/
		public void ShowOfferWall()
		{
			if (_wrapper != null)
			{
				_wrapper.ShowOfferWall();
			}
		}

		/// <summary>
		/// OfferWallUpdate calls this when the app resumes, so the wrapper can refresh its state.
		/// </summary>
		public void UpdateState()
		{
			if (_wrapper != null)
			{
				_wrapper.UpdateState();
			}
		}
	}
}
