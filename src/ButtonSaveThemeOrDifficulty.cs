/*
 * Persists the current theme as a string and the difficulty as an int in PlayerPrefs.
 */
using UnityEngine;

public class ButtonSaveThemeOrDifficulty : MonoBehaviour {
	public void saveTheme() {
		PlayerPrefs.SetString("lastTheme", CrossLevelVariables.instance.theme);
	}
	
	public void saveDifficulty() {
		PlayerPrefs.SetInt("lastDifficulty", (int)CrossLevelVariables.instance.difficulty);
	}
}
