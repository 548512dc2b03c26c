/*
 * Selects a story difficulty for the current theme, refreshes the level list and moves the arrow.
 * The button is enabled only when that difficulty is unlocked.
 */
using UnityEngine;

public class ButtonSelectLevelSet : MonoBehaviour {
	public Transform arrow;
	private Vector3 arrowPosition;
	public GameObject selectOnEnter;
	public float arrowOffset;
	public GameObject levels;
	public DifficultyManager.DifficultyLevel difficulty;
	
	myUIButtonKeys myBK;
	UIButton myButton;
	
	void Awake(){
		myBK = GetComponent<myUIButtonKeys>();
		myButton = GetComponent<UIButton>();
	}
	
	void OnEnable() {
		// Checked again on every enable, so unlocks made elsewhere show up when the menu reopens.
		myButton.isEnabled = levelsDataManager.instance.isStoryDifficultyUnlocked(CrossLevelVariables.instance.theme, difficulty);
		myButton.UpdateColor(myButton.isEnabled, true);
	}
	
	public void selectOption() {
		// Locked difficulties ignore both clicks and keyboard focus, so the difficulty, the list
		// and the arrow stay unchanged.
		if(myButton != null && myButton.isEnabled) {
			CrossLevelVariables.instance.difficulty = difficulty;
			levels.BroadcastMessage("Refresh", SendMessageOptions.DontRequireReceiver);
			// Points the level-select control's selectOnLeft at this button's key navigation.
			storyLevelSelectKeyBoardControl.instance.buttonKeys.selectOnLeft = myBK;
			positionArrow();
		}
	}
	
	void positionArrow() {
		arrow.gameObject.SetActive(true);
		arrowPosition = arrow.localPosition;
		arrowPosition.y = transform.localPosition.y + arrowOffset;
		arrow.localPosition = arrowPosition;
	}
	
	public void OnKeyboardSelect() {
		selectOption();
	}
	
	void OnKey(KeyCode key) {
		if(key == KeyCode.Return) {
			if(UICamera.selectedObject == gameObject) {
				UICamera.selectedObject = selectOnEnter;
			}
		}
	}
}
