/*
 * Debug options page that reads a level number typed into a label and raises DebugLevel with it.
 */
namespace OBTARO.Facemania.Views
{
  public class DebugSettingsView : OptionsView
  {
    public UILabel label;

    #region Events
    public event System.Action<int> DebugLevel;
    #endregion

    #region Private Methods
    private void OnStartButtonClick()
    {
      int levelNumber;
      // Text that is empty or not numeric fails TryParse, so no event is raised.
      bool valid = int.TryParse(label.text, out levelNumber);
      if (valid && DebugLevel != null)
      {
        DebugLevel(levelNumber);
      }
    }
    #endregion
  }
}
