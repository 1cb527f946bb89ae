/*
 * Fills the attached label once at start with the full version string from the global settings
 * singleton.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class VersionLabelView : MonoBehaviour
    {
        private void Start()
        {
            UILabel label = GetComponent<UILabel>();

            if (label != null)
            {
                label.text = SimpleSingleton<GlobalSettings>.Instance.GetFullVersionString();
            }
        }
    }
}
