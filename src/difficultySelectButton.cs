/*
 * On click it stores the chosen difficulty. In story mode it loads the level named theme_mode, for
 * example "default_story". In any other mode it refreshes the level buttons and moves keyboard
 * focus to the selectOnClick target.
 */
using UnityEngine;

public class difficultySelectButton : MonoBehaviour {

	private string levelName;

	public DifficultyManager.DifficultyLevel difficulty = DifficultyManager.DifficultyLevel.medium;

	public UIButtonKeys selectOnClick;
	private UIButton clickButton;

	void Start() {
		if (selectOnClick != null){
			clickButton = selectOnClick.gameObject.GetComponent<UIButton>();
		}
	}

	void OnClick () {
		CrossLevelVariables.instance.difficulty = difficulty;
		if (CrossLevelVariables.instance.mode == CrossLevelVariables.gameMode.story) {
			levelName = CrossLevelVariables.instance.theme + "_" + CrossLevelVariables.instance.mode.ToString ();
			loadingScreen.instance.loadLevel (levelName, true, true);
		} else {
			levelButtonsSetUp.instance.refresh();
			if (enabled && clickButton != null) {
				if (clickButton.isEnabled){
					UICamera.selectedObject = selectOnClick.gameObject;
				} else {
					// When the target is disabled, sends it a down-arrow OnKey message so its key
					// handler passes focus onward.
					selectOnClick.SendMessage("OnKey",KeyCode.DownArrow);
				}
			} else if (enabled && selectOnClick != null){
				UICamera.selectedObject = selectOnClick.gameObject;
			}
		}
	}
}
