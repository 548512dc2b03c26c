using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Menu pages that lead to a run: theme choice (turntable and list), endless difficulty, story
/// levels, and the older quick-play panels.
/// </summary>
public partial class MenuScene {

	void ThemesTab() {
		GameObject panel;
		GameObject tab = Tab("TabThemes", out panel);
		ThemeChanger changer = Add<ThemeChanger>(tab);
		themeChanger = changer;
		turntable.themeNameLabel = Label("ThemeName", panel, "");

		// The turntable is turned by the arrows (clicked, or their keys while the preview is selected).
		UIButton left = Arrow("ArrowLeft", panel, KeyCode.LeftArrow, "leftPressed");
		UIButton right = Arrow("ArrowRight", panel, KeyCode.RightArrow, "rightPressed");
		UIButton preview = SpriteButton("Preview", panel, "previewFrame");
		previewArrows pa = Add<previewArrows>(preview.gameObject);
		pa.leftArrow = left;
		pa.rightArrow = right;
		pa.defaultColor = Color.white;
		pa.hoverColor = new Color(0.65f, 0.99f, 0.01f);
		pa.playMobileColor = new Color(1f, 1f, 1f, 0.5f);
		Add<ButtonStartSelected>(preview.gameObject);

		GameObject image = Obj("PreviewImage", panel, 0, 150);
		UITexture tex = Add<UITexture>(image);
		tex.mainTexture = Tex("Menu/Previews/electronic");
		Slide(image, new Vector3(0, 600, 0));
		ThemePreviewManager tpm = Add<ThemePreviewManager>(image);
		tpm.previewTexture = tex;
		tpm.arrow = Sprite("PreviewArrow", image, "arrow");
		tpm.blackBar = Sprite("PreviewBlackBar", image, "blackBar");

		UIButton restore = Button("ButtonRestore", panel, "restore");
		ButtonRestorePurchases rp = Add<ButtonRestorePurchases>(restore.gameObject);
		OnClick(restore, rp, "restorePurchases");

		// Story, or Buy with its price while the theme is locked.
		GameObject story = Label("ButtonStory", panel, "").gameObject;
		Add<ButtonBuy>(story);
		Add<ButtonChangeTab>(story).targetTab = tabLevels;
		Add<ButtonSaveThemeOrDifficulty>(story);
		Add<ButtonSetGameMode>(story).mode = CrossLevelVariables.gameMode.story;
		UIButton storyButton = MakeButton(story);
		ButtonStoryBuySwitch ssw = Add<ButtonStoryBuySwitch>(story);
		ssw.restorePurchasesButton = restore.gameObject;
		ssw.priceTag = Label("PriceTag", panel, "");
		GameObject middle = Obj("Middle", story);
		myWidgetMiddleAnchor anchor = Add<myWidgetMiddleAnchor>(middle);
		anchor.containingWidget = story.GetComponent<UILabel>();
		ssw.myMiddle = middle.transform;
		OnClick(storyButton, ssw, "doRightAction");
		this.storyButton = story;

		// Endless, or Try (a demo run) while the theme is locked.
		GameObject endless = Label("ButtonEndless", panel, "butEndless", "butEndless").gameObject;
		Add<ButtonTry>(endless).demoDifficulty = DifficultyManager.DifficultyLevel.medium;
		Add<ButtonChangeTab>(endless).targetTab = tabEndless;
		Add<ButtonSaveThemeOrDifficulty>(endless);
		Add<ButtonSetGameMode>(endless).mode = CrossLevelVariables.gameMode.endless;
		endlessButton = MakeButton(endless);
		ButtonEndlessTrySwitch esw = Add<ButtonEndlessTrySwitch>(endless);
		OnClick(endlessButton, esw, "doRightAction");
		// The turntable sets the theme as a turn ends, telling no one: Story and Endless re-read it
		// a few times a second, as they do on enable.
		ssw.InvokeRepeating("checkLocked", 0.1f, 0.1f);
		esw.InvokeRepeating("checkLocked", 0.1f, 0.1f);

		UIButton info = TabButton("ButtonInfo", panel, "info", tabInfo);
		GameObject divider = Sprite("Divider", panel, "divider").gameObject;
		RepositionX rx = Add<RepositionX>(divider);
		rx.left = endless;
		rx.right = story;

		UIButton season = Button("ButtonSeasonPass", panel, "seasonPass");
		ButtonBuySeasonPass bsp = Add<ButtonBuySeasonPass>(season.gameObject);
		bsp.restorePurchasesButton = rp;
		OnClick(season, bsp, "buySeasonPass");
		GameObject lockNotice = Label("LockNotice", panel, "themeLocked", "themeLocked").gameObject;
		// The store's price of the theme shown when the page first opens.
		AddPriceToString price = Add<AddPriceToString>(Label("BuyInfo", panel, "").gameObject);
		price.localizeKey = "buyPrice";
		price.errorLocalizeKey = "storeError";

		// The list of themes: picks one, shows its picture and what it offers.
		GameObject list = Obj("ThemeList", panel, -500, 0);
		List<GameObject> vertical = new List<GameObject>();
		List<Component> column = new List<Component>();
		foreach (string theme in Host.themes) {
			UIButton b = Button("Theme_" + theme, list, theme);
			themeMenu tmenu = Add<themeMenu>(b.gameObject);
			tmenu.themeName = theme;
			tmenu.enableEndless = true;
			tmenu.enableStory = true;
			tmenu.enabledDifficulties = new bool[] { true, true, true, true };
			OnClick(b, changer, "setTheme", theme);
			OnClick(b, Add<ButtonSaveThemeOrDifficulty>(b.gameObject), "saveTheme");
			OnClick(b, tpm, "changeTexture", Tex("Menu/Previews/" + theme));
			vertical.Add(b.gameObject);
			column.Add(b);
		}
		UIButton back = BackButton("ButtonThemesBack", tab, panel, tabMain);
		OnClick(back, turntable, "setIdle");
		vertical.Add(back.gameObject);
		column.Add(back);
		Column(column.ToArray());

		Row(storyButton, endlessButton, info);
		Keys(preview).selectOnDown = Keys(endlessButton);
		foreach (UIButton b in new UIButton[] { storyButton, endlessButton, info }) {
			Keys(b).selectOnUp = Keys(preview);
		}

		// Made after the buttons it reads in Awake and OnEnable.
		themeKeys = Add<themeSelectKeyboardControl>(Obj("ThemeKeys", tab));
		foreach (GameObject b in vertical) {
			if (b != back.gameObject) {
				UIButton ub = b.GetComponent<UIButton>();
				OnClick(ub, themeKeys, "setVerticalButton", b);
				OnClick(ub, themeKeys, "refreshHorizontalEnabled");
			}
		}
		themeKeys.horizontalButtons = new GameObject[] { story, endless, info.gameObject };
		themeKeys.verticalButtons = vertical.ToArray();
		themeKeys.backIndex = vertical.Count - 1;
		themeKeys.backDisable = new GameObject[] { left.gameObject, right.gameObject };
		themeKeys.lockNotificationObjects = new GameObject[] { lockNotice };
		SetThemeKeys(playButton);
	}

