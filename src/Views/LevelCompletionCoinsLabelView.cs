namespace OBTARO.Facemania.Views
{
	/// <summary>
	/// A "+coins" label that fades in when the view opens and out when it closes.
	/// </summary>
	public class LevelCompletionCoinsLabelView : View
	{
		public UILabel label;

		public void SetNumberOfCoins(int coins)
		{
			label.text = "+" + coins;
		}

		/// <summary>
		/// Empties the label and disables the view, so it never opens.
		/// </summary>
		public void Clear()
		{
			label.text = string.Empty;
			Disable();
		}

		protected override float PlayOpenAnimation()
		{
			// The label stays transparent during the delay, so labels with chained delays appear
			// one after another.
			TweenAlpha alphaTween = TweenAlpha.Begin(label.gameObject, openAnimationSettings.duration, 1);
			alphaTween.delay = openAnimationSettings.delay;

			return base.PlayOpenAnimation();
		}

		protected override float PlayCloseAnimation()
		{
			TweenAlpha alphaTween = TweenAlpha.Begin(label.gameObject, closeAnimationSettings.duration, 0);
			alphaTween.delay = closeAnimationSettings.delay;

			return base.PlayCloseAnimation();
		}

		protected override void ResetAnimation()
		{
			label.alpha = 0;
		}
	}
}
