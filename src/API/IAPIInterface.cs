using System;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// A controller of the API layer.
	/// </summary>
	public interface IAPIInterface
	{
		event Action Initialized;

		void Init();
	}
}
