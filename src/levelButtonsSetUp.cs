using UnityEngine;

/// <summary>
/// The story level grid (the level buttons are its children): redraws every level button (lock,
/// padlock, stars) for the chosen theme and difficulty.
/// </summary>
public class levelButtonsSetUp : MonoBehaviour {
	public static levelButtonsSetUp instance;

	void Awake () {
		instance = this;
	}

	public void refresh () {
		foreach (levelSelectButton button in GetComponentsInChildren<levelSelectButton>(true)) {
			button.Refresh();
		}
	}
}
