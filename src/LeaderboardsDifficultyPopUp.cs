/*
 * Fills the popup with the difficulty names at Start, resets it to the first item on each
 * re-enable, and refreshes the leaderboards on every selection.
 */
using UnityEngine;
using System;

public class LeaderboardsDifficultyPopUp : MonoBehaviour {

	private UIPopupList myPopUp;

	public LeaderboardsManager leaderboards;

	void Start () {
		myPopUp = gameObject.GetComponent<UIPopupList>();
		myPopUp.items.AddRange(Enum.GetNames(typeof(DifficultyManager.DifficultyLevel)));
	}

	void OnEnable () {
		if (myPopUp != null){
			myPopUp.value = myPopUp.items[0];
		}
	}

	void OnSelectionChange (string difficulty) {
		leaderboards.refresh();
	}
}
