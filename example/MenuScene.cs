using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The main menu: tabs (TabManager pages, in menuPages order, then ships, leaderboards, exit
/// confirmation, quick play and extras), the background camera, the theme turntable and the menu's
/// managers. The pages are built in the Menu*.cs parts of this class.
/// </summary>
public partial class MenuScene {

	// Tab indexes: menuPages first (the order the game uses), then this scene's own tabs.
	public const int tabMain = 0, tabThemes = 1, tabEndless = 2, tabLevels = 3, tabOptions = 4, tabCredits = 5,
		tabInfo = 6, tabShips = 7, tabLeaderboards = 8, tabConfirmExit = 9, tabQuickPlay = 10, tabExtras = 11;

	Host host;
	GameObject root;
	Camera uiCamera;
	Camera backgroundCamera;
	rotatingPreview turntable;
	AudioSource music;
	AudioSource sfx;
	mainMenuTabManager quickTabs;
	menuNavigationManager extrasPages;
	keyboardNotifier notifier;
	List<TabData> tabs = new List<TabData>();
	// Buttons other pages wire to, set as their page is built.
	UIButton playButton;
	GameObject storyButton;
	UIButton endlessButton;
	ThemeChanger themeChanger;
	themeSelectKeyboardControl themeKeys;
	difficultySelectKeyboardControl difficultyKeys;
	GameObject difficultyRow;

	public static void Build(Host host) {
		new MenuScene().Make(host);
	}

	void Make(Host h) {
		host = h;
		Persistent(host);
		Managers();

		root = UIRootObj(out uiCamera);
		Add<TakeScreenshot>(uiCamera.gameObject);
		Background();

		MainTab();
		ThemesTab();
		EndlessTab();
		LevelsTab();
		OptionsTab();
		CreditsTab();
		InfoTab();
		ShipsTab();
		LeaderboardsTab();
		ConfirmExitTab();
		QuickPlayTab();
		ExtrasTab();

		notifier.objectsToNotify = new GameObject[] { themeKeys.gameObject, difficultyKeys.gameObject };
		notifier.onlyReturn = new GameObject[0];

		// Made last, so the pages' own Start has run when it closes them and opens the entry page.
		TabManager tm = Add<TabManager>(Obj("TabManager"));
		tm.menuTabs = tabs.ToArray();
		tm.backgroundCamera = backgroundCamera.GetComponent<backgroundCameraTweenManager>();
	}

	/// <summary>
	/// Singletons the pages call in their Awake and OnEnable: made before them.
	/// </summary>
	void Managers() {
		GameObject m = Obj("MenuManagers");
		Add<DisableButtons>(m);
		keyboardControlImprove k = Add<keyboardControlImprove>(m);
		k.defaultColor = Color.white;
		k.keyboardSelectColor = new Color(0.65f, 0.99f, 0.01f);
		k.mouseHoverColor = new Color(0.9f, 0.9f, 0.6f);
		k.defaultSelectionSound = Clip("Menu/select");
		quickTabs = Add<mainMenuTabManager>(m);
		extrasPages = Add<menuNavigationManager>(m);
		notifier = Add<keyboardNotifier>(m);
		Add<UserPrefsDataManager>(m);
		Add<TestLanguage>(m);
		Add<SetTargetFramerate>(m);
		Add<PlayerPrefsLog>(m);
		forceUnlock fu = Add<forceUnlock>(m);
		fu.themes = Host.themes;
		fu.unlockTheme = true;

		GameObject audio = Obj("MenuMusic");
		music = Audio(audio, Clip("Menu/music"), true);
		Add<VolumeLoad>(audio).target = VolumeLoad.SoundType.music;
		GameObject fx = Obj("MenuSfx");
		sfx = Audio(fx, Clip("Menu/select"));
		Add<VolumeLoad>(fx).target = VolumeLoad.SoundType.sfx;
	}

	/// <summary>
	/// The 3D background: camera gliding between the tabs' views, the torus and circles, the
	/// turntable with the themes, and a full-screen backdrop texture.
	/// </summary>
	void Background() {
		GameObject camGo = Obj("BackgroundCamera");
		backgroundCamera = Add<Camera>(camGo);
		backgroundCamera.cullingMask = 1;
		Add<TweenPosition>(camGo).enabled = false;
		Add<TweenRotation>(camGo).enabled = false;
		Add<backgroundCameraTweenManager>(camGo);

		FixCameraAspectRatio fix = Add<FixCameraAspectRatio>(Obj("AspectRatio"));
		fix.camerasToAdjust = new Camera[] { uiCamera, backgroundCamera };
		fix.NGUIRoot = root.GetComponent<UIRoot>();
		fix.scriptsToNotify = new MonoBehaviour[0];

		Material torus = Mat("Toroide");
		Material circles = Mat("Cerchi");
		Material tunnel = Mat("MenuTunnel");
		GameObject scenery = Obj("MenuScenery");
		mainMenuMaterialSetUp ms = Add<mainMenuMaterialSetUp>(scenery);
		ms.toroideMaterial = torus;
		ms.color = new Color(0.2f, 0.6f, 1f);
		ms.cerchiMaterials = new Material[] { circles };
		ms.textureCerchi = Tex("Menu/circles");
		ms.otherMaterialsToRestore = new Material[] { tunnel };
		Add<rotateMenu>(scenery);
		SetShaderMode shader = Add<SetShaderMode>(scenery);
		shader.materials = new Material[] { torus, tunnel };
		GameObject ring = Obj("Ring", scenery);
		Add<MeshFilter>(ring);
		Add<MeshRenderer>(ring).sharedMaterial = torus;
		SetMaterialSimple simple = Add<SetMaterialSimple>(ring);
		simple.standardMaterial = torus;
		simple.simpleMaterial = Mat("ToroideSimple");

		GameObject backdrop = Obj("Backdrop");
		GUITexture gt = Add<GUITexture>(backdrop);
		gt.texture = Tex("Menu/backdrop");
		gt.pixelInset = new Rect(0, 0, 960, 540);
		Add<resizeTexture>(backdrop);

		GameObject table = Obj("Turntable");
		table.transform.position = new Vector3(0, -1, 6);
		Add<TweenPosition>(table).enabled = false;
		Add<TweenRotation>(table).enabled = false;
		turntable = Add<rotatingPreview>(table);
		turntable.rotationVector = new Vector3(0, 20, 0);
		turntable.previewPosition = new Vector3(0, 0, 5);
		turntable.hiddenPosition = new Vector3(0, -10, 5);
		turntable.transitionDuration = 0.5f;
		turntable.rotationDuration = 0.5f;
		turntable.idleFrom = new Vector3(0, -1, 6);
		turntable.idleTo = new Vector3(0, -0.8f, 6);
		turntable.idleDuration = 2f;
		turntable.numberOfThemes = Host.themes.Length;
		turntable.currentTheme = 0;
		turntable.currentState = rotatingPreview.state.idle;
		for (int i = 0; i < Host.themes.Length; i++) {
			GameObject model = Obj("Model_" + Host.themes[i], table);
			model.transform.localRotation = Quaternion.Euler(0, -90 * i, 0);
			Add<MeshFilter>(model);
			Add<MeshRenderer>(model).sharedMaterial = Mat("Preview_" + Host.themes[i]);
		}
	}

	/// <summary>
	/// A tab: its object, its TabData and the panel that slides in from the left. The camera looks
	/// at a view of its own per tab.
	/// </summary>
	GameObject Tab(string name, out GameObject panel) {
		GameObject tab = Obj(name, root);
		panel = Obj("Panel", tab);
		TabData td = Add<TabData>(tab);
		td.movingPanels = new TweenPosition[] { Slide(panel, new Vector3(-1600, 0, 0)) };
		td.cameraPosition = new Vector3(tabs.Count * 2f, 1, -10);
		td.cameraRotation = new Vector3(0, tabs.Count * 15f, 0);
		tabs.Add(td);
		return tab;
	}

	/// <summary>
	/// A button that switches to another tab.
	/// </summary>
	UIButton TabButton(string name, GameObject parent, string key, int target) {
		UIButton b = Button(name, parent, key);
		ButtonChangeTab c = Add<ButtonChangeTab>(b.gameObject);
		c.targetTab = target;
		OnClick(b, c, "changeTab");
		return b;
	}

	/// <summary>
	/// The page's back button, also clicked by Escape.
	/// </summary>
	UIButton BackButton(string name, GameObject tab, GameObject panel, int target) {
		UIButton b = TabButton(name, panel, "back", target);
		ActivateButtonWithKey esc = Add<ActivateButtonWithKey>(tab);
		esc.target = b;
		esc.key = KeyCode.Escape;
		return b;
	}

	void MainTab() {
		GameObject panel;
		GameObject tab = Tab("TabMain", out panel);
		playButton = TabButton("ButtonPlay", panel, "play", tabThemes);
		OnClick(playButton, turntable, "setPreview");
		Add<ButtonStartSelected>(playButton.gameObject);
		UIButton quick = TabButton("ButtonQuickPlay", panel, "quickPlay", tabQuickPlay);
		UIButton ships = TabButton("ButtonShips", panel, "ships", tabShips);
		OnClick(ships, turntable, "hide");
		UIButton boards = TabButton("ButtonLeaderboards", panel, "leaderboards", tabLeaderboards);
		UIButton options = TabButton("ButtonOptions", panel, "options", tabOptions);
		UIButton credits = TabButton("ButtonCredits", panel, "credits", tabCredits);
		UIButton extras = TabButton("ButtonExtras", panel, "extras", tabExtras);
		UIButton site = Button("ButtonWebsite", panel, "website");
		ButtonOpenURL url = Add<ButtonOpenURL>(site.gameObject);
		url.URLToOpen = "https://example.org/";
		OnClick(site, url, "openURL");
		UIButton quit = Button("ButtonQuit", panel, "quit");
		Add<ButtonQuit>(quit.gameObject).confirmTabIndex = tabConfirmExit;
		Column(playButton, quick, ships, boards, options, credits, extras, site, quit);

		// The version sits at the right edge of the screen whatever its width.
		GameObject corner = Obj("RightCorner", panel);
		Add<myRightAnchor>(corner);
		Add<LabelSetVersion>(Label("VersionLabel", corner, "").gameObject);
	}

	void CreditsTab() {
		GameObject panel;
		GameObject tab = Tab("TabCredits", out panel);
		GameObject publishing = Obj("PublishingRoot", panel, -300, 0);
		Label("PublishingText", publishing, "publishing", "publishing");
		GameObject thanks = Obj("ThanksRoot", panel, 300, 0);
		UILabel text = Label("CreditsText", thanks, "Thanks for playing!");
		SwitchPCLabelText pc = Add<SwitchPCLabelText>(text.gameObject);
		pc.PCText = "Made with care. Thanks for playing on PC!";
		pc.publishingRoot = publishing;
		pc.thanksRoot = thanks;
		Add<DestroyIfMobile>(Label("DesktopNote", panel, "desktopNote", "desktopNote").gameObject).ifMobile = true;
		UIButton rate = Button("ButtonRate", panel, "rate");
		Add<DestoryIfIOS>(rate.gameObject).ifIOS = true;
		ButtonOpenURL url = Add<ButtonOpenURL>(rate.gameObject);
		url.URLToOpen = "https://example.org/rate";
		url.URL_Android = "https://example.org/android";
		OnClick(rate, url, "openURL");
		UIButton back = BackButton("ButtonCreditsBack", tab, panel, tabMain);
		Column(rate, back);
		Add<ButtonStartSelected>(back.gameObject);
	}

	void InfoTab() {
		GameObject panel;
		GameObject tab = Tab("TabInfo", out panel);
		instructionsSwitch sw = Add<instructionsSwitch>(tab);
		sw.instructionsPages = new GameObject[Host.themes.Length];
		for (int i = 0; i < Host.themes.Length; i++) {
			sw.instructionsPages[i] = Label("Instructions_" + Host.themes[i], panel, "", "instructions_" + Host.themes[i]).gameObject;
		}
		// A and S play this panel's slide and the whole tab's, to try the tweens.
		GameObject tester = Obj("TweenTesterPanel", panel, 0, -250);
		Label("TweenTesterLabel", tester, "tweenTest", "tweenTest");
		Slide(tester, new Vector3(0, -600, 0));
		Add<TweenTester>(tester).tD = tab.GetComponent<TabData>();
		UIButton back = BackButton("ButtonInfoBack", tab, panel, tabThemes);
		Add<ButtonStartSelected>(back.gameObject);
	}

	void ConfirmExitTab() {
		GameObject panel;
		GameObject tab = Tab("TabConfirmExit", out panel);
		Label("ConfirmExitText", panel, "quitConfirm", "quitConfirm");
		UIButton yes = Button("ButtonConfirmExit", panel, "yes");
		Add<ButtonConfirmExit>(yes.gameObject);
		UIButton no = BackButton("ButtonCancelExit", tab, panel, tabMain);
		Row(yes, no);
		Add<ButtonStartSelected>(no.gameObject);
	}
}
