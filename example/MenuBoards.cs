/*
 * Builds two MenuScene tabs. The leaderboards tab makes ten rows for an AvoidLeaderboard and
 * arrows that switch boards. It also makes a LeaderboardsManager that reads the host's high-score
 * server and shows one object set on desktop and another on mobile. Its theme popup, difficulty
 * popup and difficulty buttons each make the manager refresh, and a coroutine on notifier puts the
 * saved play theme back when the tab closes. The extras tab holds four test buttons, each
 * switching on a hidden test object, and a login page. Its two pages and their first buttons are
 * handed to extrasPages by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Menu pages for scores and extras: the leaderboard screen (high-score server or Steam rows, local
/// bests on mobile) and the extras (achievement, services and rating tests, login).
/// </summary>
public partial class MenuScene {

	void LeaderboardsTab() {
		GameObject panel;
		// Tab returns the tab object and hands back, through panel, the object the page content
		// goes under.
		GameObject tab = Tab("TabLeaderboards", out panel);

		GameObject board = Obj("Board", panel);
		AvoidLeaderboard al = Add<AvoidLeaderboard>(board);
		al.loadingLabel = Label("LoadingLabel", board, "loading", "loading").gameObject;
		al.errorLabel = Label("ErrorLabel", board, "networkError", "networkError").gameObject;
		al.leaderboardRows = new AvoidLeaderboardRow[10];
		for (int i = 0; i < al.leaderboardRows.Length; i++) {
			// Rows step down 40 units from y = 200: row 0 is at 200 and row 9 at -160.
			GameObject r = Obj("Row_" + i, board, 0, 200 - i * 40);
			AvoidLeaderboardRow row = Add<AvoidLeaderboardRow>(r);
			row.leaderboardScoresNumbers = Label("Number", r, "");
			row.leaderboardNamesLabel = Label("Name", r, "");
			row.leaderboardScoresLabel = Label("Score", r, "");
			row.leaderboardScoresPoints = Label("Points", r, "points", "points");
			al.leaderboardRows[i] = row;
		}

		UILabel typeLabel = Label("TypeLabel", panel, "", "always");
		UIButton left = SpriteButton("LbArrowLeft", panel, "arrow");
		leaderboardSwitchArrow la = Add<leaderboardSwitchArrow>(left.gameObject);
		la.dir = leaderboardSwitchArrow.direction.left;
		// Both arrows call switchLeaderboard on their own leaderboardSwitchArrow; only dir tells
		// them apart.
		OnClick(left, la, "switchLeaderboard");
		UIButton right = SpriteButton("LbArrowRight", panel, "arrow");
		leaderboardSwitchArrow ra = Add<leaderboardSwitchArrow>(right.gameObject);
		ra.dir = leaderboardSwitchArrow.direction.right;
		OnClick(right, ra, "switchLeaderboard");

		GameObject local = Obj("LocalBests", panel);
		LeaderboardsManager lm = Add<LeaderboardsManager>(Obj("Leaderboards", panel));
		// The server's base URL ends in a slash, so this yields its scores path.
		lm.highscoreURL = host.scoreServerUrl + "scores";
		lm.leaderboardScript = al;
		lm.HighScoreTypeLabel = typeLabel.GetComponent<UILocalize>();
		lm.localScoreLabel = Label("LocalScore", panel, "0");
		lm.themeAndDifficultyLabel = Label("ThemeDifficulty", panel, "");
		lm.numOfHiScoresToShow = 10;
		lm.allTimeScoreLabel = Label("AllTimeBest", local, "0");
		lm.weeklyScoreLabel = Label("WeeklyBest", local, "0");
		lm.dailyScoreLabel = Label("DailyBest", local, "0");
		// The board, type label and arrows form the desktop set; the local bests are the mobile
		// set.
		lm.desktopStaticObjects = new GameObject[] { board, typeLabel.gameObject, left.gameObject, right.gameObject };
		lm.mobileStaticObjects = new GameObject[] { local };

		// The theme popup sets the theme, then the board follows it; the theme saved for play
		// comes back when the page closes.
		UIPopupList themes = Popup("LbThemePopup", panel);
		Add<LeaderboardsThemePopUp>(themes.gameObject).leaderboards = lm;
		themes.onChange.Add(new EventDelegate(themeChanger, "setTheme"));
		themes.onChange.Add(new EventDelegate(lm, "refresh"));
		// The coroutine runs on notifier, not on the tab, so it keeps running while the tab is
		// hidden.
		notifier.StartCoroutine(SavedThemeAfter(tab));
		UIPopupList diffs = Popup("LbDifficultyPopup", panel);
		Add<LeaderboardsDifficultyPopUp>(diffs.gameObject).leaderboards = lm;
		// The difficulty buttons set the difficulty, then the board follows it.
		GameObject row4 = Obj("LbDifficulties", panel, 0, -250);
		List<UIButton> buttons = new List<UIButton>();
		// Button i gets the DifficultyLevel whose value is i, so difficulties must list its names
		// in the enum's order.
		for (int i = 0; i < difficulties.Length; i++) {
			GameObject go = Label("LbDifficulty_" + difficulties[i], row4, difficulties[i], difficulties[i]).gameObject;
			buttonSetDifficulty d = Add<buttonSetDifficulty>(go);
			d.difficulty = (DifficultyManager.DifficultyLevel)i;
			d.loadLevel = false;
			UIButton b = MakeButton(go);
			OnClick(b, lm, "refresh");
			buttons.Add(b);
		}
		Row(buttons.ToArray());
		UIButton back = BackButton("ButtonLeaderboardsBack", tab, panel, tabMain);
		Row(left, right);
		// The column takes buttons[1], so at least two difficulties are needed; the right arrow
		// starts selected.
		Column(right, buttons[1], back);
		Add<ButtonStartSelected>(right.gameObject);
	}

	/// <summary>
	/// Checks once per frame and remembers whether the tab was active on the last frame. If the tab
	/// is active for two frames and then inactive, the theme saved under "lastTheme" is restored on
	/// that third frame. A tab that was never active triggers nothing, and the loop never ends on
	/// its own.
	/// </summary>
	IEnumerator SavedThemeAfter(GameObject tab) {
		bool shown = false;
		while (true) {
			yield return null;
			if (shown && !tab.activeSelf) {
				themeChanger.setTheme(PlayerPrefs.GetString("lastTheme"));
			}
			shown = tab.activeSelf;
		}
	}

	void ExtrasTab() {
		GameObject panel;
		GameObject tab = Tab("TabExtras", out panel);
		GameObject main = Obj("ExtrasMain", panel);
		GameObject login = Obj("ExtrasLogin", panel);

		UIButton ach = TestButton("ButtonTestAchievements", main, tab, "AchievementsTest", "testAchievements");
		UIButton relock = TestButton("ButtonRelockAchievements", main, tab, "AchievementsRelock", "relockAchievements");
		UIButton services = TestButton("ButtonTestServices", main, tab, "ServicesTest", "testServices");
		UIButton rating = TestButton("ButtonTestRating", main, tab, "RatingTest", "testRating");
		UIButton toLogin = Button("ButtonLogin", main, "login");
		// Index 1 of extrasPages.menus is the login page; the login page's back button uses 0 for
		// the main page.
		Add<menuNavigatorNext>(toLogin.gameObject).nextMenuIndex = 1;
		UIButton back = BackButton("ButtonExtrasBack", tab, main, tabMain);
		Column(ach, relock, services, rating, toLogin, back);
		Add<ButtonStartSelected>(ach.gameObject);

		// The login window moves up while the on-screen keyboard shows.
		GameObject window = Obj("LoginWindow", login);
		// While the on-screen keyboard shows, the window moves to (0, 200, 0).
		Add<MoveWindowIfOnScreenKeyboard>(window).position = new Vector3(0, 200, 0);
		UIInput input = TextInput("NameInput", window, "");
		loginFromUIInput lf = Add<loginFromUIInput>(input.gameObject);
		lf.inputField = input;
		// The input is its own receiver for Return.
		Add<InputReturn>(input.gameObject).receiver = input.gameObject;
		textBoxHint hint = Add<textBoxHint>(input.gameObject);
		hint.labelToWrite = Label("NameHint", window, "enterName", "enterName").gameObject;
		// The hint reads the input's own label to decide whether to write the enterName text.
		hint.labeltoCheck = input.label;
		UIButton ok = Button("ButtonDoLogin", window, "ok", lf, "doLogin");
		UIButton loginBack = Button("ButtonLoginBack", window, "back");
		Add<menuNavigatorNext>(loginBack.gameObject).nextMenuIndex = 0;
		Column(input, ok, loginBack);
		// Only the main page is visible at first.
		login.SetActive(false);

		// Parallel by index: page 0 starts with the achievements button selected and page 1 with
		// the name input.
		extrasPages.menus = new GameObject[] { main, login };
		extrasPages.startingButtons = new GameObject[] { ach.gameObject, input.gameObject };
	}

	/// <summary>
	/// A button that turns on a hidden test object, whose component does its test on Start.
	/// </summary>
	UIButton TestButton(string name, GameObject parent, GameObject tab, string testName, string key) {
		// The test object sits under the tab, not under the page. A relock test is a
		// testAchievements with lockInstead set, and a test name not listed here gets only the
		// toggleEnabled component.
		GameObject test = Obj(testName, tab);
		switch (testName) {
		case "AchievementsTest":
			Add<testAchievements>(test).themesToTest = Host.themes;
			break;
		case "AchievementsRelock":
			testAchievements t = Add<testAchievements>(test);
			t.themesToTest = Host.themes;
			t.lockInstead = true;
			break;
		case "ServicesTest":
			Add<testServicesScript>(test);
			break;
		case "RatingTest":
			Add<testRatingPopup>(test);
			break;
		}
		toggleEnabled te = Add<toggleEnabled>(test);
		test.SetActive(false);
		// The button calls setTrue on the toggleEnabled component, which is added after the test
		// component.
		return Button(name, parent, key, te, "setTrue");
	}
}
