/*
 * Opens a mailto link addressed to the text of the first child label on a link click; without a
 * label, nothing happens.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class EmailLabelVeiw : MonoBehaviour
    {
        void OnLinkClick()
        {
            UILabel label = this.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                string email = label.text;
                Application.OpenURL("mailto:" + email);
            }
        }
    }
}
