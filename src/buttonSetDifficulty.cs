/*
 * Each time it is enabled, the button turns itself on only if its difficulty is unlocked for the
 * current theme. A click stores that difficulty globally and, with loadLevel set, loads the
 * matching level.
 */
using UnityEngine;

public class buttonSetDifficulty : MonoBehaviour {
	
	public DifficultyManager.DifficultyLevel difficulty;
	public bool loadLevel;
	UIButton myButton;
	
	void Awake() {
		myButton = GetComponent<UIButton>();
	}
	
	void OnEnable() {
		if (levelsDataManager.instance.getUnlockedDifficulties(CrossLevelVariables.instance.theme, true).Contains(difficulty)) {
			DisableButtons.instance.enableButton(myButton);
		} else {
			DisableButtons.instance.disableButton(myButton);
		}
	}
	
	void OnClick()
	{
		CrossLevelVariables.instance.difficulty = difficulty;
		if (loadLevel) {
			// Without a loading screen instance, the level is loaded directly.
			if(loadingScreen.instance != null)
			{
				loadingScreen.instance.loadLevel(CrossLevelVariables.instance.getLevelString(), true, true);
			}
			else
			{
				Application.LoadLevel(CrossLevelVariables.instance.getLevelString());
			}
		}
	}
}
