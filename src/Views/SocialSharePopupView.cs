/*
 * Shows a screenshot and a message for sharing. The share button turns the image into bytes, saves
 * them as a temporary PNG and posts the text and image to Facebook through APIManager, then closes
 * the popup.
 */
using API = OBTARO.Facemania.API;
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class SocialSharePopupView : PopupView
    {
		public UITable sortingTable;
		public UITexture screenshot;
		public UILabel messageLabel;

		private bool _renderTexture;

		public void SetData(Texture imageRef, string text, bool renderTexture)
		{
			screenshot.mainTexture = imageRef;
			messageLabel.text = text;
			_renderTexture = renderTexture;
		}

		private void Update()
		{
			sortingTable.Reposition ();
		}

		private void ShareButtonClick()
		{
			byte[] imageData;

			// The flag from SetData picks the encoder. Render textures go through
			// ResourcesImagesLoader; any other texture must be a Texture2D.
			if (_renderTexture) {
				imageData = ResourcesImagesLoader.GetBytesForRenderTexture (screenshot.mainTexture as RenderTexture);
			} else {
				imageData = (screenshot.mainTexture as Texture2D).EncodeToPNG ();
			}

			string imagePath = ResourcesImagesLoader.SaveBytesToDisk ("temp_image.png", imageData);

			SimpleSingleton<API.APIManager>.Instance.Social.PostTextAndImage ("Subject", messageLabel.text, imagePath, imageData, API.SocialMedia.Facebook);

			Close ();
		}

		public override float Close ()
		{
			float delay = base.Close ();
			// The texture is cleared after the base close, so the popup no longer holds the image
			// reference.
			screenshot.mainTexture = null;
			return delay;
		}
    }
}
