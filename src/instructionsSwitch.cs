/*
 * On each enable, shows the instructions page whose index equals the current theme's position in
 * the themes list and hides the others.
 */
using UnityEngine;

public class instructionsSwitch : MonoBehaviour {
	
	public GameObject[] instructionsPages;
	
	void OnEnable()
	{
		for (int i = 0; i < instructionsPages.Length; i++) {
			if(instructionsPages[i] != null && levelsDataManager.instance != null && CrossLevelVariables.instance != null)
			{
				// A theme missing from the list gives -1, so every page is hidden.
				if (i == levelsDataManager.instance.availableThemes.IndexOf(CrossLevelVariables.instance.theme)) {
					instructionsPages[i].SetActive(true);
				}	else {
					instructionsPages[i].SetActive(false);
				}
			}
		}
	}
}
