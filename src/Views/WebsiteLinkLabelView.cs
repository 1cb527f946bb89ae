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

                if (!url.Contains("http://") && !url.Contains("https://"))
                {
                    url = "http://" + url;
                }

                Application.OpenURL(url);
            }
        }
    }
}
