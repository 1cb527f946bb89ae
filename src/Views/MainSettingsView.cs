/*
 * Removes the debug entry from the settings list. It is deactivated before Destroy, which only
 * takes effect at the end of the frame, so the immediate Reposition closes the gap.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
  public class MainSettingsView : OptionsView
  {
    public GameObject debugButton;
    public UITable buttonsTable;

    #region Public Methods
    public void RemoveDebugButton()
    {
      NGUITools.SetActive(debugButton, false);
      Destroy(debugButton);
      buttonsTable.Reposition();
    }
    #endregion
  }
}
