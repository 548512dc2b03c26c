/*
 * Drives the high-score screen: it picks a leaderboard type, keeps it in PlayerPrefs, and fills
 * the view from one of three sources. On mobile it shows the locally stored all-time, weekly and
 * daily scores. On desktop it asks Steamworks when Steam is in use, and otherwise downloads a list
 * over HTTP. The popups and the type setter call refresh, and the rows go to the AvoidLeaderboard
 * script for display. Awake must run before refresh, since it sizes the score arrays.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardsManager : MonoBehaviour {

	/// <summary>
	/// The first three values are the non-Steam types and the last three the Steam types;
	/// typeOffset selects which block is reachable.
	/// </summary>
	public enum leaderboardType {
		always,
		weekly,
		daily,
		allScores,
		friendScores,
		aroundScores,
	}

	private leaderboardType _type;
	public leaderboardType typeOfLeaderboard{
		get {
			return _type;
		}
		set{
			// Saves the requested value when it differs, then wraps it into the numOfTypes values
			// starting at typeOffset. With Steam (offset 3), always (0) becomes (0-3+3)%3+3 =
			// allScores; without Steam, allScores (3) becomes (3+3)%3 = always.
			if (_type != value) {
				PlayerPrefs.SetInt ("leaderboardType", (int)value);
			}
			_type = (leaderboardType)(((int)value - typeOffset + numOfTypes) % numOfTypes + typeOffset);
			if (_autoRefresh) {
				refresh ();
			}
		}
	}

	/// <summary>
	/// Assigned in Awake, so it points at the most recently awoken manager.
	/// </summary>
	public static LeaderboardsManager instance;

	public string highscoreURL;

	public GameObject[] desktopStaticObjects;

	public AvoidLeaderboard leaderboardScript;

	public UILocalize HighScoreTypeLabel;

	public UILabel localScoreLabel;
		
	private int difficulty;

	public UILabel themeAndDifficultyLabel;

	private string theme = "default";

	public int numOfHiScoresToShow = 20;
	public GameObject[] mobileStaticObjects;

	public UILabel allTimeScoreLabel;
	public UILabel weeklyScoreLabel;
	public UILabel dailyScoreLabel;

	/// <summary>
	/// Sized once in Awake from numOfHiScoresToShow; loadScores clears and refills them on each
	/// request.
	/// </summary>
	private int[] _hiScores;
	private string[] _hiScoreNames;
	private bool _autoRefresh;
	private int _hiScoresLoaded;
	private int _iter;

	public int numOfTypes {
		get {
			if (Steamworks.shouldUseSteam){
				return 3;
			}
			return 3;
		}
	}



	public int typeOffset {
		get {
			if (Steamworks.shouldUseSteam){
				return 3;
			}
			return 0;
		}
	}

	private bool isMobile {
		get {
			return keyboardControlImprove.isMobile;
		}
	}

	/// <summary>
	/// Restores the saved type with auto-refresh off, so the setter only wraps and stores it
	/// without starting a load.
	/// </summary>
	void OnEnable () {
		_autoRefresh = false;
		if (PlayerPrefs.HasKey ("leaderboardType")) {
			typeOfLeaderboard = (leaderboardType)PlayerPrefs.GetInt ("leaderboardType");
		} else {
			typeOfLeaderboard = leaderboardType.always;
		}
		_autoRefresh = true;
	}

	void Awake () {
		_hiScores = new int[numOfHiScoresToShow];
		_hiScoreNames = new string[numOfHiScoresToShow];
		instance = this;
		// Each platform hides the other's widgets; only mobile uses the three separate score
		// labels.
		if (isMobile) {
			foreach (GameObject go in desktopStaticObjects) {
				NGUITools.SetActive (go, false);
			}
			leaderboardScript.HideAll ();
		} else {
			foreach (GameObject go in mobileStaticObjects) {
				NGUITools.SetActive (go, false);
			}
			NGUITools.SetActive (allTimeScoreLabel.gameObject, false);
			NGUITools.SetActive (weeklyScoreLabel.gameObject, false);
			NGUITools.SetActive (dailyScoreLabel.gameObject, false);
		}
	}

	public void refresh () {
		if (!isMobile) {
			if (HighScoreTypeLabel != null) {
				HighScoreTypeLabel.key = typeOfLeaderboard.ToString ();
				HighScoreTypeLabel.Localize ();
			}
			if (Steamworks.shouldUseSteam){
				if (Steamworks.activeInstance != null) {
					Steamworks.activeInstance.loadScores (
						CrossLevelVariables.instance.theme,
						CrossLevelVariables.instance.difficulty,
						CrossLevelVariables.instance.mode,
						typeOfLeaderboard == leaderboardType.friendScores,
						typeOfLeaderboard == leaderboardType.aroundScores);
				} else {
					showError ();
				}
			} else {
				// Stopping earlier coroutines keeps a slower, older request from finishing later
				// and overwriting the newer rows.
				StopAllCoroutines ();
				StartCoroutine ("loadScores");
			}
			showLocalScore ();
		} else {
			allTimeScoreLabel.text = levelsDataManager.instance.getScore (CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.allTime).ToString ();

			weeklyScoreLabel.text = levelsDataManager.instance.getScore (CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.weekly).ToString ();

			dailyScoreLabel.text = levelsDataManager.instance.getScore (CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.daily).ToString ();
		}
	}

	
	void showLocalScore () {
		if (localScoreLabel != null) {
			if (Steamworks.shouldUseSteam){
				localScoreLabel.text = levelsDataManager.instance.getScore (CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, levelsDataManager.highScoreType.allTime).ToString ();
			}
			else {
				// Casts the leaderboard type directly to the stored score type, so the non-Steam
				// values rely on both enums sharing the same numbering.
				localScoreLabel.text = levelsDataManager.instance.getScore (CrossLevelVariables.instance.theme, CrossLevelVariables.instance.difficulty, (levelsDataManager.highScoreType)typeOfLeaderboard).ToString ();
			}
		}
	}
	
	IEnumerator loadScores () {
		difficulty = (int)CrossLevelVariables.instance.difficulty;
		theme = CrossLevelVariables.instance.theme;
		_hiScoresLoaded = 0;
		if (themeAndDifficultyLabel != null){
			themeAndDifficultyLabel.text = theme + " - " + CrossLevelVariables.instance.difficulty.ToString();
		}
		showLoading();
		// Blanking the rows first means a failed request leaves no entries from the previous load.
		for (_iter = 0; _iter < numOfHiScoresToShow; _iter++){
			_hiScores[_iter] = 0;
			_hiScoreNames[_iter] = string.Empty;
		}
		string version = CrossLevelVariables.instance.highScoresVersion;
		int c = 0;
		bool validScores = true;
		string dataToSend = "?count=" + numOfHiScoresToShow + "&diff=" + difficulty + "&ver=" + version + "&theme=" + theme + "&type=" + (int)typeOfLeaderboard;
		WWW hs_get = new WWW (highscoreURL + dataToSend);
		yield return hs_get;
		if (hs_get.error != null) {
			showError();
			Debug.Log ("There was an error getting the high score: " + hs_get.error);
		} else {
			// The reply is read as alternating name and score lines. For "a\n10\nb\n20" this
			// stores (a,10) and (b,20) and counts 2. An unpaired last line is skipped, only the
			// first numOfHiScoresToShow pairs are stored, and an unparsable score is stored as 0.
			string[] scores = hs_get.text.Split ('\n');
			for (int i = 0; i < scores.Length; i += 2){
				if (scores.Length > i + 1){
					if (c < numOfHiScoresToShow){
						_hiScoreNames[c] = scores[i];
						int s;
						validScores &= int.TryParse(scores[i+1], out s);
						_hiScores[c] = s;
					}
					c++;
				}
			}
			_hiScoresLoaded = c;
			showScores();
		}
	}

	private void showLoading () {
		leaderboardScript.showLoadingScores();
	}

	private void showError () {
		leaderboardScript.showNetworkError();
	}

	private void showScores () {
		leaderboardScript.showRows (_hiScoresLoaded, _hiScoreNames, _hiScores, -1);
	}

}
