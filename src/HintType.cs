namespace OBTARO.Facemania
{
	/// <summary>
	/// The hints a player can buy in a level.
	/// </summary>
	public enum HintType
	{
		None,
		ClearImage,
		RemoveLetter,
		RevealLetter,
		SkipLevel,
		SocialHelp
	}
}
