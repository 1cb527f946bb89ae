namespace OBTARO.Facemania.API
{
	/// <summary>
	/// The in-app purchases of the store.
	/// </summary>
	public enum IAPs
	{
		None,
		CoinsXS,
		CoinsS,
		CoinsM,
		CoinsL,
		CoinsXL,
		RemoveAds
	}
}
