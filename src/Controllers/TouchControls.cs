/*
 * Turns press and drag callbacks on this object into dragStart, dragStop and drag events: pressing
 * down starts, releasing stops, and only the vertical drag component is passed on.
 */
#region

using UnityEngine;

#endregion

namespace OBTARO.Facemania.Controllers
{
  public class TouchControls : MonoBehaviour
  {
    #region Events

    public event System.Action dragStart;
    public event System.Action dragStop;
    public event System.Action<float> drag;

    #endregion

    #region Event callbacks

    private void OnPress(bool isDown)
    {
      if (isDown)
      {
        if (dragStart != null)
          dragStart.Invoke();
      }
      else
      {
        if (dragStop != null)
          dragStop.Invoke();
      }
    }

    private void OnDrag(Vector2 delta)
    {
      if (drag != null)
        drag.Invoke(delta.y);
    }

    #endregion
  }
}
