/*
 * A plain popup with only PopupView's close behaviour.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class TransactionFailedPopupView : PopupView
    {
    }
}
