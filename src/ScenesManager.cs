using UnityEngine;
using OBTARO.Facemania.Controllers;

/// <summary>
/// The class responsible for communication and handling of in-game scenes and non-Unity levels.
/// </summary>
public class ScenesManager : SimpleSingleton<ScenesManager>
{
	#region CONSTANTS

	/// <summary>
	/// The unity scene name of the loading screen.
	/// </summary>
	public const string LOADING_SCENE = "LoadingScene";
	
	/// <summary>
	/// The unity scene name of the main menu.
	/// </summary>
	public const string MAIN_MENU_SCENE = "MenuScene";
	
	/// <summary>
	/// The unity scene name of the gameplay scene.
	/// </summary>
	public const string GAMEPLAY_SCENE = "GameplayScene";
	
	/// <summary>
	/// The unity scene name of the options screen.
	/// </summary>
	public const string OPTIONS_SCENE = "OptionsScene";
	
	/// <summary>
	/// The unity scene name of the credits screen.
	/// </summary>
	public const string CREDITS_SCENE = "CreditsScene";

	#endregion

	/// <summary>
	/// Starts on the main menu with no previous scene, so an early ShowPreviousScene falls back to
	/// the menu.
	/// </summary>
	private string currentScene = MAIN_MENU_SCENE;
	private string nextScene = null;
	private string previousScene = null;

	#region GENERAL ACTIONS

	/// <summary>
	/// A general function for showing scenes without setting any other variables before.
	/// </summary>
	public void ShowScene(string sceneName)
	{
		previousScene = currentScene;
		// Example: on Menu, ShowScene(Options) leaves previous as Menu and current as Options.
		// ShowPreviousScene then swaps them, so repeated calls toggle between the two.
		currentScene = nextScene = sceneName;

		// Player data is saved on every scene change, before the loading scene replaces this one.
		SimpleSingleton<PlayerDataController>.Instance.Save ();

		// The loading scene picks nextScene up through LoadNextScene.
		Application.LoadLevel(LOADING_SCENE);
	}

	/// <summary>
	/// Shows the previous scene that was set by the corrent scene ShowSceneX method.
	/// If previous scene is not set, ShowMainMenuScene() is called as a fallback.
	/// </summary>
	public void ShowPreviousScene()
	{
		if (previousScene != null) {
			ShowScene(previousScene);
		}
		else {
			ZedLogger.Log("No previous scene is set, switching to main screen instead.");
			ShowMainMenuScene();
		}
	}

	/// <summary>
	/// Show the main menu scene.
	/// </summary>
	public void ShowMainMenuScene()
	{
		ShowScene (MAIN_MENU_SCENE);
	}

	#endregion

	#region GAMEPLAY ACTIONS

	/// <summary>
	/// 0 means no level is set; GetLevelID clears it back to 0.
	/// </summary>
	int levelID;

	/// <summary>
	/// Show the gameplay scene with current level.
	/// </summary>
	public void ShowGameplayScene()
	{
		ShowScene (GAMEPLAY_SCENE);
	}

	/// <summary>
	/// Show the gameplay scene with a specific level.
	/// </summary>
	public void ShowGameplaySceneWithLevel(int level)
	{
		// Set before the scene change so the gameplay scene can read it once with GetLevelID.
		levelID = level;
		ShowGameplayScene ();
	}

	#endregion

	#region SETTINGS & CREDITS ACTIONS

	/// <summary>
	/// Shows the settings screen.
	/// </summary>
	public void ShowOptionsScene()
	{
		ShowScene(OPTIONS_SCENE);
	}

	/// <summary>
	/// Shows the credits screen.
	/// </summary>
	public void ShowCreditsScene()
	{
		ShowScene(CREDITS_SCENE);
	}

	#endregion

	#region GETTERS

	/// <summary>
	/// Gets the current level ID and resets it back to zero.
	/// </summary>
	public int GetLevelID()
	{
		int levelID = this.levelID;
		// Read-once: a second call returns 0 until a new level is set.
		this.levelID = 0;
		return levelID;
	}

	/// <summary>
	/// Gets the current scene.
	/// </summary>
	public string GetCurrentScene()
	{
		return currentScene;
	}

	#endregion

	/// <summary>
	/// Loads a scene with a given name.
	/// </summary>
	public AsyncOperation LoadScene(string sceneName)
	{
		AsyncOperation operation = Application.LoadLevelAsync(sceneName);
		// The caller must set allowSceneActivation to true, or the scene never activates.
		operation.allowSceneActivation = false;
		return operation;
	}

	/// <summary>
	/// Loads the scene prepared by any of the ShowSceneX methods.
	/// </summary>
	public AsyncOperation LoadNextScene()
	{
		if (nextScene != null) {
			AsyncOperation loadingOperation = LoadScene(nextScene);
			// Consumed once: a second call logs a warning and returns null.
			nextScene = null;
			return loadingOperation;
		}
		else {
			ZedLogger.LogWarning ("No next scene is set!");
		}
		
		return null;
	}
}
