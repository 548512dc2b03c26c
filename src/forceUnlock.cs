/*
 * On Start it unlocks, or relocks when unlock is false, the listed themes. For each theme it
 * applies the flag to the chosen difficulties in both story and endless modes, and to level 0 of
 * every difficulty. It then saves once. The whole pass is skipped only when desktopOnly is set and
 * the device is mobile.
 */
using UnityEngine;

public class forceUnlock : MonoBehaviour {

	public string[] themes;
	public bool unlockTheme;

	public bool unlockEasy = true;
	public bool unlockMedium = true;
	public bool unlockHard = true;
	public bool unlockExtreme = true;

	public bool unlock = true;

	public bool desktopOnly = true;

	public bool unlockBaseLevels = true;

	void Start () {
		if (!desktopOnly || !keyboardControlImprove.isMobile){
			foreach (string theme in themes) {
				if (unlockTheme){
					levelsDataManager.instance.unlockTheme(theme, unlock);
				}
				if (unlockEasy){
					levelsDataManager.instance.unlockStoryDifficulty (theme, DifficultyManager.DifficultyLevel.easy, unlock);
					levelsDataManager.instance.unlockEndlessDifficulty (theme, DifficultyManager.DifficultyLevel.easy, unlock);
				}
				if (unlockMedium){
					levelsDataManager.instance.unlockStoryDifficulty (theme, DifficultyManager.DifficultyLevel.medium, unlock);
					levelsDataManager.instance.unlockEndlessDifficulty (theme, DifficultyManager.DifficultyLevel.medium, unlock);
				}
				if (unlockHard){
					levelsDataManager.instance.unlockStoryDifficulty (theme, DifficultyManager.DifficultyLevel.hard, unlock);
					levelsDataManager.instance.unlockEndlessDifficulty (theme, DifficultyManager.DifficultyLevel.hard, unlock);
				}
				if (unlockExtreme){
					levelsDataManager.instance.unlockStoryDifficulty (theme, DifficultyManager.DifficultyLevel.extreme, unlock);
					levelsDataManager.instance.unlockEndlessDifficulty (theme, DifficultyManager.DifficultyLevel.extreme, unlock);
				}

				if (unlockBaseLevels){
					levelsDataManager.instance.unlockLevel(theme, DifficultyManager.DifficultyLevel.easy, 0, unlock);
					levelsDataManager.instance.unlockLevel(theme, DifficultyManager.DifficultyLevel.medium, 0, unlock);
					levelsDataManager.instance.unlockLevel(theme, DifficultyManager.DifficultyLevel.hard, 0, unlock);
					levelsDataManager.instance.unlockLevel(theme, DifficultyManager.DifficultyLevel.extreme, 0, unlock);
				}
			}
			// Saving once after the loop writes all changes together, and it still happens when
			// the themes array is empty.
			levelsDataManager.instance.SaveToFile ();
		}
	}
}
