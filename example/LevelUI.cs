/*
 * Builds the run's HUD and overlay screens as objects under two parents and keeps references to
 * them in public fields. The constructor makes them in a fixed order: score groups, countdown
 * sprites, overlays, then each screen with its buttons. Every screen is switched off once its
 * children exist. Each button gets a ButtonAction with one flag set by a lambda. Wire is then
 * called with the run's MovePlayer to hand the overlays and countdown sprites over to it.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The run's HUD and screens: score labels, ship icons, countdowns, attract label, pause, victory,
/// game-over, end-of-demo, local and online scores. Screens start hidden.
/// </summary>
public class LevelUI {
	public UILabel highScore, currentScore;
	public UISprite multiplier, countdown;
	public GameObject endlessGroup, storyGroup, powerUpPanel, whiteFlash;
	public UISprite[] shipIcons;
	public UISprite ghost, shield, time, laser, shrink, machineGun, energySphere, invulnerability, vortex, freeze;
	public GameObject attract, tutorial, demoWatermark, currentLevel;
	public GameObject pause, victory, gameOver, endOfDemo, localScores;
	public AvoidLeaderboard topScores;
	public GameObject enterName;
	public UIInput nameInput;
	public UIButton enterNameOk;

	/// <summary>
	/// ui holds the full-screen overlays (flash, pause, victory, end screens, local scores, name
	/// entry); hud holds what shows during play. Both the endless and the story groups are built
	/// either way: story only picks the CurrentLevel label's text.
	/// </summary>
	public LevelUI(GameObject ui, GameObject hud, bool story) {
		endlessGroup = Obj("EndlessUI", hud);
		highScore = Label("HighScore", endlessGroup, "0");
		storyGroup = Obj("StoryUI", hud);
		// ShipIcon1 to ShipIcon3 go into indices 0 to 2, all under the story group.
		shipIcons = new UISprite[3];
		for (int i = 0; i < 3; i++) {
			shipIcons[i] = Sprite("ShipIcon" + (i + 1), storyGroup, "shipIcon");
		}
		currentScore = Label("CurrentScore", hud, "0");
		multiplier = Sprite("Multiplier", hud, "X1sec");
		// These two keep their objects active and only switch off the sprite component, unlike the
		// overlays below, which deactivate the whole object.
		multiplier.enabled = false;
		countdown = Sprite("Countdown", hud, "3a");
		countdown.enabled = false;

		// One countdown per timed power-up.
		GameObject cds = Obj("PowerUpCountdowns", hud);
		ghost = Sprite("GhostCountdown", cds, "pu_ghostShip");
		shield = Sprite("ShieldCountdown", cds, "pu_shield");
		time = Sprite("TimeCountdown", cds, "pu_slowMotion");
		laser = Sprite("LaserCountdown", cds, "pu_laser");
		shrink = Sprite("ShrinkCountdown", cds, "pu_shrink");
		machineGun = Sprite("MachineGunCountdown", cds, "pu_machineGun");
		energySphere = Sprite("EnergySphereCountdown", cds, "pu_energySphere");
		invulnerability = Sprite("InvulnerabilityCountdown", cds, "pu_invulnerability");
		vortex = Sprite("VortexCountdown", cds, "pu_vortex");
		freeze = Sprite("FreezeCountdown", cds, "pu_freeze");
		powerUpPanel = Sprite("PowerUpTray", hud, "powerUpTray").gameObject;

		// The fourth Label argument is the language key, as EndScreen's use of it shows; the third
		// is the text shown before localization.
		attract = Label("PressStart", hud, "Press Start", "PressStart").gameObject;
		tutorial = Label("Tutorial", hud, "Touch left or right to steer", "Tutorial").gameObject;
		tutorial.SetActive(false);
		demoWatermark = Label("DemoWatermark", hud, "Demo", "Demo").gameObject;
		demoWatermark.SetActive(false);
		currentLevel = Label("CurrentLevel", hud, story ? "Story" : "Endless").gameObject;
		currentLevel.SetActive(false);
		whiteFlash = Sprite("WhiteFlash", ui, "white").gameObject;
		whiteFlash.SetActive(false);

		pause = Obj("PauseMenu", ui);
		// Arrow keys and the gamepad move between the buttons.
		Column(ActionButton("Resume", pause, "Resume", a => a.ActionUnpauseGame = true),
			// A demo run cannot be restarted from the pause menu.
			ActionButton("Restart", pause, "Restart", a => { a.ActionQuickRestartLevel = true; Add<DisableButtonIfDemo>(a.gameObject); }),
			ActionButton("Reload", pause, "Reload", a => a.ActionReloadScene = true),
			MenuButton("PauseMenuBack", pause));
		pause.SetActive(false);

		victory = Obj("VictoryScreen", ui);
		// The three stars are sprites on the victory object, each with a VictoryStar added; the
		// manager gets the stars, the score label and the next-level button.
		starsManager sm = Add<starsManager>(victory);
		sm.starSprites = new VictoryStar[3];
		for (int i = 0; i < 3; i++) {
			sm.starSprites[i] = Add<VictoryStar>(Sprite("Star" + (i + 1), victory, "star").gameObject);
		}
		sm.scoreLabel = Label("VictoryScore", victory, "0");
		// The next-level button is both the manager's reference and the first button of the row.
		sm.nextLevelButton = ActionButton("NextLevel", victory, "NextLevel", a => a.ActionNextLevel = true);
		Row(sm.nextLevelButton, ActionButton("VictoryRetry", victory, "Retry", a => a.ActionReloadScene = true),
			MenuButton("VictoryMenu", victory));
		victory.SetActive(false);

		// For example, "GameOver" yields GameOverScreen, GameOverTitle with key GameOver,
		// GameOverRetry (reloads the scene) and GameOverMenu.
		gameOver = EndScreen("GameOver", ui, "Game Over", "Retry", a => a.ActionReloadScene = true);
		endOfDemo = EndScreen("EndOfDemo", ui, "End of demo", "Buy", a => a.ActionBuyTheme = true);

		localScores = Obj("LocalScoresScreen", ui);
		// One score label, starting at "-", and one "new" sprite for each of the daily, weekly and
		// all-time periods.
		LocalScoresWindow lsw = Add<LocalScoresWindow>(localScores);
		lsw.dailyScore = Label("DailyScore", localScores, "-");
		lsw.weeklyScore = Label("WeeklyScore", localScores, "-");
		lsw.allTimeScore = Label("AllTimeScore", localScores, "-");
		lsw.newDailySprite = Sprite("NewDaily", localScores, "new");
		lsw.newWeeklySprite = Sprite("NewWeekly", localScores, "new");
		lsw.newAllTimeSprite = Sprite("NewAllTime", localScores, "new");
		// No action is attached to this button here.
		Button("GameCenterButton", localScores, "Leaderboards");
		localScores.SetActive(false);

		// Top scores shown while waiting (no Steam), and the name entry for a new top score.
		GameObject board = Obj("TopScores", hud);
		topScores = Add<AvoidLeaderboard>(board);
		// Ten rows, each with four empty labels for name, score, rank number and points.
		topScores.leaderboardRows = new AvoidLeaderboardRow[10];
		for (int i = 0; i < 10; i++) {
			GameObject row = Obj("TopScoreRow" + (i + 1), board);
			AvoidLeaderboardRow r = Add<AvoidLeaderboardRow>(row);
			r.leaderboardNamesLabel = Label("Name", row, "");
			r.leaderboardScoresLabel = Label("Score", row, "");
			r.leaderboardScoresNumbers = Label("Number", row, "");
			r.leaderboardScoresPoints = Label("Points", row, "");
			topScores.leaderboardRows[i] = r;
		}
		topScores.loadingLabel = Label("TopScoresLoading", board, "Loading", "Loading").gameObject;
		topScores.errorLabel = Label("TopScoresError", board, "No connection", "NetworkError").gameObject;

		enterName = Obj("EnterNameWindow", ui);
		Label("EnterNameTitle", enterName, "New top score", "EnterName");
		// The input and its OK button are only stored in fields; this constructor attaches no
		// action to them.
		nameInput = TextInput("NameInput", enterName, "");
		enterNameOk = Button("EnterNameOk", enterName, "OK");
		enterName.SetActive(false);
	}

	/// <summary>
	/// Makes the button, adds a ButtonAction to the button's object and lets set choose the action,
	/// then returns the button so callers can pass it to Row or Column.
	/// </summary>
	static UIButton ActionButton(string name, GameObject parent, string key, System.Action<ButtonAction> set) {
		UIButton b = Button(name, parent, key);
		set(Add<ButtonAction>(b.gameObject));
		return b;
	}

	static UIButton MenuButton(string name, GameObject parent) {
		// "menu" is the name of the menu scene in Host.sceneList.
		return ActionButton(name, parent, "Menu", a => a.ActionChangeLevel = "menu");
	}

	/// <summary>
	/// A hidden end screen NAMEScreen: its title (language key NAME), then a button doing `set` and
	/// the menu button in a row.
	/// </summary>
	static GameObject EndScreen(string name, GameObject ui, string title, string buttonKey, System.Action<ButtonAction> set) {
		// The screen's buttons are named from name and buttonKey: with "EndOfDemo" and "Buy" they
		// are EndOfDemoBuy and EndOfDemoMenu.
		GameObject screen = Obj(name + "Screen", ui);
		Label(name + "Title", screen, title, name);
		Row(ActionButton(name + buttonKey, screen, buttonKey, set), MenuButton(name + "Menu", screen));
		screen.SetActive(false);
		return screen;
	}

	/// <summary>
	/// Only the overlays and the ten countdown sprites are handed over here. The score labels, ship
	/// icons, tray, flash, top scores and name entry stay in this object's fields.
	/// </summary>
	public void Wire(MovePlayer mp) {
		mp.pauseMenu = pause;
		mp.victoryScreen = victory;
		mp.gameOverScreen = gameOver;
		mp.attractModeLabel = attract;
		mp.tutorialOverlay = tutorial;
		mp.localScoresScreen = localScores;
		mp.endOfDemoScreen = endOfDemo;
		mp.demoWatermark = demoWatermark;
		mp.currentLevelOverlay = currentLevel;
		mp.countdownSprite = countdown;
		mp.GhostCountdownSprite = ghost;
		mp.ShieldCountdownSprite = shield;
		mp.TimeCountdownSprite = time;
		mp.LaserCountdownSprite = laser;
		mp.ShrinkCountdownSprite = shrink;
		mp.MachineGunCountdownSprite = machineGun;
		mp.EnergySphereCountdownSprite = energySphere;
		mp.InvulnerabilityCountdownSprite = invulnerability;
		mp.VortexCountdownSprite = vortex;
		mp.FreezeCountdownSprite = freeze;
	}
}
