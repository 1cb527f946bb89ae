/*
 * On start, shows the RemoveLetter hint price from GameDataController in the confirmation label.
 */
using OBTARO.Facemania.Controllers;
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class ConfirmLetterRemoveHintPopupView : ConfirmHintUsePopupView
    {
		private void Start ()
		{
			SetPrice (SimpleSingleton<GameDataController>.Instance.GetPriceForHint (HintType.RemoveLetter));
		}
    }
}
