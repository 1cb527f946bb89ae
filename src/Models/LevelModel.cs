/*
 * Tracks the state of one level while it is played: elapsed time, mistakes, hints, skip and
 * completion, plus a distortion value derived from time. Distortion falls linearly from 1 to 0 as
 * playtime approaches the configured time per level, and after ClearDistortion it eases to 0 over
 * one second instead. AddPlaytime must be called each tick after Start for time and distortion to
 * advance. Coin rewards are computed from the same time fraction.
 */
using UnityEngine;
using Tortavel;

namespace OBTARO.Facemania.Models
{
    public class LevelModel
    {
        private float _playtime;
        private WordModel _word;
        private bool _completed;
        private bool _started;
        private bool _paused;
        private bool _clearDistortion;
        private bool _skipped;
        private float _distortionAmount;

        private int _hintsUsed;
        private int _mistakes;

        //tween vars
        private float _distortionClearStartValue;
        private float _distortionClearTime;
        private float _distortionClearDuration;

        /// <summary>
        /// Distortion is set from the starting playtime at once, e.g. 15 of 60 seconds gives 0.75.
        /// </summary>
        public LevelModel (string word, float playtime)
        {
            _word = new WordModel (word);
            _playtime = playtime;

            _completed = false;
            _started = false;
            _paused = false;
            _clearDistortion = false;
            _skipped = false;

            _distortionAmount = 1 - GetPercents ();
            _distortionClearDuration = 1f;
            _mistakes = 0;
            _hintsUsed = 0;
        }

        public WordModel GetWord()
        {
            return _word;
        }

        public void Start ()
        {
            _started = true;
        }

        public void Pause ()
        {
            _paused = true;
        }

        public void Resume ()
        {
            _paused = false;
        }

        /// <summary>
        /// Completing also starts the clear tween, so the remaining distortion fades out while
        /// playtime stops growing.
        /// </summary>
        public void Complete ()
        {
            _completed = true;

            ClearDistortion ();
        }

        public void Skip()
        {
            _skipped = true;
        }

        public void RegisterMistake()
        {
            _mistakes += 1;
        }

        public void RegisterHintUse()
        {
            _hintsUsed += 1;
        }

        public void ClearDistortion ()
        {
            _clearDistortion = true;

            // Captures the current amount as the tween start; calling again restarts the ease from
            // wherever the amount is.
            _distortionClearStartValue = _distortionAmount;
            _distortionClearTime = 0f;
        }

        /// <summary>
        /// Does nothing before Start or while paused. Time stops counting once completed, but the
        /// tween keeps advancing.
        /// </summary>
        public void AddPlaytime (float time)
        {
            if(!_started || _paused)
            {
                return;
            }

            if(!_completed)
            {
                _playtime += time;
            }

            if(_clearDistortion)
            {
                // The ease is sampled before the clock advances, so each value lags one tick;
                // clamping the clock to the duration makes it settle at exactly 0.
                _distortionAmount = CubicEaseOut(_distortionClearTime, _distortionClearStartValue, -_distortionClearStartValue, _distortionClearDuration);

                _distortionClearTime += time;
                if(_distortionClearTime > _distortionClearDuration) 
                {
                    _distortionClearTime = _distortionClearDuration;
                }
            } 
            else 
            {
                _distortionAmount = 1 - GetPercents();
            }
        }

        public float GetPlaytime ()
        {
            return _playtime;
        }

        public float GetDistortionAmount()
        {
            return _distortionAmount;
        }

        /// <summary>
        /// Skipped levels pay a flat 1. Otherwise coins scale with the unused time fraction, round
        /// up and are raised to the minimum; e.g. 10 coins per level with 0.25 used gives ceil(7.5)
        /// = 8.
        /// </summary>
        public int GetNumberOfCoins()
        {
            if(_skipped) 
            {
                return 1;
            }

            int result = Mathf.CeilToInt(SimpleSingleton<GameplaySettings>.Instance.GetCoinsPerLevel() * (1 - GetPercents()));
            if(result < SimpleSingleton<GameplaySettings>.Instance.GetMinimalCoinsPerLevel())
            {
                result = SimpleSingleton<GameplaySettings>.Instance.GetMinimalCoinsPerLevel();
            }

            return result;
        }

        /// <summary>
        /// Bonus is paid only when not skipped and no mistakes were registered; hints do not affect
        /// it.
        /// </summary>
        public int GetNumberOfBonusCoins()
        {
            if(_skipped) 
            {
                return 0;
            }

            return _mistakes > 0 ? 0 : SimpleSingleton<GameplaySettings>.Instance.GetBonusCoinsForNoMistakes();
        }

        /// <summary>
        /// Fraction of the level time already used, clamped to the range 0 to 1.
        /// </summary>
        private float GetPercents()
        {
            float result = _playtime/SimpleSingleton<GameplaySettings>.Instance.GetTimePerLevel ();
            if(result > 1)
            {
                result = 1;
            }
            if(result < 0)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Cubic ease-out from b by change c over duration d: t = 0 returns b, t = d returns b + c,
        /// and the change is fastest at the start; e.g. halfway gives b + 0.875c.
        /// </summary>
        public float CubicEaseOut(float t, float b , float c, float d)
        {
            float ts = (t /= d) * t;
            float tc = ts * t;

            return b + c * (tc + -3 * ts + 3 * t);
        }

        public bool Completed
        {
            get
            {
                return _completed;
            }
        }

        public int NumberOfMistakes
        {
            get 
            {
                return _mistakes;
            }
        }

        public int NumberOfHintsUsed
        {
            get 
            {
                return _hintsUsed;
            }
        }
    }
}
