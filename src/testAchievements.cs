/*
 * Unlocks or locks, at Start, every achievement for each listed theme, using either Steam or the
 * services manager.
 */
using UnityEngine;

public class testAchievements : MonoBehaviour {
	public string[] themesToTest;
	public bool lockInstead;
	// Use this for initialization
	void Start () {
		if ( lockInstead )
			relockAllAchievements();
		else
			unlockAllAchievements();
	}
	
	private void unlockAllAchievements() {
		foreach ( string s in themesToTest) {
			unlockAchievementsForTheme( s );
		}
	}
	
	private void relockAllAchievements() {
		foreach ( string s in themesToTest) {
			relockAchievementsForTheme( s );
		}
	}
	
	
	private void unlockAchievementsForTheme(string theme) {
		if(Steamworks.shouldUseSteam ) {
			// For each difficulty this builds three ids. For example, theme "minimal" with a
			// difficulty value of 1 gives "levels_c_minimal_1", "levels_m_minimal_1" and
			// "endless_minimal_1".
			foreach (DifficultyManager.DifficultyLevel currentDiff in System.Enum.GetValues(typeof(DifficultyManager.DifficultyLevel)) ) {
				Steamworks.activeInstance.unlockAchievement( string.Format ("levels_c_{0}_{1}", theme, (int)currentDiff) );
				Steamworks.activeInstance.unlockAchievement( string.Format ("levels_m_{0}_{1}",theme,(int)currentDiff) );
				Steamworks.activeInstance.unlockAchievement( string.Format ("endless_{0}_{1}", theme, (int)currentDiff) );
			}
			// One more id per theme, not tied to any difficulty.
			Steamworks.activeInstance.unlockAchievement( string.Format ("levels_m_{0}_a",theme) );
		} else {
			foreach (DifficultyManager.DifficultyLevel currentDiff in System.Enum.GetValues(typeof(DifficultyManager.DifficultyLevel)) ) {
				ServicesManager.instance.unlockAchievement( string.Format ("levels_c_{0}_{1}", theme, (int)currentDiff) );
				ServicesManager.instance.unlockAchievement( string.Format ("levels_m_{0}_{1}",theme,(int)currentDiff) );
				ServicesManager.instance.unlockAchievement( string.Format ("endless_{0}_{1}", theme, (int)currentDiff) );
			}
			ServicesManager.instance.unlockAchievement( string.Format ("levels_m_{0}_a",theme) );
		}
	}
	
	private void relockAchievementsForTheme(string theme) {
		// There is no services-manager branch here, so with Steam off lockInstead does nothing.
		if(Steamworks.shouldUseSteam ) {
			foreach (DifficultyManager.DifficultyLevel currentDiff in System.Enum.GetValues(typeof(DifficultyManager.DifficultyLevel)) )
			{
				Steamworks.activeInstance.lockAchievement( string.Format ("levels_c_{0}_{1}", theme, (int)currentDiff) );
				Steamworks.activeInstance.lockAchievement( string.Format ("levels_m_{0}_{1}",theme,(int)currentDiff) );
				Steamworks.activeInstance.lockAchievement( string.Format ("endless_{0}_{1}", theme, (int)currentDiff) );
			}
			Steamworks.activeInstance.lockAchievement( string.Format ("levels_m_{0}_a",theme) );
		}
	}
}
