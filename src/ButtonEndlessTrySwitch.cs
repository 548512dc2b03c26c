/*
 * Makes one button act as either the endless-mode entry or a free trial, depending on whether the
 * current theme is unlocked. checkLocked picks the label key on every enable, doRightAction reads
 * the resulting flag, and Update keeps the box collider sized to the label text.
 */
using UnityEngine;

public class ButtonEndlessTrySwitch : MonoBehaviour {
	
	ButtonTry myButtonTry;
	ButtonChangeTab myButtonChangeTab;
	ButtonSaveThemeOrDifficulty myButtonSave;
	ButtonSetGameMode myButtonSetGameMode;
	UILabel myUILabel;
	BoxCollider myCollider;
	
	Vector3 colliderCenter;
	Vector3 colliderSize;
	float currentColliderSize;
	float newColliderSize;
	public string endlessKey = "butEndless";
	public string tryKey = "try";
	bool endless = true;
	float minColliderSize = 300;
	UILocalize myUILocalize;
	
	void Awake() {
		myButtonTry = GetComponent<ButtonTry>();
		myButtonChangeTab = GetComponent<ButtonChangeTab>();
		myButtonSave = GetComponent<ButtonSaveThemeOrDifficulty>();
		myButtonSetGameMode = GetComponent<ButtonSetGameMode>();
		myUILocalize = GetComponent<UILocalize>();
		myUILabel = GetComponent<UILabel>();
		myCollider = GetComponent<BoxCollider>();
		
		colliderCenter = myCollider.center;
		colliderSize = myCollider.size;
		currentColliderSize = colliderSize.x;
	}
	
	public void checkLocked() {
		// The endless flag set here is what doRightAction later branches on.
		endless = levelsDataManager.instance.isThemeUnlocked(CrossLevelVariables.instance.theme);
		if(endless) {
			myUILocalize.key = endlessKey;
		} else {
			myUILocalize.key = tryKey;
		}
		myUILocalize.Localize();
	}
	
	public void doRightAction() {
		themeSelectKeyboardControl.instance.setHorizonatlButton( gameObject );
		if(endless) {
			myButtonChangeTab.changeTab();
			myButtonSave.saveTheme();
			myButtonSetGameMode.setGameMode();
		} else {
			myButtonTry.startTrial();
		}
	}
	
	void Update() {
		// Width never drops below 300. A 420-wide label gives center x -210 and collider width
		// 480, while a 250-wide label is treated as 300.
		newColliderSize = Mathf.Max(minColliderSize, (float)myUILabel.width);
		if(newColliderSize != currentColliderSize) {
			currentColliderSize = newColliderSize;
			colliderCenter.x = -(currentColliderSize / 2);
			colliderSize.x = currentColliderSize + 60;
			myCollider.center = colliderCenter;
			myCollider.size = colliderSize;
		}
	}
	
	void OnEnable() {
		checkLocked();
	}
}
