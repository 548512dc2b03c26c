// Stand-in for the app store and game services: login, rating popup, scores and achievements,
// recorded here and logged.
using System.Collections.Generic;
using UnityEngine;

public static class GameServices {
	public static bool loggedIn;
	public static int ratingPopupsShown;
	// "BOARD SCORE" per score sent.
	public static readonly List<string> scores = new List<string>();
	public static readonly List<string> achievements = new List<string>();

	public static void Login() {
		loggedIn = true;
		Debug.Log("Game services: login");
	}

	public static void ShowRatingPopup() {
		ratingPopupsShown++;
		Debug.Log("Game services: rating popup shown");
	}

	public static void SubmitScore(string board, int score) {
		scores.Add(board + " " + score);
		Debug.Log(string.Format("Game services: score {0} to {1}", score, board));
	}

	public static void UnlockAchievement(string id) {
		if (!achievements.Contains(id)) {
			achievements.Add(id);
		}
		Debug.Log("Game services: achievement " + id);
	}
}
