/// <summary>
/// How the game earns: sold once, or free with coins and ads.
/// </summary>
public enum MonetizationType
{
	PaidApp,
	FreeToPlay
}
