/*
 * Shows the coin count in a label, tweening toward each new total and spawning a floating number
 * for each change. UpdateCoinsNumber records the new target, queues the signed difference, and
 * either tweens the shown value through UpdateCoinsDisplay or sets it at once. Each shown value
 * also resizes the button's collider to fit the label and icon. Floating numbers appear one at a
 * time, and the next is spawned only after the previous one raises Appeared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Tortavel;

namespace OBTARO.Facemania.Views
{
	public class CoinsNumberView : View
	{
		public CoinsFloatingNumberView floatingNumberPrefab;
		public UILabel label;
		public UISprite icon;
		public float buttonSpace = 10f;
		public UIButton button;
		
		public event CoinsNumberViewButtonClickEventHandler ButtonClick;
		
		/// <summary>
		/// _targetCoins is the last total passed in, while _currentCoins is what the label shows
		/// now, which lags behind the target while a tween runs.
		/// </summary>
		private float _targetCoins;
		private float _currentCoins;
		private Queue<int> _floatingCoinsQueue;
		
		// Update is called once per frame
		void Update () {
		
		}
		
		protected override void Initialize()
		{
			base.Initialize ();
			CheckForErrors();
			
			_targetCoins = 0f;
			_currentCoins = 0f;
			_floatingCoinsQueue = new Queue<int>();
		}
		
		private bool CheckForErrors()
		{
			bool hasError = false;
			
			// Check label not set
			if(label == null)
			{
				ZedLogger.LogWarning("Label is not set for coins number view.");
				hasError = true;
			}
			
			// Check icon not set
			if(icon == null)
			{
				ZedLogger.LogWarning("Icon is not set for coins number view.");
				hasError = true;
			}
			
			// Check button not set
			if(button == null)
			{
				ZedLogger.LogWarning("Button is not set for coins number view.");
				hasError = true;
			}
			
			return hasError;
		}
		
		//--------------------------------------
		// GUI
		//--------------------------------------
		
		public void UpdateCoinsNumber(int coinsNumber, bool instant)
		{
			// The difference is taken against the previous target, not the shown value, so a call
			// during a running tween still yields the true change; e.g. target 100 then 150 gives
			// +50.
			float diff = coinsNumber - _targetCoins;
			_targetCoins = coinsNumber;
			
			if(Mathf.Abs(diff) > 0 && !instant)
				QueueFloatingNumber(Mathf.RoundToInt(diff));
			
			// Changes larger than 2 tween over one second from the currently shown value, while
			// smaller ones and instant updates stop the tween and jump to the target; e.g. 150 to
			// 151 shows 151 at once but still queues +1 unless instant.
			if(Mathf.Abs(diff) > 2 && gameObject != null && !instant)
			{
				iTween.Stop(gameObject);
				iTween.ValueTo(gameObject, iTween.Hash("from", _currentCoins, "to", _targetCoins, iTweenParameters.time, 1f, iTweenParameters.easetype, iTween.EaseType.easeOutQuad, iTweenParameters.onupdate, "UpdateCoinsDisplay"));
			}
			else
			{
				iTween.Stop(gameObject);
				UpdateCoinsDisplay(_targetCoins);
			}
		}
		
		private void UpdateCoinsDisplay(float newValue)
		{
			_currentCoins = newValue;
			
			// The value is floored and shown with group separators, so 1234.7 appears as 1,234
			// under an English-style culture.
			label.text = string.Format("{0:n0}", Mathf.FloorToInt(newValue));
			UpdateButtonSize();
		}
		
		private void QueueFloatingNumber(int amount)
		{
			_floatingCoinsQueue.Enqueue(amount);
			
			// Only the first queued amount starts a display here, and later ones wait for
			// OnFloatingNumberAppearance to advance the queue.
			if(_floatingCoinsQueue.Count == 1)
				UpdateFloatingCoinsQueue();
		}
		
		private void UpdateFloatingCoinsQueue()
		{
			if(_floatingCoinsQueue.Count < 1)
				return;
			
			int amountToDisplay = _floatingCoinsQueue.Peek();
			DisplayFloatingNumber(amountToDisplay);
		}
		
		private void DisplayFloatingNumber(int amount)
		{
			CoinsFloatingNumberView floatingNumberObject = Instantiate(floatingNumberPrefab) as CoinsFloatingNumberView;
			Vector3 scale = floatingNumberObject.transform.localScale;
			floatingNumberObject.transform.parent = gameObject.transform;
			floatingNumberObject.transform.localScale = scale;
			floatingNumberObject.transform.localPosition = label.transform.localPosition;
			floatingNumberObject.SetAmount(amount);
			floatingNumberObject.Appeared += new System.Action<CoinsFloatingNumberView>(OnFloatingNumberAppearance);
		}
		
		private void OnFloatingNumberAppearance(CoinsFloatingNumberView view)
		{
			view.Appeared -= new System.Action<CoinsFloatingNumberView>(OnFloatingNumberAppearance);
			// The shown amount stays at the head until its view appears, so removing it only now
			// and then showing the next keeps the numbers in order.
			_floatingCoinsQueue.Dequeue();
			UpdateFloatingCoinsQueue();
		}
		
		//--------------------------------------
		// Listeners
		//--------------------------------------
		
		private void OnButtonClick()
		{
			// Clicks are ignored while offline, so ButtonClick is not raised then.
			if(!PlatformHelper.ConnectedToInternet())
				return;
			
			if(ButtonClick != null)
				ButtonClick();
		}
		
		//--------------------------
		// Private
		//--------------------------
		
		private void UpdateButtonSize()
		{
			Bounds labelBounds = NGUIMath.CalculateRelativeWidgetBounds(label.transform);
			Bounds iconBounds = NGUIMath.CalculateRelativeWidgetBounds(icon.transform);
			// The width covers both widgets at their local scale plus a margin on each side; e.g.
			// label 80, icon 30 and buttonSpace 10 give 130.
			float width = (labelBounds.size.x * label.transform.localScale.x) + (iconBounds.size.x * icon.transform.localScale.x) + (buttonSpace * 2f);
			
			BoxCollider collider = button.GetComponent<BoxCollider>();
			if(collider)
			{
				collider.size = new Vector3(width, collider.size.y, 0f);
				// Centring at half the width minus buttonSpace makes the collider span from
				// -buttonSpace to width - buttonSpace, which is -10 to 120 in the example above.
				collider.center = new Vector3(width * 0.5f - buttonSpace, collider.center.y, collider.center.z);
			}
		}
	}
}
