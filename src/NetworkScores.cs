using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Online scores of the run, through the high-score server: before the start the top scores of the
/// theme and difficulty are fetched and shown (and their lowest tells the run which score makes the
/// list); a score that makes it asks for a name and sends it; the game stats of each death are sent.
/// </summary>
public class NetworkScores : MonoBehaviour {

	// Same members as LeaderboardsManager.leaderboardType; the server knows always, weekly and daily.
	public enum leaderboardType {
		always,
		weekly,
		daily,
		allScores,
		friendScores,
		aroundScores,
	}

	public static NetworkScores TheInstance;

	// Set by the scene: the server's query, score and stats addresses.
	public string highscoreURL;
	public string submitScoreURL;
	public string gameStatsURL;

	// Scores go to the game services (mobile) instead.
	public bool useExternalService;

	public int numOfTopScores = 10;

	public AvoidLeaderboard topScoresBoard;

	public GameObject enterNameWindow;
	public UIInput nameInput;

	public bool HiScoresLoaded { get; private set; }
	public bool doneSendingScore { get; private set; }

	private leaderboardType _type = leaderboardType.always;
	private int[] _scores;
	private string[] _names;

	void Awake () {
		TheInstance = this;
		_scores = new int[numOfTopScores];
		_names = new string[numOfTopScores];
	}

	void Start () {
		NGUITools.SetActive(enterNameWindow, false);
		showTopScores();
	}

	/// <summary>
	/// Wraps within always, weekly and daily, the tables the server keeps.
	/// </summary>
	public leaderboardType typeOfLeaderboard {
		get { return _type; }
		set {
			_type = (leaderboardType)(((int)value % 3 + 3) % 3);
			showTopScores();
		}
	}

	void showTopScores () {
		HiScoresLoaded = false;
		StopCoroutine("loadTopScores");
		if (Steamworks.shouldUseSteam || useExternalService) {
			// Steam or the game services keep the boards; nothing to show here.
			hideTopScores();
		} else {
			NGUITools.SetActive(topScoresBoard.gameObject, true);
			StartCoroutine("loadTopScores");
		}
	}

	public void hideTopScores () {
		NGUITools.SetActive(topScoresBoard.gameObject, false);
	}

	string query {
		get {
			return "&diff=" + (int)CrossLevelVariables.instance.difficulty
				+ "&ver=" + Uri.EscapeDataString(CrossLevelVariables.instance.highScoresVersion)
				+ "&theme=" + Uri.EscapeDataString(CrossLevelVariables.instance.theme);
		}
	}

	IEnumerator loadTopScores () {
		topScoresBoard.showLoadingScores();
		WWW hs_get = new WWW(highscoreURL + "?count=" + numOfTopScores + query + "&type=" + (int)_type);
		yield return hs_get;
		if (hs_get.error != null) {
			Debug.Log("There was an error getting the top scores: " + hs_get.error);
			topScoresBoard.showNetworkError();
			yield break;
		}
		// Alternating name and score lines, best first; slots the server did not fill count as 0.
		for (int i = 0; i < numOfTopScores; i++) {
			_names[i] = string.Empty;
			_scores[i] = 0;
		}
		string[] lines = hs_get.text.Split('\n');
		int rows = 0;
		for (int i = 0; i + 1 < lines.Length && rows < numOfTopScores; i += 2) {
			_names[rows] = lines[i];
			int.TryParse(lines[i + 1], out _scores[rows]);
			rows++;
		}
		int lowest = int.MaxValue;
		foreach (int s in _scores) {
			lowest = Mathf.Min(lowest, s);
		}
		UpdateScore.TheInstance.minTopScore = lowest;
		topScoresBoard.showRows(rows, _names, _scores, -1);
		HiScoresLoaded = true;
	}

	public bool isEnteringName () {
		return NGUITools.GetActive(enterNameWindow);
	}

	public void showEnterName () {
		doneSendingScore = false;
		NGUITools.SetActive(enterNameWindow, true);
		nameInput.value = PlayerPrefs.GetString("playerName");
		UICamera.selectedObject = nameInput.gameObject;
	}

	/// <summary>
	/// The name window's OK: sends the run's score under the name typed; with no name nothing is sent.
	/// </summary>
	public void submitName () {
		string playerName = nameInput.value.Trim();
		if (playerName.Length > 0) {
			PlayerPrefs.SetString("playerName", playerName);
			StartCoroutine(sendScore(playerName, UpdateScore.TheInstance.currentScore));
		} else {
			NGUITools.SetActive(enterNameWindow, false);
			doneSendingScore = true;
		}
	}

	IEnumerator sendScore (string playerName, int score) {
		WWW hs_post = new WWW(submitScoreURL + "?name=" + Uri.EscapeDataString(playerName) + "&score=" + score + query);
		yield return hs_post;
		if (hs_post.error != null) {
			Debug.Log("There was an error sending the score: " + hs_post.error);
		} else {
			Debug.Log(string.Format("Score {0} sent for {1}", score, playerName));
		}
		NGUITools.SetActive(enterNameWindow, false);
		doneSendingScore = true;
	}

	/// <summary>
	/// Where the run ended (the row and the column of the ship).
	/// </summary>
	public void sendGameStats (int row, int column) {
		StartCoroutine(sendStats(row, column));
	}

	IEnumerator sendStats (int row, int column) {
		WWW stats = new WWW(gameStatsURL + "?row=" + row + "&column=" + column + query);
		yield return stats;
		if (stats.error != null) {
			Debug.Log("There was an error sending the game stats: " + stats.error);
		}
	}

	/// <summary>
	/// Back to waiting: the top scores are fetched and shown again.
	/// </summary>
	public void quickRestart () {
		NGUITools.SetActive(enterNameWindow, false);
		doneSendingScore = false;
		showTopScores();
	}
}