	/// <summary>
	/// Coming to the theme page, the list starts on its first theme, with the choices it allows.
	/// The run's Menu button opens the endless or levels page without passing here, so their back
	/// buttons set the keys too.
	/// </summary>
	void SetThemeKeys(UIButton b) {
		OnClick(b, themeKeys, "setVerticalButton", themeKeys.verticalButtons[0]);
		OnClick(b, themeKeys, "refreshHorizontalEnabled");
	}

	UIButton Arrow(string name, GameObject parent, KeyCode key, string method) {
		UIButton b = SpriteButton(name, parent, "arrow");
		myKeyBinding kb = Add<myKeyBinding>(b.gameObject);
		kb.keyCodes = new List<KeyCode> { key };
		OnClick(b, turntable, method);
		Add<arrowRecolor>(b.gameObject);
		return b;
	}

	void EndlessTab() {
		GameObject panel;
		GameObject tab = Tab("TabEndless", out panel);
		ModeTitle("EndlessTitle", panel);
		InputHint("EndlessHint", panel);

		// Each difficulty unlocked for the theme starts the run at once.
		difficultyRow = Obj("DifficultyRow", panel);
		GameObject[] row = new GameObject[difficulties.Length];
		UIButton[] buttons = new UIButton[difficulties.Length];
		for (int i = 0; i < difficulties.Length; i++) {
			GameObject go = Label("Difficulty_" + difficulties[i], difficultyRow, difficulties[i], difficulties[i]).gameObject;
			buttonSetDifficulty d = Add<buttonSetDifficulty>(go);
			d.difficulty = (DifficultyManager.DifficultyLevel)i;
			d.loadLevel = true;
			ButtonSaveThemeOrDifficulty save = Add<ButtonSaveThemeOrDifficulty>(go);
			buttons[i] = MakeButton(go);
			OnClick(buttons[i], save, "saveDifficulty");
			row[i] = go;
		}
		Row(buttons);
		Add<ButtonStartSelected>(row[1]);
		UIButton back = BackButton("ButtonEndlessBack", tab, panel, tabThemes);
		OnClick(back, turntable, "setPreview");
		foreach (UIButton b in buttons) {
			Keys(b).selectOnDown = Keys(back);
		}
		Keys(back).selectOnUp = Keys(buttons[1]);

		difficultyKeys = Add<difficultySelectKeyboardControl>(Obj("DifficultyKeys", tab));
		difficultyKeys.horizontalButtons = row;
		difficultyKeys.verticalButtons = new GameObject[] { difficultyRow, back.gameObject };
		difficultyKeys.backIndex = 1;
		difficultyKeys.startingHorizontal = 1;
		difficultyKeys.backDisable = new GameObject[] { Sprite("DifficultyHighlight", panel, "highlight").gameObject };
		// Coming from the theme page, or opened by the run's Menu button, the keys start on the
		// difficulty row.
		OnClick(endlessButton, difficultyKeys, "setVerticalButton", difficultyRow);
		difficultyKeys.setVerticalButton(difficultyRow);
		SetThemeKeys(back);
	}

