/*
 * Applies the configured game mode and clears any demo flag left by a trial.
 */
using UnityEngine;

public class ButtonSetGameMode : MonoBehaviour {
	public CrossLevelVariables.gameMode mode;
	
	public void setGameMode() {
		CrossLevelVariables.instance.mode = mode;
		CrossLevelVariables.instance.demoMode = false;
	}
}
