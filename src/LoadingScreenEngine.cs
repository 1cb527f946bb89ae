/*
 * Runs the loading scene. On start it localizes the NGUI labels, hides the small banner ad and
 * asks ScenesManager to start loading the next scene with activation held back. Each frame it adds
 * the elapsed time, and it allows activation once, after loading and the minimum duration are both
 * done.
 */
using UnityEngine;
using OBTARO.Facemania;
using OBTARO.Facemania.API;
using Tortavel.Localisation;

public class LoadingScreenEngine : MonoBehaviour 
{
	AsyncOperation loadingOperation;

	float loadingTimer;
	bool loadingFinished;

	public float minimumLoadingDuration = 2.0f;

	private void Awake()
	{
		ZedLogger.Log ("Unloading unused assets.");
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	private void Start () 
	{
		SimpleSingleton<LocalizationManager>.Instance.LocalizeNGUI();

		loadingTimer = 0;
		loadingFinished = false;

		loadingOperation = SimpleSingleton<ScenesManager>.Instance.LoadNextScene();

		SimpleSingleton<APIManager>.Instance.Ads.ShowSmallBanner (false);
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	private void Update () 
	{
		loadingTimer += Time.deltaTime;

		if (loadingOperation != null && loadingFinished == false) {
			// Unity's async progress stops at 0.9 while allowSceneActivation is false, so 0.9
			// marks the data as fully loaded.
			if (loadingOperation.progress >= 0.9f) {
				if (loadingTimer >= minimumLoadingDuration) {
					loadingFinished = true;
					loadingOperation.allowSceneActivation = true;
				}
			}
		}
	}
}