	/// <summary>
	/// A page title that says Endless or Levels after the chosen mode.
	/// </summary>
	void ModeTitle(string name, GameObject parent) {
		UILabel l = Label(name, parent, "", "endlessTitle");
		SetLocalizationKeyByGameMode m = Add<SetLocalizationKeyByGameMode>(l.gameObject);
		m.endlessKey = "endlessTitle";
		m.levelsKey = "levelsTitle";
	}

	/// <summary>
	/// A hint that names the keys, buttons or touches of the input in use.
	/// </summary>
	void InputHint(string name, GameObject parent) {
		UILabel l = Label(name, parent, "", "hintKeyboard");
		SetLocalizationKeyByInputType t = Add<SetLocalizationKeyByInputType>(l.gameObject);
		t.keyboardKey = "hintKeyboard";
		t.joypadKey = "hintJoypad";
		t.touchKey = "hintTouch";
		t.samsungKey = "hintGamepad";
	}

	void LevelsTab() {
		GameObject panel;
		GameObject tab = Tab("TabLevels", out panel);
		ModeTitle("LevelsTitle", panel);
		GameObject arrow = Sprite("LevelSetArrow", panel, "arrow").gameObject;

		// The level grid: ten levels in two rows, locked ones with a padlock, stars as saved.
		const int levels = 10, perRow = 5;
		GameObject grid = Obj("LevelGrid", panel, 200, 0);
		Add<levelButtonsSetUp>(grid);
		UIButton[] lb = new UIButton[levels];
		for (int i = 0; i < levels; i++) {
			lb[i] = SpriteButton("Level_" + i, grid, "levelButton");
			lb[i].transform.localPosition = new Vector3((i % perRow) * 120, -(i / perRow) * 140, 0);
			GameObject go = lb[i].gameObject;
			UILabel number = Label("Number", go, (i + 1).ToString());
			levelSelectButton ls = Add<levelSelectButton>(go);
			ls.levelNumber = i;
			ls.stars = new UISprite[3];
			for (int s = 0; s < 3; s++) {
				ls.stars[s] = Sprite("Star_" + s, go, "star");
			}
			ls.padlock = Sprite("Padlock", go, "padlock").gameObject;
			ls.emptyStarColor = new Color(0.3f, 0.3f, 0.3f);
			ls.fullStarColor = new Color(1f, 0.85f, 0.1f);
			ls.platinumStarColor = new Color(0.9f, 0.95f, 1f);
			storyLevelSelectButton sl = Add<storyLevelSelectButton>(go);
			sl.levelNumber = i;
			sl.buttonLabel = number;
			sl.isBoss = i == levels - 1;
			Add<levelButton>(go).isBoss = i == levels - 1;
			OnClick(lb[i], ls, "startLevel");
		}
		for (int i = 0; i < levels; i++) {
			myUIButtonKeys k = Keys(lb[i]);
			int c = i % perRow;
			if (c > 0) k.selectOnLeft = Keys(lb[i - 1]);
			if (c < perRow - 1 && i + 1 < levels) k.selectOnRight = Keys(lb[i + 1]);
			if (i >= perRow) k.selectOnUp = Keys(lb[i - perRow]);
			if (i + perRow < levels) k.selectOnDown = Keys(lb[i + perRow]);
		}

		// The difficulties of the story, each showing the grid for it.
		List<Component> column = new List<Component>();
		GameObject[] sets = new GameObject[difficulties.Length];
		for (int d = 0; d < difficulties.Length; d++) {
			UIButton b = Button("LevelSet_" + difficulties[d], panel, difficulties[d]);
			b.transform.localPosition = new Vector3(-400, 150 - d * 80, 0);
			Keys(b);
			ButtonSelectLevelSet s = Add<ButtonSelectLevelSet>(b.gameObject);
			s.arrow = arrow.transform;
			s.selectOnEnter = lb[0].gameObject;
			s.arrowOffset = 0;
			s.levels = grid;
			s.difficulty = (DifficultyManager.DifficultyLevel)d;
			OnClick(b, s, "selectOption");
			sets[d] = b.gameObject;
			column.Add(b);
			Keys(b).selectOnRight = Keys(lb[0]);
		}
		UIButton back = BackButton("ButtonLevelsBack", tab, panel, tabThemes);
		OnClick(back, turntable, "setPreview");
		SetThemeKeys(back);
		column.Add(back);
		Column(column.ToArray());
		Keys(lb[0]).selectOnLeft = Keys(sets[0].GetComponent<UIButton>());

		storyLevelSelectKeyBoardControl kc = Add<storyLevelSelectKeyBoardControl>(Obj("LevelKeys", tab));
		kc.difficultyButtons = sets;
		kc.buttonKeys = Keys(lb[0]);
	}

