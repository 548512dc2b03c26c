/*
 * On click it stores the game mode, enables only the difficulty buttons unlocked for the current
 * theme in that mode, and moves keyboard focus.
 */
using UnityEngine;
using System.Collections.Generic;

public class modeSelectButton : MonoBehaviour {
	public CrossLevelVariables.gameMode mode;

	public UIButton[] difficultyButtons;

	private List<DifficultyManager.DifficultyLevel> unlockedDifficulties;

	public UIButtonKeys selectOnClick;
	private UIButton clickButton;
	
	void Start() {
		if (selectOnClick != null){
			clickButton = selectOnClick.gameObject.GetComponent<UIButton>();
		}
	}

	void OnClick () {
		CrossLevelVariables.instance.mode = mode;
		
		unlockedDifficulties = levelsDataManager.instance.getUnlockedDifficulties (CrossLevelVariables.instance.theme, (mode == CrossLevelVariables.gameMode.endless));

		// Everything is disabled first so that only the unlocked difficulties are re-enabled.
		foreach (UIButton b in difficultyButtons) {
			b.isEnabled = false;
		}
		foreach (DifficultyManager.DifficultyLevel diff in unlockedDifficulties){
			// Indexes by enum value, so difficultyButtons must be ordered like DifficultyLevel.
			difficultyButtons[(int)diff].isEnabled = true;
		}
		if (enabled && clickButton != null) {
			if (clickButton.isEnabled){
				UICamera.selectedObject = selectOnClick.gameObject;
			} else {
				selectOnClick.SendMessage("OnKey",KeyCode.DownArrow);
			}
		} else if (enabled && selectOnClick != null){
			UICamera.selectedObject = selectOnClick.gameObject;
		}
	}
}
