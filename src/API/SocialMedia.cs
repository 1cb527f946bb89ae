/*
 * The media that SharingNotAvailable and LoginFinished report in social wrappers.
 */
namespace OBTARO.Facemania.API
{
	public enum SocialMedia
	{
		Facebook,
		Twitter,
		Email
	}
}
