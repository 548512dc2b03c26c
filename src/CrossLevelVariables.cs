using UnityEngine;

/// <summary>
/// The choices that go from the menu to the level and back: one object kept across scene loads,
/// made on first use.
/// </summary>
public class CrossLevelVariables : MonoBehaviour {

	public enum gameMode {
		endless,
		story,
		// Older name of endless, still used by the run's checks.
		arcade = endless
	}

	public enum specialBuildType {
		none,
		samsungGamepad
	}

	private static CrossLevelVariables _instance;

	public static CrossLevelVariables instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject("CrossLevelVariables");
				_instance = go.AddComponent<CrossLevelVariables>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	public string theme = "electronic";
	public gameMode mode = gameMode.endless;
	public DifficultyManager.DifficultyLevel difficulty = DifficultyManager.DifficultyLevel.medium;
	public int storyLevelNumber;
	public bool demoMode;
	public string shipName = "PowerShip";
	public TabManager.menuPages menuEntryPage = TabManager.menuPages.main;
	public int lastSongEntryPoint;

	public bool newDailyHighScore;
	public bool newWeeklyHighScore;
	public bool newAllTimeHighScore;

	public specialBuildType buildType = specialBuildType.none;
	public string version = "1.0";
	// Sent to the high-score server, so that scores of incompatible versions stay apart.
	public string highScoresVersion = "1";

	public bool additionalEffectsEnabled = true;

	/// <summary>
	/// Written by the options toggle; the same value the scenes read as additionalEffectsEnabled.
	/// </summary>
	public bool additionalEffects {
		get { return additionalEffectsEnabled; }
		set { additionalEffectsEnabled = value; }
	}

	/// <summary>
	/// The scene of the chosen theme and mode, e.g. "electronic_endless" or "synthrock_story".
	/// </summary>
	public string getLevelString () {
		return theme + "_" + (mode == gameMode.story ? "story" : "endless");
	}
}
