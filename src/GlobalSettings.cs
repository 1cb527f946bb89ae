using System;
using UnityEngine;

public class GlobalSettings : SimpleSingleton<GlobalSettings>
{
	/// <summary>
	/// The type of monetization used. Sadly, C# doesn't support inheritance on enums.
	/// Instead, we need to use helper methods IsPaidApp() and IsFreeToPlayApp().
	/// </summary>
	MonetizationType monetization;

	/// <summary>
	/// The name of the database that will be used as a basis for all
	/// casuals and quotations databases.
	/// </summary>
	string databaseFilename;

	/// <summary>
	/// The filename for saving player progress and settings.
	/// </summary>
	string saveDataFilename;

	/// <summary>
	/// The smallest screen resolution that isn't considered SHD resolution.
	/// </summary>
	Tortavel.Utils.ScreenHelpers.ScreenSize HDResolutionCutoff;
	
	/// <summary>
	/// The smallest screen resolution that isn't considered LHD resolution.
	/// </summary>
	Tortavel.Utils.ScreenHelpers.ScreenSize SHDResolutionCutoff;

	int buildNumber;

	string versionString;

	int intertsititalLevelsInterval;

	int facebookProgressPostLevelsInterval;

	int facebookLoginReward;

	bool disableAllAPIs;
	bool developmentBuild;
	bool offerwallEnabled;

	/// <summary>
	/// Constructing GlobalSettings also configures RateMeController's delays and rate address as a
	/// side effect.
	/// </summary>
	public GlobalSettings()
	{
		// With PaidApp, IsPaidApp returns true and IsFreeToPlayApp returns false.
		monetization = MonetizationType.PaidApp;
		databaseFilename = "GameData.db";
		saveDataFilename = "fm_playerdata_alpha.dat";
		HDResolutionCutoff = new Tortavel.Utils.ScreenHelpers.ScreenSize(480, 640);
		SHDResolutionCutoff = new Tortavel.Utils.ScreenHelpers.ScreenSize(800, 1300);
		
		buildNumber = 739;
		// GetFullVersionString joins these two values as "v 1.1.0 (739)".
		versionString = "1.1.0";

		intertsititalLevelsInterval = 3;

		facebookProgressPostLevelsInterval = 5;
		// Kept false here, so APIsEnabled reports true.
		disableAllAPIs = false;
		developmentBuild = false;
		// Left false, this hides the free-coins row and shrinks BuyCoinsPopupView by one row.
		offerwallEnabled = false;

		facebookLoginReward = 100;

		SimpleSingleton<OBTARO.Facemania.Controllers.RateMeController>.Instance.SetEventsDelayShift(5);
		SimpleSingleton<OBTARO.Facemania.Controllers.RateMeController>.Instance.SetEventsDelay (10);
		// The display delay is zero seconds.
		SimpleSingleton<OBTARO.Facemania.Controllers.RateMeController>.Instance.SetDisplayDelay (TimeSpan.FromSeconds (0));

		SimpleSingleton<OBTARO.Facemania.Controllers.RateMeController>.Instance.SetRateURL ("https://play.google.com/store/apps/details?id=com.TalbeVel.CelebQuiz.gp");
	}

	/// <summary>
	/// Checks whether the current settings are paid app.
	/// </summary>
	/// <returns><c>true</c>, if paid app selected, <c>false</c> otherwise.</returns>
	public bool IsPaidApp()
	{
		return monetization == MonetizationType.PaidApp;
	}

	/// <summary>
	/// Checks whether the current settings are free to play app.
	/// </summary>
	/// <returns><c>true</c>, if free to play app selected, <c>false</c> otherwise.</returns>
	public bool IsFreeToPlayApp()
	{
		return monetization == MonetizationType.FreeToPlay;
	}

	public string GetPlayerSaveDataFilename()
	{
		return saveDataFilename;
	}

	/// <summary>
	/// Gets the name of the master database that is the basis for all casuals and quotations
	/// databases.
	/// </summary>
	/// <returns>The game data database filename.</returns>
	public string GetGameDataDatabaseFilename()
	{
		return databaseFilename;
	}

	#region RESOLUTIONS & QUALITY

	/// <summary>
	/// Gets the smallest screen resolution that isn't considered SHD resolution.
	/// </summary>
	public Tortavel.Utils.ScreenHelpers.ScreenSize GetHDResolutionCutoff()
	{
		// A new ScreenSize is built on each call, so changes to it don't reach the stored cutoff.
		return new Tortavel.Utils.ScreenHelpers.ScreenSize
			(HDResolutionCutoff.width,
			 HDResolutionCutoff.height);
	}

	/// <summary>
	/// Gets the smallest screen resolution that isn't considered LHD resolution.
	/// </summary>
	public Tortavel.Utils.ScreenHelpers.ScreenSize GetSHDResolutionCutoff()
	{
		// A new ScreenSize is built on each call, so changes to it don't reach the stored cutoff.
		return new Tortavel.Utils.ScreenHelpers.ScreenSize
			(SHDResolutionCutoff.width,
			 SHDResolutionCutoff.height);
	}

	#endregion

	public string GetVersionString()
	{
		return versionString;
	}

	public int GetBuildNumber()
	{
		return buildNumber;
	}

	public string GetBuildNumberString()
	{
		return GetBuildNumber().ToString();
	}

	public string GetFullVersionString()
	{
		// For example "v 1.1.0 (739)" with the values set above.
		return ("v " + GetVersionString() + " (" + GetBuildNumberString() + ")");
	}

	public int GetInterstitialLevelsInterval()
	{
		return intertsititalLevelsInterval;
	}

	public int GetFacebookProgressPostLevelsInterval()
	{
		return facebookProgressPostLevelsInterval;
	}

	public int GetFacebookLoginReward()
	{
		return facebookLoginReward;
	}

	public bool APIsEnabled {
		get {
			return (disableAllAPIs == false);
		}
	}

	public bool DevelopmentBuild {
		get {
			return (developmentBuild == true);
		}
	}

	public bool OfferwallEnabled {
		get {
			return (offerwallEnabled == true);
		}
	}
}
