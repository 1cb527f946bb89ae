/*
 * Serialized open or close settings for a view. A null sound plays nothing.
 */
using System;
using UnityEngine;

namespace OBTARO.Facemania.Views
{
	[Serializable]
	public class ViewAnimationSettings
	{
		public float delay = 0;
		public float duration = 1.0f;
		public iTween.EaseType easing = iTween.EaseType.easeOutExpo;

		public AudioClip sound = null;
	}
}
