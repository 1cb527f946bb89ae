/*
 * Shows a floating coin amount that drifts downward, grows and fades in, then fades out and
 * destroys itself. Start squashes the label and launches three timed coroutines: the Appeared
 * event at 0.5 s, a state switch at 1 s and destruction at 3 s. Update animates according to
 * _currentState, with _time restarted at the switch.
 */
using UnityEngine;
using System.Collections;
using System;

namespace OBTARO.Facemania.Views
{
    public class CoinsFloatingNumberView : View
    {
        delegate float EasingFunction( float start, float end, float value);

        UnityEngine.Transform _transform;
        float _originalScale;
        float _time;
        private UILabel _label;
        public event Action<CoinsFloatingNumberView> Appeared;

        EasingFunction easeType;
        int _currentState;

        void Start()
        {
            _transform = transform;
            _label = GetComponent< UILabel>();
            _originalScale = _transform.localScale.y;
            Vector3 scale = _transform.localScale;
            scale.y = 0.1f;
            _transform.localScale = scale;
            _time = 0.0f;
            easeType = easeOutExpo;
            _currentState = 0;

            StartCoroutine(SwitchState(1, 1.0f));
            StartCoroutine(SendAppearedEvent(.5f));
            StartCoroutine(DestroyWithDelay(3.0f));
        }

        private IEnumerator DestroyWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            Destroy(gameObject);
        }

        private IEnumerator SendAppearedEvent(float delay)
        {
            yield return new WaitForSeconds(delay);
            if (Appeared != null)
            {
                Appeared(this);
            }
        }

        void Update()
        {
            _time += Time.deltaTime;
            // Drifts down 60 local units per second for the whole three-second lifetime.
            _transform.localPosition += Vector3.down * 60.0f * Time.deltaTime;


            switch (_currentState)
            {
                case 0:
                    Vector3 scale = _transform.localScale;
                    // State 0 lasts only 1 s of this 2 s ramp, so progress stops at 0.5, where
                    // easeOutExpo is about 97% of the way to the original height; the scale then
                    // stays there.
                    scale.y = easeType(0.01f, _originalScale, Progress(_time, 2.0f));
                    _transform.localScale = scale;
                    if (_label != null)
                    {
                        _label.alpha = easeType(0.0f, 1.0f, Progress(_time, 1.0f));
                    }
                    break;

                case 1:

                    if (_label != null)
                    {
                        // The fade-out runs from 1 s to 3 s and ends just as DestroyWithDelay
                        // removes the object.
                        _label.alpha = easeType(1.0f, 0.0f, Progress(_time, 2.0f));
                    }
                    break;
            }
        }

        private float Progress(float time, float duration)
        {
            return Mathf.Min(Mathf.Max(time / duration, 0.0f),1.0f);
        }

        /// <summary>
        /// At value 0 this yields start, and at value 1 it yields start + 0.999 × (end - start),
        /// since 2^-10 is not zero.
        /// </summary>
        private float easeOutExpo(float start, float end, float value) 
        {
            end -= start;
            return end * (-Mathf.Pow(2, -10 * value / 1) + 1) + start;
        }

        IEnumerator SwitchState(int newState, float delay)
        {
            yield return new WaitForSeconds(delay);
            _currentState = newState;
            _time = 0.0f;
        }

        public void SetAmount(int amount)
        {
            // The label is fetched here as well in case SetAmount runs before Start.
            if (_label == null)
            {
                _label = GetComponent<UILabel>();
            }

            if (_label != null)
            {
                // Positive amounts get a plus sign, negatives keep their own minus and zero has
                // none: 5 gives "+5" and -3 gives "-3".
                _label.text =  String.Format("{0}{1}" ,amount>0?"+":string.Empty, amount);
            }
        }
    }
}
