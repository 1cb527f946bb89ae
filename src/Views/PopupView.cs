/*
 * The base for popups: adds a cancel handler that closes the view, and a skippable flag that
 * subclasses can turn on.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class PopupView : SlidingView
    {
		private bool _skippable;

		public void CancelButtonClick()
		{
			Close ();
		}

		protected void MakeSkippable()
		{
			_skippable = true;
		}

		public bool Skippable 
		{
			get {
				return _skippable;
			}
		}
    }
}
