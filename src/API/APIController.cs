/*
 * Base for API controllers: Init runs the CreateEventListeners hook once, guarded by _initialized,
 * and subclasses raise Initialized through SendInitializedEvent.
 */
namespace OBTARO.Facemania.API
{
	public class APIController : IAPIInterface
	{
		protected bool _initialized = false;
		public event System.Action Initialized;
		
		public APIController()
		{
		}

		public virtual void Init()
		{
			if(!_initialized)
			{
				CreateEventListeners();
				_initialized = true;
			}
		}
		
		protected void SendInitializedEvent()
		{
			if(Initialized != null)
			{
				Initialized();
			}
		}
			
		protected virtual void CreateEventListeners()
		{
		}
	}
}
