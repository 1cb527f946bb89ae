/*
 * Empty View subclass for a hint button's icon; its Shake is inherited from View.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
	public class LevelHintButtonIconView : View
	{
		
	}
}
