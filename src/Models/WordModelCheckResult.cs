namespace OBTARO.Facemania.Models
{
	/// <summary>
	/// The state of the player's word against the answer.
	/// </summary>
	public enum WordModelCheckResult
	{
		Correct,
		Incorrect,
		Incomplete
	}
}
