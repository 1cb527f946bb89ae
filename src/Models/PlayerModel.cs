/*
 * Holds one player's saved progress and preferences: a coin wallet, completed, skipped and paused
 * levels, a per-session completion list, a unique id, build and version stamps, and flags for ads,
 * rating prompts, language and tutorial. Callers change it through small mutators such as
 * CompleteLevel, PauseLevel and SkipLevel, which keep the level lists free of duplicates. They
 * read it back through getters and query methods. Fields tagged SerializeThis carry the state, and
 * the wallet keeps its own coin history. Reset empties the level progress and the wallet's
 * transactions but leaves the id, counters and flags untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace OBTARO.Facemania.Models
{
    public class PlayerModel
    {
        [SerializeThis]
        private PlayerWalletModel _wallet;

        [SerializeThis]
        private Queue<int> _skippedLevels;

        [SerializeThis]
        private List<int> _completedLevels;

        [SerializeThis]
        private List<PausedLevelModel> _pausedLevels;

        /// <summary>
        /// Completed ids for the current session only, kept apart from _completedLevels;
        /// ResetLevelProgress clears it and GetNumberOfLevelsCompleted counts it.
        /// </summary>
        [SerializeThis]
        private List<int> _currentGameSessionCompletedLevels;

        [SerializeThis]
        private Guid _guid = Guid.Empty;

        [SerializeThis]
        private string _gameVersion;

        [SerializeThis]
        private int _buildNumber;

        [SerializeThis]
        private DateTime _timestamp;

        //ADS
        [SerializeThis]
        private int _adsLevelsCounter;
        [SerializeThis]
        private bool _removeAds;
        [SerializeThis]
        private bool _rewardedForFacebookLogin;

        //RATE ME!
        [SerializeThis]
        private int _rateMeEvents;
        [SerializeThis]
        private DateTime _rateMeLastDisplayTime;
        [SerializeThis]
        private bool _displayRateMePopup;

        [SerializeThis]
        private string _language;

        [SerializeThis]
        private bool _tutorialDisplayed;

        [SerializeThis]
        private bool _rewardedForRating;


        public PlayerWalletModel Wallet { get { return _wallet; } }
        public int AdsLevelCounter { get { return _adsLevelsCounter; } }
        public bool AreAdsRemoved { get { return _removeAds; } }
        public bool RewardedForFacebookLogin { get { return _rewardedForFacebookLogin; } }

        public int RateMeEventsCounter { get { return _rateMeEvents; } }
        public DateTime RateMeDisplayDate { get { return _rateMeLastDisplayTime; } }
        public bool DisplayRateMePopup { get { return _displayRateMePopup; } }

        public string Language { get { return _language; } }
        
        public bool TutorialDisplayed { get { return _tutorialDisplayed; } }
        public bool RewardedForRating { get { return _rewardedForRating; } }

        public PlayerModel()
        {
            _wallet = new PlayerWalletModel();
            _skippedLevels = new Queue<int>();
            _completedLevels = new List<int>();
            _pausedLevels = new List<PausedLevelModel>();
            _currentGameSessionCompletedLevels = new List<int>();

            // The field initializer has just set _guid to Guid.Empty, so this branch runs on every
            // construction and each new model gets a fresh id.
            if (_guid == Guid.Empty)
            {
                _guid = Guid.NewGuid();
            }

            _adsLevelsCounter = 0;
            _removeAds = false;
            _rateMeEvents = 0;
            // Far-past default, earlier than any UtcNow value that RegisterRateMeDate can store.
            _rateMeLastDisplayTime = new DateTime(1900, 1, 1, 1, 1, 1);
            _displayRateMePopup = true;
            _rewardedForFacebookLogin = false;
            _tutorialDisplayed = false;
            _rewardedForRating = false;
        }

        public void UpdateTimestamp()
        {
            _timestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Always overwrites the stored build and version; a differing build number only produces a
        /// log line and changes no other data.
        /// </summary>
        public void MigrateVersion(int buildNumber , string version)
        {
            if (_buildNumber != buildNumber)
            {
                ZedLogger.Log("Migrating from build " + _buildNumber + " to " + buildNumber + ": no action required");
            }

            _buildNumber = buildNumber;
            _gameVersion = version;
        }

        /// <summary>
        /// Empties the wallet's transactions and every level collection; the id, version, ads
        /// counter, rate-me state, language and tutorial flags keep their values.
        /// </summary>
        public void Reset()
        {
            _wallet.Reset();
            _skippedLevels.Clear();
            _completedLevels.Clear();
            _pausedLevels.Clear();
            _currentGameSessionCompletedLevels.Clear();

            _skippedLevels = new Queue<int>();
            _completedLevels = new List<int>();
            _pausedLevels = new List<PausedLevelModel>();
            _currentGameSessionCompletedLevels = new List<int>();

        }

        public void CompleteLevel(int levelID)
        {
            // Counts every completion, including repeats of a level already completed, before the
            // duplicate checks below.
            _adsLevelsCounter++;
            
            if (!IsLevelCompleted(levelID))
            {
                _completedLevels.Add(levelID);
            }
            if (!_currentGameSessionCompletedLevels.Contains(levelID))
            {
                _currentGameSessionCompletedLevels.Add(levelID);
            }
            // ResetPausedLevels ignores its argument and empties the whole paused list, so
            // completing any level drops all paused progress.
            ResetPausedLevels(levelID);
        }

        public void PauseLevel(int levelID, float playtime)
        {
            // Clearing first means at most one paused entry exists at a time; pausing level 3
            // after level 5 discards level 5's playtime.
            ResetPausedLevels(levelID);
            _pausedLevels.Add(new PausedLevelModel(levelID, playtime));
        }

        /// <summary>
        /// Returns the saved playtime of the first paused entry for levelID, or 0 when that level
        /// has none.
        /// </summary>
        public float GetPausedProgressForLevel(int levelID)
        {
            foreach (PausedLevelModel level in _pausedLevels)
            {
                if (level.Level == levelID)
                {
                    return level.Playtime;
                }
            }
            
            return 0.0f;
        }

        public void SkipLevel(int levelID)
        {
            if (!_skippedLevels.Contains(levelID))
            {
                _skippedLevels.Enqueue(levelID);
            }
        }

        public void ResetPausedLevels(int levelID)
        {
            _pausedLevels.Clear();
        }

        public void ResetLevelProgress()
        {
            _currentGameSessionCompletedLevels.Clear();
        }

		public void RemoveAds () 
        {
            _removeAds = true;
        }

        public void RewardForFacebookLogin(int rewardCoinsAmount)
        {
            // One-time reward: coins are added only on the first call, and later calls do nothing.
            if (!_rewardedForFacebookLogin)
            {
                Wallet.AddCoins(rewardCoinsAmount);

                _rewardedForFacebookLogin = true;
            }
        }

        public void RegisterRateMeEvent()
        {
            _rateMeEvents++;
        }

        public void ResetRateMeEventsCounter()
        {
            _rateMeEvents = 0;
        }

        public void RegisterRateMeDate()
        {
            _rateMeLastDisplayTime = DateTime.UtcNow;
        }

        public void DontDisplayRateMePopup()
        {
            _displayRateMePopup = false;
        }

        public void ChangeLanguage(string language)
        {
            _language = language;
        }

        public void DisplayTutorial()
        {
            _tutorialDisplayed = true;
        }

        public void RewardForRating()
        {
            _rewardedForRating = true;
        }

        public bool IsLevelCompleted(int levelID)
        {
            return (_completedLevels.Contains(levelID));
        }

        public bool HasSkippedLevels()
        {
            return (_skippedLevels.Count > 0);
        }

        public int GetSkippedLevelID()
        {
            // Dequeues, so each skipped id is handed out once; with queue [4, 7] successive calls
            // return 4, then 7, then -1.
            if (HasSkippedLevels())
            {
                return _skippedLevels.Dequeue();
            }

            return -1;
        }

        public int GetNumberOfLevelsCompleted()
        {
            // Counts only this session's distinct completions, not the all-time total.
            return _currentGameSessionCompletedLevels.Count;
        }

        public string GetUniqueID()
        {
            return _guid.ToString();
        }
    }
}
