/*
 * Fills the theme popup with unlocked themes and restores the last chosen one. Each selection
 * change enables the story and endless buttons when that theme has unlocked difficulties for them,
 * saves it as lastTheme and sets it on CrossLevelVariables.
 */
using UnityEngine;
using System.Collections.Generic;


public class themesMenuManager : MonoBehaviour {
	private List<string> themes;
	private List<DifficultyManager.DifficultyLevel> unlockedDifficulties;

	public UIPopupList ThemePopUpList;
	public UIButton EndlessButton;
	public UIButton StoryButton;

	public UIButton[] difficultyButtons;
	private difficultySelectButton[] difficultyButtonActions;


	private int i;
	void Start(){
		// This array is fixed at four slots, so difficultyButtons may hold at most four.
		difficultyButtonActions = new difficultySelectButton[4];
		for(i=0;i<difficultyButtons.Length; i++){
			difficultyButtonActions[i]=difficultyButtons[i].gameObject.GetComponent<difficultySelectButton>();
		}
		themes = levelsDataManager.instance.getUnlockedThemes ();
		foreach (string theme in themes) {
			ThemePopUpList.items.Add(theme);						
		}

		// The saved theme is checked against availableThemes, not against the unlocked list.
		// Otherwise the first item is used, which needs at least one unlocked theme.
		if (PlayerPrefs.HasKey ("lastTheme")&&levelsDataManager.instance.availableThemes.Contains(PlayerPrefs.GetString("lastTheme"))) {
			ThemePopUpList.value = PlayerPrefs.GetString("lastTheme");
		} else {
			ThemePopUpList.value = ThemePopUpList.items[0];
			PlayerPrefs.SetString("lastTheme",ThemePopUpList.items[0]);
		}
	}

	private void OnSelectionChange(string themeName){
		StoryButton.isEnabled = levelsDataManager.instance.getUnlockedDifficulties (themeName, false).Count > 0; 
		EndlessButton.isEnabled = levelsDataManager.instance.getUnlockedDifficulties (themeName, true).Count > 0;
		PlayerPrefs.SetString ("lastTheme", themeName);
		CrossLevelVariables.instance.theme = themeName;
		
	}


	




}
