/*
 * On enable, selects the saved difficulty button, stepping down to the nearest enabled one.
 */
using UnityEngine;


public class storyLevelSelectKeyBoardControl : MonoBehaviour {

	public static storyLevelSelectKeyBoardControl instance;
	public GameObject[] difficultyButtons;
	private int lastDifficulty;

	public myUIButtonKeys buttonKeys;

	void Awake(){
		instance = this;
	}

	void OnEnable(){

		lastDifficulty = PlayerPrefs.GetInt ("lastDifficulty");
		// GetInt gives 0 when the key is absent. A saved 3 with buttons 3 and 2 disabled lands on
		// 1, and index 0 is used even if it is disabled.
		while(lastDifficulty>0 && !difficultyButtons[lastDifficulty].GetComponent<UIButton>().isEnabled){
			lastDifficulty--;
		}
		if(!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected)
			UICamera.selectedObject = difficultyButtons [lastDifficulty];
		difficultyButtons [lastDifficulty].SendMessage("OnKeyboardSelect",SendMessageOptions.DontRequireReceiver);
	}
}
