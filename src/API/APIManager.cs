namespace OBTARO.Facemania.API
{
	/// <summary>
	/// Creates the API controllers once and hands them out. Creating it needs no player data, because
	/// PlayerDataController's constructor can reach it.
	/// </summary>
	public class APIManager : SimpleSingleton<APIManager>
	{
		private AdsController _ads;
		private StoreController _store;
		private ScoreController _score;
		private SocialController _social;
		private AnalyticsController _analytics;
		private OfferWallController _offerWall;

		public APIManager()
		{
			_ads = new AdsController();
			_store = new StoreController();
			_score = new ScoreController();
			_social = new SocialController();
			_analytics = new AnalyticsController();
			_offerWall = new OfferWallController();
		}

		/// <summary>
		/// Inits every controller; repeated calls do nothing. Only the store's Init does work here,
		/// the others init in their constructors.
		/// </summary>
		public void InitAll()
		{
			_ads.Init();
			_store.Init();
			_score.Init();
			_social.Init();
			_analytics.Init();
			_offerWall.Init();
		}

		/// <summary>
		/// Clears the app's notifications and so their count on the icon.
		/// </summary>
		public void ResetPushNotificationsCounter()
		{
			EtceteraAndroid.cancelAllNotifications();
		}

		public AdsController Ads
		{
			get
			{
				return _ads;
			}
		}

		public StoreController Store
		{
			get
			{
				return _store;
			}
		}

		public ScoreController Score
		{
			get
			{
				return _score;
			}
		}

		public SocialController Social
		{
			get
			{
				return _social;
			}
		}

		public AnalyticsController Analytics
		{
			get
			{
				return _analytics;
			}
		}

		public OfferWallController OfferWall
		{
			get
			{
				return _offerWall;
			}
		}
	}
}
