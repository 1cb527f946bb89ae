using System;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// A wrapper around one plug-in.
	/// </summary>
	public interface IBaseInterface
	{
		event Action Initialized;

		void Init();

		void Destroy();
	}
}
