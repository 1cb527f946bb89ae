/*
 * One entry in the language list, holding the language id that is reported back when the button is
 * clicked.
 */
namespace OBTARO.Facemania.Views
{
  public class LanguageButtonView : View
  {
    #region Properties
    private int _id;

    public UILabel label;
    #endregion
    #region Public Methods
    public void SetLanguageInfo(int id, string name)
    {
      label.text = name;
      _id = id;
    }

    public int GetLanguageID()
    {
      return _id;
    }
    #endregion
  }
}
