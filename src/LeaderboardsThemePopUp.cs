/*
 * Fills the popup with the known themes at Start, resets it to the first theme on re-enable, and
 * refreshes the leaderboards on every selection.
 */
using UnityEngine;

public class LeaderboardsThemePopUp : MonoBehaviour {

	private UIPopupList myPopUp;

	public LeaderboardsManager leaderboards;

	void Start () {
		myPopUp = gameObject.GetComponent<UIPopupList>();
		myPopUp.items.AddRange(levelsDataManager.instance.getThemes());
	}

	void OnEnable () {
		if (myPopUp != null){
			myPopUp.value = myPopUp.items[0];
		}
	}

	void OnSelectionChange (string theme) {
		leaderboards.refresh();
	}
}