	/// <summary>
	/// The older menu: theme popup and mode buttons, then a difficulty panel with Start, switched by
	/// mainMenuTabManager.
	/// </summary>
	void QuickPlayTab() {
		GameObject panel;
		GameObject tab = Tab("TabQuickPlay", out panel);
		GameObject mode = Obj("QuickMode", panel);
		GameObject diff = Obj("QuickDifficulty", panel);

		UIButton start = Button("QuickStart", diff, "start");
		OnClick(start, Add<ButtonStart>(start.gameObject), "Begin");
		UIButton[] d = new UIButton[difficulties.Length];
		for (int i = 0; i < difficulties.Length; i++) {
			d[i] = Button("QuickDifficulty_" + difficulties[i], diff, difficulties[i]);
			difficultySelectButton ds = Add<difficultySelectButton>(d[i].gameObject);
			ds.difficulty = (DifficultyManager.DifficultyLevel)i;
			ds.selectOnClick = Keys(start);
		}
		UIButton dback = Button("QuickDifficultyBack", diff, "back");
		mainMenuTabInfo toMode = Add<mainMenuTabInfo>(dback.gameObject);
		toMode.myID = 1;
		toMode.targetID = 0;
		List<Component> dcol = new List<Component>(d);
		dcol.Add(start);
		dcol.Add(dback);
		Column(dcol.ToArray());

		themesMenuManager tm = Add<themesMenuManager>(mode);
		UIPopupList popup = Popup("QuickThemePopup", mode);
		popup.eventReceiver = mode;
		tm.ThemePopUpList = popup;
		tm.difficultyButtons = d;
		tm.EndlessButton = ModeButton("QuickEndless", mode, "butEndless", CrossLevelVariables.gameMode.endless, d);
		tm.StoryButton = ModeButton("QuickStory", mode, "butStory", CrossLevelVariables.gameMode.story, d);
		UIButton back = BackButton("QuickBack", tab, mode, tabMain);
		Column(popup, tm.EndlessButton, tm.StoryButton, back);

		quickTabs.panels = new UITweener[] { Slide(mode, new Vector3(0, 800, 0)), Slide(diff, new Vector3(0, -800, 0)) };
		quickTabs.startingButtons = new GameObject[] { tm.EndlessButton.gameObject, d[1].gameObject };
		diff.SetActive(false);
	}

	UIButton ModeButton(string name, GameObject parent, string key, CrossLevelVariables.gameMode m, UIButton[] difficultyButtons) {
		UIButton b = Button(name, parent, key);
		modeSelectButton ms = Add<modeSelectButton>(b.gameObject);
		ms.mode = m;
		ms.difficultyButtons = difficultyButtons;
		ms.selectOnClick = Keys(difficultyButtons[1]);
		ButtonSetGameMode sm = Add<ButtonSetGameMode>(b.gameObject);
		sm.mode = m;
		OnClick(b, sm, "setGameMode");
		mainMenuTabInfo ti = Add<mainMenuTabInfo>(b.gameObject);
		ti.myID = 0;
		ti.targetID = 1;
		return b;
	}
}
