/*
 * Builds each scene's objects in code and registers one builder per scene name with the Host, so
 * loading a level runs the matching builder. Every builder starts from Root, adds controllers and
 * views as named child objects through Add and Obj, sets their public fields, and activates the
 * root as its last step. Buttons are plain objects given a BoxCollider, a UIButton and, when a
 * handler is named, a UIButtonMessage that names the target object and method. Labels get a
 * LocalizeLabel carrying the key and page. Fill uses reflection to create child objects for
 * reference fields a builder left empty, so the builders only set the fields that need particular
 * content.
 */
using System;
using System.Reflection;
using UnityEngine;
using OBTARO.Facemania;
using OBTARO.Facemania.Controllers;
using OBTARO.Facemania.Views;
using OBTARO.Facemania.Views.Tutorial;
using Tortavel.Localisation;
using Tortavel.Utils.UserInterface;

/// <summary>
/// The five scenes as a scene editor would have saved them: each builder makes the scene's root
/// objects with the scripts' components and the references they check. Prefabs sit under an
/// inactive holder, so only their clones run.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Short names for the localisation pages that Label, Loc and Button pass on to LocalizeLabel.
	/// </summary>
	const LocalizationPages Menu = LocalizationPages.MainMenu;
	const LocalizationPages Game = LocalizationPages.GameScreen;
	const LocalizationPages Popups = LocalizationPages.Popups;
	const LocalizationPages Options = LocalizationPages.Options;

	/// <summary>
	/// Must run before the first Application.LoadLevel; Program.Start calls it just before loading
	/// the menu scene.
	/// </summary>
	public static void Register()
	{
		Host.Scenes[ScenesManager.MAIN_MENU_SCENE] = MenuScene;
		Host.Scenes[ScenesManager.LOADING_SCENE] = LoadingScene;
		Host.Scenes[ScenesManager.GAMEPLAY_SCENE] = GameplayScene;
		Host.Scenes[ScenesManager.OPTIONS_SCENE] = OptionsScene;
		Host.Scenes[ScenesManager.CREDITS_SCENE] = CreditsScene;
	}

	#region Scenes

	static void MenuScene()
	{
		GameObject prefabs;
		// The popups manager is built first, so its reference can go straight into the menu
		// controller.
		GameObject root = Root(out prefabs);
		PopupManagerController popups = PopupManager(root, prefabs);

		MenuScreenController menu = Add<MenuScreenController>("Menu", root);
		menu.popupsManager = popups;
		menu.buildLabel = Label("Build", root);
		// No target, function or key is given, so Message adds only the collider and UIButton, and
		// no label is made; the page argument goes unused.
		menu.gameCenterButton = Button("GameCenter", root, null, null, null, Menu);

		FacebookLoginView facebook = Add<FacebookLoginView>("Facebook", root);
		// The view is its own click target: clicking it calls OnLoginButtonClick on the same
		// object.
		Message(facebook.gameObject, facebook.gameObject, "OnLoginButtonClick");
		// Fill runs first so that buttonLabel exists before Loc, which reads the key from the
		// view's own loginButtonKey; a null key adds no LocalizeLabel.
		Loc(Fill(facebook).buttonLabel, facebook.loginButtonKey, Menu);
		menu.facebookLoginView = facebook;

		GameServicesView services = Add<GameServicesView>("GameServices", root);
		// The three service buttons are children of the services object and send their clicks to
		// it; Achievements takes its key from the Options page.
		services.googlePlusButton = Button("SignIn", services.gameObject, services.gameObject, "GooglePlusButtonClick", "BUTTON_SIGN_IN", Menu);
		services.achievementsButton = Button("Achievements", services.gameObject, services.gameObject, "AchievementsButtonClick", "LABEL_GAME_SERVICES", Options);
		services.leaderboardsButton = Button("Leaderboards", services.gameObject, services.gameObject, "LeaderboardsButtonClick", "BUTTON_LEADERBOARDS", Menu);
		// The menu keeps the whole services object rather than the view component.
		menu.gameServicesButton = services.gameObject;

		// These buttons are children of the root but send their clicks to the menu controller's
		// object.
		Button("Play", root, menu.gameObject, "PlayButtonClick", "BUTTON_PLAY", Menu);
		Button("Options", root, menu.gameObject, "OptionsButtonClick", "BUTTON_OPTIONS", Menu);
		Button("MoreGames", root, menu.gameObject, "MoreGamesButtonClick", "BUTTON_MORE_GAMES", Menu);
		// Version has no key, so it gets no LocalizeLabel; its text is left to VersionLabelView.
		Label("Version", root).gameObject.AddComponent<VersionLabelView>();
		root.SetActive(true);
	}

	static void LoadingScene()
	{
		GameObject prefabs;
		// The prefabs holder is made here too, since Root always creates it.
		GameObject root = Root(out prefabs);
		Add<LoadingScreenEngine>("Loading", root);
		Label("LoadingLabel", root, "LABEL_LOADING", Menu);
		root.SetActive(true);
	}

	static void GameplayScene()
	{
		GameObject prefabs;
		GameObject root = Root(out prefabs);
		PopupManagerController popups = PopupManager(root, prefabs);

		// The coins counter is its own button; it sits before the shop so that it wakes first.
		CoinsNumberView coins = Add<CoinsNumberView>("Coins", root, 220, 440);
		// The UIButton that Message returns becomes the counter's button, and clicks call
		// OnButtonClick on the counter itself.
		coins.button = Message(coins.gameObject, coins.gameObject, "OnButtonClick");
		// The floating number prefab sits under the inactive prefabs holder, with a UILabel added
		// to the same object.
		coins.floatingNumberPrefab = Add<CoinsFloatingNumberView>("FloatingCoins", prefabs);
		coins.floatingNumberPrefab.gameObject.AddComponent<UILabel>();
		CoinsShopController shop = Add<CoinsShopController>("CoinsShop", root);
		// Filled before the shop takes it, so the counter's own child references exist.
		shop.coinsNumberView = Fill(coins);
		shop.popupsManager = popups;
		shop.coinsPurchaseSound = Clip("coins_purchase", 1f);

		GameScreenController screen = Add<GameScreenController>("GameScreen", root);
		// The camera gets its own child object; nguiRoot is the UIRoot that Root put on the root
		// object.
		screen.nguiCamera = Add<Camera>("Camera", root);
		screen.nguiRoot = root.GetComponent<UIRoot>();
		screen.popupsManager = popups;
		screen.coinsShopController = shop;
		// The level number sits at (-220, 440), mirroring the coins counter at (220, 440); its
		// Title label is a child of it.
		screen.levelNumberView = Fill(Add<LevelNumberView>("LevelNumber", root, -220, 440));
		Label("Title", screen.levelNumberView.gameObject, "LABEL_LEVEL", Game);
		// The containers are plain objects; the keyboard container is placed 270 units below the
		// centre.
		screen.levelsContainer = Obj("Levels", root).transform;
		screen.keyboardContainer = Obj("KeyboardContainer", root, 0, -270).transform;
		screen.gameCompletionContainer = Obj("GameCompletionContainer", root).transform;
		screen.levelViewPrefab = LevelPrefab(prefabs);
		screen.keyboardViewPrefab = KeyboardPrefab(prefabs);

		// The completion prefab's Back button sends BackButtonClick to the game screen
		// controller's object, not to the completion view.
		GameCompletionView completion = Add<GameCompletionView>("GameCompletion", prefabs);
		Label("Text", completion.gameObject, "LABEL_GAME_COMPLETED", Game);
		Button("Back", completion.gameObject, screen.gameObject, "BackButtonClick", "BUTTON_BACK", Menu);
		screen.gameCompletionViewPrefab = completion;

		GameplayController gameplay = Add<GameplayController>("Gameplay", root);
		gameplay.userInterface = screen;
		// A 2 second clip; Clip makes it 88200 samples long.
		gameplay.hintUseSound = Clip("hint_use", 2f);

		TutorialController tutorial = Add<TutorialController>("Tutorial", root);
		// The array length must match tips, as the loop writes one step per key.
		tutorial.steps = new TutorialPopupView[3];
		string[] tips = { "TUTORIAL_STEP_1", "TUTORIAL_STEP_2", "TUTORIAL_STEP_3" };
		for (int i = 0; i < tips.Length; i++)
		{
			// Each step is named Tip1 to Tip3 and filled first, so its label exists when Loc
			// localises it.
			tutorial.steps[i] = Fill(Add<TutorialPopupView>("Tip" + (i + 1), tutorial.gameObject));
			Loc(tutorial.steps[i].label, tips[i], Game);
		}
		root.SetActive(true);
	}

	static void OptionsScene()
	{
		GameObject prefabs;
		GameObject root = Root(out prefabs);
		MainSettingsView main = Add<MainSettingsView>("MainSettings", root);
		// The menu buttons made further down are parented to this table object.
		main.buttonsTable = Add<UITable>("Buttons", main.gameObject);
		Label("Title", main.gameObject, "LABEL_OPTIONS_TITLE", Options);

		LanguagesListView languages = Add<LanguagesListView>("Languages", root);
		// Languages and debug views start closed.
		languages.stateOnStart = View.ViewState.Closed;
		languages.buttonsTable = Add<UITable>("Table", languages.gameObject);
		// The language button prefab is filled, then given a BoxCollider on its own object.
		languages.buttonPrefab = Fill(Add<LanguageButtonView>("LanguageButton", prefabs));
		languages.buttonPrefab.gameObject.AddComponent<BoxCollider>();

		DebugSettingsView debug = Fill(Add<DebugSettingsView>("DebugSettings", root));
		debug.stateOnStart = View.ViewState.Closed;
		// No key is given, so the Start button has no label.
		Button("Start", debug.gameObject, debug.gameObject, "OnStartButtonClick", null, Options);

		// The controller resets the views when it wakes, so it comes after them.
		OptionsScreenController options = Add<OptionsScreenController>("Options", root);
		// PopupManager is called at this point, so the popups object is added to the root after
		// the three views and the controller.
		options.popupsManager = PopupManager(root, prefabs);
		options.mainSettingsView = main;
		options.languagesView = languages;
		options.debugView = debug;
		GameObject table = main.buttonsTable.gameObject;
		// The buttons go under the main view's table object, and all of them send to the options
		// controller's object.
		Button("Languages", table, options.gameObject, "ShowLanguageSelectionScreen", "LABEL_LANGUAGE", Options);
		Button("ResetProgress", table, options.gameObject, "ResetButtonClick", "BUTTON_RESET_PROGRESS", Options);
		Button("Credits", table, options.gameObject, "CreditsButtonClick", "BUTTON_CREDITS", Menu);
		// The main view keeps the Debug button; it has no label.
		main.debugButton = Button("Debug", table, options.gameObject, "ShowDebugScreen", null, Options);
		Button("Back", table, options.gameObject, "BackButtonClick", "BUTTON_BACK", Options);

		Label("Version", root).gameObject.AddComponent<VersionLabelView>();
		Label("Contact", root, "LABEL_CONTACT", Options);
		// Link sets each label's text to the address itself, adds the link component and makes the
		// label a button calling OnLinkClick on its own object.
		Link<WebsiteLinkLabelView>("Website", root, "www.example.com");
		Link<EmailLabelVeiw>("Email", root, "support@example.com");
		root.SetActive(true);
	}

	static void CreditsScene()
	{
		GameObject prefabs;
		GameObject root = Root(out prefabs);
		CreditsScreenController credits = Add<CreditsScreenController>("Credits", root);
		// The credits text label sits 60 units below the title inside the strip.
		credits.creditsStrip = Obj("Strip", root).transform;
		Label("Title", credits.creditsStrip.gameObject, "LABEL_CREDITS_TITLE", Menu);
		Label("Text", credits.creditsStrip.gameObject, "LABEL_CREDITS_TEXT", Menu).transform.localPosition = new Vector3(0, -60, 0);
		// The touch area gets a BoxCollider on the same object as TouchControls.
		credits.touchControls = Add<TouchControls>("TouchArea", root);
		credits.touchControls.gameObject.AddComponent<BoxCollider>();
		root.SetActive(true);
	}

	#endregion

	#region Prefabs

	/// <summary>
	/// The popups manager with every popup prefab.
	/// </summary>
	static PopupManagerController PopupManager(GameObject root, GameObject prefabs)
	{
		// The manager's own transform is given as the popups container.
		PopupManagerController manager = Add<PopupManagerController>("Popups", root);
		manager.popupsContainer = manager.transform;
		// The background prefab gets a sprite and a BoxCollider; Program's Reachable treats an
		// active background with an enabled BoxCollider as blocking everything outside its parent.
		manager.backgroundViewPrefab = Add<PopupBackgroundView>("PopupBackground", prefabs);
		manager.backgroundViewPrefab.gameObject.AddComponent<UISprite>();
		manager.backgroundViewPrefab.gameObject.AddComponent<BoxCollider>();

		// Buttons are given as name, handler pairs: confirm gives OK calling OkButtonClick and
		// Cancel calling CancelButtonClick, while close gives one OK button that calls
		// CancelButtonClick.
		string[] confirm = { "OK", "OkButtonClick", "Cancel", "CancelButtonClick" };
		string[] close = { "OK", "CancelButtonClick" };
		manager.confirmQuitPopupViewPrefab = Popup<ConfirmQuitPopupView>(prefabs, "POPUP_LABEL_QUIT", confirm);
		manager.confirmLetterRemovePopupViewPrefab = Popup<ConfirmLetterRemoveHintPopupView>(prefabs, "POPUP_LABEL_REMOVE_LETTER", confirm);
		manager.confirmLetterRevealPopupViewPrefab = Popup<ConfirmLetterRevealHintPopupView>(prefabs, "POPUP_LABEL_REVEAL_LETTER", confirm);
		manager.confirmImageClearPopupViewPrefab = Popup<ConfirmImageClearHintPopupView>(prefabs, "POPUP_LABEL_CLEAR_IMAGE", confirm);
		manager.confirmLevelSkipPopupViewPrefab = Popup<ConfirmLevelSkipHintPopupView>(prefabs, "POPUP_LABEL_SKIP_LEVEL", confirm);
		manager.notEnoughCoinsPopupViewPrefab = Popup<NotEnoughCoinsPopupView>(prefabs, "POPUP_LABEL_NOT_ENOUGH_COINS", confirm);
		manager.confirmResetProgressPopupViewPrefab = Popup<ConfirmResetProgressPopupView>(prefabs, "POPUP_LABEL_RESET_PROGRESS", confirm);
		// The processing popup gets no buttons.
		manager.processingPopupViewPrefab = Popup<ProcessingPopupView>(prefabs, "POPUP_LABEL_PROCESSING");
		manager.transactionSuccessPopupViewPrefab = Popup<TransactionSuccessPopupView>(prefabs, "POPUP_LABEL_TRANSACTION_SUCCESS", close);
		manager.transactionFailedPopupViewPrefab = Popup<TransactionFailedPopupView>(prefabs, "POPUP_LABEL_TRANSACTION_FAILED", close);
		manager.sharingSuccessPopupViewPrefab = Popup<SharingSuccessPopupView>(prefabs, "POPUP_LABEL_SHARING_SUCCESS", close);
		manager.sharingFailedPopupViewPrefab = Popup<SharingFailedPopupView>(prefabs, "POPUP_LABEL_SHARING_FAILED", close);
		manager.setupEmailPopupViewPrefab = Popup<SetupEmailPopupView>(prefabs, "POPUP_LABEL_SETUP_EMAIL", close);
		manager.setupTwitterPopupViewPrefab = Popup<SetupTwitterPopupView>(prefabs, "POPUP_LABEL_SETUP_TWITTER", close);
		manager.rateMePopupViewPrefab = Popup<RateMePopupView>(prefabs, "POPUP_LABEL_RATE_ME",
			"Rate", "OnContinueButtonClick", "Remind", "OnRemindButtonClick", "Never", "OnCancelButtonClick");
		manager.askFriendPopupViewPrefab = Popup<AskFriendPopupView>(prefabs, "POPUP_TITLE_ASK_FRIEND",
			"Facebook", "AskOnFacebook", "Twitter", "AskOnTwitter", "Email", "AskOnEmail", "Cancel", "CancelButtonClick");
		// A null key leaves the share popup's text label without a LocalizeLabel.
		manager.socialSharePopupViewPrefab = Popup<SocialSharePopupView>(prefabs, null, "Share", "ShareButtonClick", "Cancel", "CancelButtonClick");
		manager.buyCoinsPopupViewPrefab = BuyCoinsPrefab(prefabs);
		return manager;
	}

	/// <summary>
	/// A popup with its text label and buttons given as name, handler pairs.
	/// </summary>
	static T Popup<T>(GameObject prefabs, string key, params string[] buttons) where T : PopupView
	{
		// Each popup object is named after its type, for example ConfirmQuitPopupView.
		T popup = Add<T>(typeof(T).Name, prefabs);
		UILabel text = Label("Text", popup.gameObject, key, Popups);
		// Steps by two, so buttons must have an even length; an odd one reads past its end. For
		// "Rate", "OnContinueButtonClick" the loop makes a Rate button with key BUTTON_RATE that
		// calls OnContinueButtonClick on the popup.
		for (int i = 0; i < buttons.Length; i += 2)
		{
			Button(buttons[i], popup.gameObject, popup.gameObject, buttons[i + 1], "BUTTON_" + buttons[i].ToUpper(), Popups);
		}
		// The is tests also match subclasses, so every popup deriving from ConfirmHintUsePopupView
		// gets the text label.
		if (popup is ConfirmHintUsePopupView)
		{
			(popup as ConfirmHintUsePopupView).label = text;
		}
		if (popup is RateMePopupView)
		{
			(popup as RateMePopupView).bodyText = text;
		}
		if (popup is SocialSharePopupView)
		{
			(popup as SocialSharePopupView).messageLabel = text;
			// Filled only after messageLabel is set, so Fill keeps that label and creates children
			// only for the fields still empty.
			Fill(popup);
		}
		return popup;
	}

	static BuyCoinsPopupView BuyCoinsPrefab(GameObject prefabs)
	{
		// No button pairs are passed; Cancel is made separately so its transform can be kept.
		BuyCoinsPopupView popup = Popup<BuyCoinsPopupView>(prefabs, "POPUP_TITLE_BUY_COINS");
		popup.cancelButton = Button("Cancel", popup.gameObject, popup.gameObject, "CancelButtonClick", "BUTTON_CANCEL", Popups).transform;
		GameObject container = Obj("Buttons", popup.gameObject);
		popup.buttonsContainer = container.transform;
		popup.coinsButtons = new BuyCoinsButton[5];
		// Makes Pack1 to Pack5, all calling BuyCoinsPackButtonClick on the popup with the same
		// label key.
		for (int i = 0; i < 5; i++)
		{
			popup.coinsButtons[i] = CoinsButton("Pack" + (i + 1), container, popup, "BuyCoinsPackButtonClick", "LABEL_COINS_AMOUNT");
		}
		popup.freeCoinsButton = CoinsButton("FreeCoins", container, popup, "BuyCoinsPackFreeButtonClick", null);
		popup.removeAdsButton = CoinsButton("RemoveAds", container, popup, "BuyRemoveAdsButtonClick", "LABEL_REMOVE_ADS");
		popup.restorePurchasesButton = CoinsButton("Restore", container, popup, "RestorePurchasesButtonClick", null);
		// Fill comes last, so the fields set above are kept.
		return Fill(popup);
	}

	static BuyCoinsButton CoinsButton(string name, GameObject parent, PopupView popup, string function, string key)
	{
		// The pack button sends its click to the popup object; Fill creates titlelabel before Loc
		// uses it, and a null key leaves it unlocalised.
		BuyCoinsButton button = Add<BuyCoinsButton>(name, parent);
		Message(button.gameObject, popup.gameObject, function);
		Loc(Fill(button).titlelabel, key, Popups);
		return button;
	}

	static LevelView LevelPrefab(GameObject prefabs)
	{
		LevelView level = Add<LevelView>("Level", prefabs);
		// Clips of 1.5 and 0.5 seconds come out as 66150 and 22050 samples.
		level.completionSound = Clip("level_completed", 1.5f);
		level.incorrectWordSound = Clip("incorrect_word", 0.5f);

		level.imageView = Fill(Add<LevelImageView>("Image", level.gameObject, 0, 230));
		// effectPlane exists only after Fill has made it a child object.
		level.imageView.effectPlane.AddComponent<Renderer>();
		// The tile prefab sits under the prefabs holder, not under the image.
		level.imageView.tilePrefab = Obj("Tile", prefabs);
		level.imageView.tilePrefab.AddComponent<Renderer>();
		level.imageView.scaleDownSound = Clip("image_scale_down", 0.5f);

		// The word opens with the level, and its tiles with it.
		level.wordView = Add<LevelWordView>("Word", level.gameObject, 0, -20);
		level.wordView.stateOnStart = View.ViewState.Closed;
		level.wordView.wordLetterViewPrefab = Add<LevelWordLetterView>("Letter", prefabs);
		// The button is set before Fill, so Fill leaves it alone and only fills the letter's other
		// empty references.
		level.wordView.wordLetterViewPrefab.button = level.wordView.wordLetterViewPrefab.gameObject.AddComponent<UIButton>();
		level.wordView.wordLetterViewPrefab.gameObject.AddComponent<BoxCollider>();
		Fill(level.wordView.wordLetterViewPrefab);
		level.childrenViews = new View[] { level.wordView };

		level.questionBarView = Fill(Add<LevelQuestionBarView>("Question", level.gameObject, 0, 70));

		// The hint buttons are spaced 120 units apart, from -240 to 240, all at y -130.
		level.hintButtons = new[] {
			Hint(level, "ClearImage", HintType.ClearImage, "MakeImageClearerButtonClicked", -240),
			Hint(level, "RevealLetter", HintType.RevealLetter, "RevealLetterHintButtonClicked", -120),
			Hint(level, "RemoveLetter", HintType.RemoveLetter, "RemoveLetterHintButtonClicked", 0),
			Hint(level, "SkipLevel", HintType.SkipLevel, "SkipLevelHintButtonClicked", 120),
			Hint(level, "AskFriend", HintType.SocialHelp, "SocialHintButtonClicked", 240)
		};
		// Index 1 is the RevealLetter hint.
		level.hintButtons[1].attachTutorialPopupToThisButton = true;

		level.levelCompletionViewPrefab = CompletionPrefab(prefabs);
		return level;
	}

	static LevelHintButtonView Hint(LevelView level, string name, HintType type, string function, float x)
	{
		LevelHintButtonView hint = Add<LevelHintButtonView>(name, level.gameObject, x, -130);
		hint.gameObject.AddComponent<UISprite>();
		hint.hintType = type;
		// Only x above zero closes to the right: SkipLevel (120) and AskFriend (240) go Right,
		// while RemoveLetter at 0 goes Left with the two on the left.
		hint.closeDirection = x > 0 ? LevelHintButtonView.CloseDirection.Right : LevelHintButtonView.CloseDirection.Left;
		// Each hint's click goes to the level object, with a handler name per hint.
		Message(hint.gameObject, level.gameObject, function);
		return Fill(hint);
	}

	static LevelCompletionView CompletionPrefab(GameObject prefabs)
	{
		// Filling first creates the header, subheader, coins and fun fact children that the lines
		// below localise and list; child views are filled recursively.
		LevelCompletionView view = Fill(Add<LevelCompletionView>("LevelCompletion", prefabs));
		Loc(view.headerLabel, "LABEL_WELL_DONE", Game);
		Loc(view.subheaderLabel, "LABEL_CORRECT", Game);
		Label("Title", view.funFactView.gameObject, "LABEL_FUN_FACT", Game);
		Label("Label", view.wikipediaButtonView.gameObject, "BUTTON_READ_MORE", Game);
		view.coinsLabel.openAnimationSettings.delay = 0.5f;
		// The filled child is renamed, so it is found by the name Encyclopedia.
		view.wikipediaButtonView.name = "Encyclopedia";
		Message(view.wikipediaButtonView.gameObject, view.gameObject, "WikipediaButtonClick");
		view.childrenViews = new View[] { view.coinsView, view.coinsLabel, view.bonusCoinsLabel, view.totalCoinsLabel, view.funFactView, view.wikipediaButtonView };

		// coinsAndNavigationContainer was created by Fill, so the navigation buttons become
		// children of that object.
		GameObject buttons = view.coinsAndNavigationContainer.gameObject;
		Button("Continue", buttons, view.gameObject, "ContinueButtonClick", "BUTTON_CONTINUE", Game);
		Button("Facebook", buttons, view.gameObject, "FacebookButtonClick", "BUTTON_FACEBOOK", Popups);
		Button("Twitter", buttons, view.gameObject, "TwitterButtonClick", "BUTTON_TWITTER", Popups);
		Button("Email", buttons, view.gameObject, "EmailButtonClick", "BUTTON_EMAIL", Popups);
		return view;
	}

	static KeyboardView KeyboardPrefab(GameObject prefabs)
	{
		KeyboardView keyboard = Add<KeyboardView>("Keyboard", prefabs);
		UIAdvancedGrid grid = keyboard.gameObject.AddComponent<UIAdvancedGrid>();
		// Keys are laid out on a 76 by 76 grid with at most eight keys per line.
		grid.cellWidth = 76;
		grid.cellHeight = 76;
		grid.maxPerLine = 8;

		// KeyboardView finds the key view as the parent of the pressed button.
		KeyboardButtonView key = Add<KeyboardButtonView>("Key", prefabs);
		// The label is a child of the button, which is a child of the key, and has no target or
		// key; Program's key command matches this label's text and clicks the UIButton below the
		// key.
		key.label = Label("Label", Button("Button", key.gameObject, null, null, null, Game));
		keyboard.keyboardButtonViewPrefab = key;
		return keyboard;
	}

	#endregion

	#region Scene editor helpers

	/// <summary>
	/// The scene's inactive root with its UIRoot (activated when the builder is done, so that every
	/// reference is set before Awake), and the inactive prefabs holder.
	/// </summary>
	static GameObject Root(out GameObject prefabs)
	{
		// Both are made inactive, so nothing under them wakes while the builder is still setting
		// fields.
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		return root;
	}

	/// <summary>
	/// A child object at that place in its parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so the place is relative to the parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// The page defaults to the main menu page when none is given.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string key = null, LocalizationPages page = Menu)
	{
		UILabel label = Add<UILabel>(name, parent);
		Loc(label, key, page);
		return label;
	}

	static void Loc(UILabel label, string key, LocalizationPages page)
	{
		// Without a key no LocalizeLabel is added, so the label keeps whatever text is set
		// directly.
		if (key == null)
		{
			return;
		}
		LocalizeLabel localize = label.gameObject.AddComponent<LocalizeLabel>();
		localize.wordKey = key;
		localize.page = page;
	}

	/// <summary>
	/// A button object with a collider, the message it sends on click, and a label with its key.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string function, string key, LocalizationPages page)
	{
		GameObject button = Obj(name, parent);
		Message(button, target, function);
		if (key != null)
		{
			Label("Label", button, key, page);
		}
		return button;
	}

	static UIButton Message(GameObject button, GameObject target, string function)
	{
		// The collider is always added; UIButtonMessage is added only when a function is named,
		// and UIButton always comes last and is returned.
		button.AddComponent<BoxCollider>();
		if (function != null)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
		return button.AddComponent<UIButton>();
	}

	static void Link<T>(string name, GameObject parent, string address) where T : Component
	{
		UILabel label = Label(name, parent);
		label.text = address;
		label.gameObject.AddComponent<T>();
		Message(label.gameObject, label.gameObject, "OnLinkClick");
	}

	/// <summary>
	/// A sound asset of that length.
	/// </summary>
	static AudioClip Clip(string name, float seconds)
	{
		// The length in samples is seconds times 44100, truncated: 0.5 seconds gives 22050. The
		// clip is mono at 44100 Hz and not streamed.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>
	/// Fills each empty public reference to a component or object with a child object named after
	/// the field, as a scene editor would; views made so are filled in turn. Prefab fields are left
	/// to the builder.
	/// </summary>
	static T Fill<T>(T component) where T : Component
	{
		// Only public instance fields are visited, including inherited ones.
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			// Only GameObject fields and fields of Component types count as references.
			bool reference = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			// The cast makes the check use Unity's own null test. Fields ending in Prefab and
			// fields that already hold a value are skipped.
			if (!reference || field.Name.EndsWith("Prefab") || (UnityEngine.Object)field.GetValue(component) != null)
			{
				continue;
			}
			// The child is named after the field, for example buttonLabel.
			GameObject child = Obj(field.Name, component.gameObject);
			object value = child;
			if (type == typeof(Transform))
			{
				// A Transform field gets the child's own transform instead of a new component.
				value = child.transform;
			}
			else if (type != typeof(GameObject))
			{
				Component added = child.AddComponent(type);
				// Only added View components are filled in turn, so the filling goes down through
				// nested views.
				value = added is View ? Fill(added) : added;
			}
			field.SetValue(component, value);
		}
		return component;
	}

	#endregion
}
