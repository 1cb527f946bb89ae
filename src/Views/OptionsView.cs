/*
 * Every option page calls Reset before opening, so each opening starts from the default state.
 */
namespace OBTARO.Facemania.Views
{
  public class OptionsView : SlidingView
  {
    #region Methods
    public override float Open()
    {
      Reset();
      return base.Open();
    }
    #endregion
  }
}
