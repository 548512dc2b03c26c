/*
 * Runs one action per click, picked by the first field set in declaration order, so setting
 * several runs only the earliest. Scene changes go through the loading screen. Story progress and
 * the menu return page are stored in CrossLevelVariables before loading. refreshIAPStatus leaves
 * demo mode and reloads once the current theme is unlocked.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour
{
	public string ActionLoadScene;
	
	public bool ActionUnpauseGame;
	
	public bool ActionReloadScene;
	
	public bool ActionNextLevel;
	
	public bool ActionBuyTheme;
	
	public string ActionChangeLevel;
	
	public bool ActionQuickRestartLevel;
	
	void OnClick()
	{
		doAction();
	}
	
	public virtual void doAction()
	{
		if(!string.IsNullOrEmpty(ActionLoadScene))
		{
			loadingScreen.instance.loadLevel(ActionLoadScene, true, true);
		}
		else if(ActionUnpauseGame)
		{
			MovePlayer.TheInstance.UnpauseNextUpdate();
		}
		else if(ActionReloadScene)
		{
			loadingScreen.instance.loadLevel(Application.loadedLevel, false, true);
		}
		else if(ActionNextLevel)
		{
			// Wraps over the difficulty's story levels: with 5 levels, level 4 becomes 0.
			CrossLevelVariables.instance.storyLevelNumber = (CrossLevelVariables.instance.storyLevelNumber + 1)
				% DifficultyManager.TheInstance.currentDifficultySettings.storyLevels.Length;
			
			// Wrapping to 0 moves to the next difficulty enum value, except at extreme, where the
			// levels simply restart.
			if(CrossLevelVariables.instance.storyLevelNumber == 0 && CrossLevelVariables.instance.difficulty != DifficultyManager.DifficultyLevel.extreme)
			{
				CrossLevelVariables.instance.difficulty = CrossLevelVariables.instance.difficulty + 1;
			}
			
			loadingScreen.instance.loadLevel(Application.loadedLevel, true, true);
		}
		else if(ActionBuyTheme)
		{
			if(ServicesManager.instance != null)
			{
				ServicesManager.instance.purchase(CrossLevelVariables.instance.theme, gameObject);
			}
		}
		else if(!string.IsNullOrEmpty(ActionChangeLevel))
		{			
			// Sets the menu page shown on arrival: endless mode opens the endless page, story mode
			// the levels page, and any other mode the main page.
			switch(CrossLevelVariables.instance.mode)
			{
			case CrossLevelVariables.gameMode.endless:
				CrossLevelVariables.instance.menuEntryPage = TabManager.menuPages.endless;
				break;
			case CrossLevelVariables.gameMode.story:
				CrossLevelVariables.instance.menuEntryPage = TabManager.menuPages.levels;
				break;
			default:
				CrossLevelVariables.instance.menuEntryPage = TabManager.menuPages.main;
				break;
			}
			
			loadingScreen.instance.loadLevel(ActionChangeLevel, true, true);
		}
		else if(ActionQuickRestartLevel)
		{
			MovePlayer.TheInstance.RestartLevelNow();
		}
	}
	
	public void refreshIAPStatus()
	{
		if(levelsDataManager.instance != null)
		{
			if(levelsDataManager.instance.isThemeUnlocked(CrossLevelVariables.instance.theme))
			{
				CrossLevelVariables.instance.demoMode = false;
				
				// reload level
				loadingScreen.instance.loadLevel(Application.loadedLevel, false, true);
			}
		}
	}
}
