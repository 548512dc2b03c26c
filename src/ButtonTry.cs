/*
 * Starts a demo endless run of the current theme at demoDifficulty, which is medium by default.
 */
using UnityEngine;

public class ButtonTry : MonoBehaviour {
	public DifficultyManager.DifficultyLevel demoDifficulty = DifficultyManager.DifficultyLevel.medium;
	
	public void startTrial() {
		CrossLevelVariables.instance.mode = CrossLevelVariables.gameMode.endless;
		CrossLevelVariables.instance.demoMode = true;
		CrossLevelVariables.instance.difficulty = demoDifficulty;
		// The trial settings are written before getLevelString is read.
		loadingScreen.instance.loadLevel(CrossLevelVariables.instance.getLevelString(), true, true);
	}
}
