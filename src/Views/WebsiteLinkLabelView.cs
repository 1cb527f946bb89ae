/*
 * Opens the text of the first child label as a web address on a link click.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class WebsiteLinkLabelView : MonoBehaviour
    {
        void OnLinkClick()
        {
            UILabel label = this.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                string url = label.text;

                if (!url.StartsWith("http://", System.StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", System.StringComparison.OrdinalIgnoreCase))
                {
                    url = "http://" + url;
                }

                Application.OpenURL(url);
            }
        }
    }
}
