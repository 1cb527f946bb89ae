/*
 * Question strip above the level; on close it slides 800 units down, always using easeOutQuad.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
	public class LevelQuestionBarView :  View
	{
		public UILabel label;
		
		protected override void Initialize ()
		{
			base.Initialize ();
			CheckForErrors();
		}
		
		/// <summary>
		/// Logs a warning when the label is unassigned; SetQuestion would then fail on the null
		/// label.
		/// </summary>
		private bool CheckForErrors()
		{
			bool hasErrors = false;
			
			if(label == null)
			{
				ZedLogger.LogWarning("Label is not set for level question bar view.");
				hasErrors = true;
			}
			
			return hasErrors;
		}
		
		public void SetQuestion(string question)
		{
			label.text = question;
		}
		
		/// <summary>
		/// The easing is fixed here, and the returned delay plus duration is the time until the bar
		/// is gone.
		/// </summary>
		protected override float PlayCloseAnimation ()
		{
			float delay = this.closeAnimationSettings.delay + this.closeAnimationSettings.duration;
			
			iTween.Stop(base.gameObject);
			iTween.MoveTo(base.gameObject, iTween.Hash(
				iTweenParameters.position, base.transform.localPosition + Vector3.down * 800f,
				iTweenParameters.time, this.closeAnimationSettings.duration,
				iTweenParameters.delay, this.closeAnimationSettings.delay,
				iTweenParameters.easetype, iTween.EaseType.easeOutQuad,
				iTweenParameters.islocal, true
				));

			return delay;
		}
		
	}
}
