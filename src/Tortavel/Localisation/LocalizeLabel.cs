using UnityEngine;

namespace Tortavel.Localisation
{
	/// <summary>
	/// Shows the text of wordKey from its page on the UILabel of its object. Localises itself when it
	/// wakes, unless a view has already localised it; an empty key leaves the text to the code.
	/// </summary>
	public class LocalizeLabel : MonoBehaviour
	{
		public string wordKey;
		public LocalizationPages page;

		/// <summary>
		/// The widest the printed text may be (0: no limit); Resize scales the label down to it.
		/// </summary>
		public float maxWidth;

		private bool _localized;

		private void Awake()
		{
			if (!_localized)
			{
				Localize(SimpleSingleton<LocalizationManager>.Instance);
			}
		}

		public void Localize(LocalizationManager manager)
		{
			_localized = true;
			if (string.IsNullOrEmpty(wordKey))
			{
				return;
			}

			GetComponent<UILabel>().text = manager.Get(wordKey, page);
		}

		/// <summary>
		/// Scales the label down, keeping its proportions, until its printed width fits maxWidth.
		/// </summary>
		public void Resize()
		{
			UILabel label = GetComponent<UILabel>();
			Transform labelTransform = label.transform;
			float width = label.printedSize.x * labelTransform.localScale.x;
			if (maxWidth > 0 && width > maxWidth)
			{
				labelTransform.localScale = labelTransform.localScale * (maxWidth / width);
			}
		}
	}
}
