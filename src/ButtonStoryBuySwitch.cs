/*
 * Turns one button into either the story-mode entry or a buy offer with a price tag, depending on
 * whether the current theme is unlocked. checkLocked runs on enable and on language change; it
 * sets the label and the restore-purchases button and records the flag that doRightAction uses.
 * SetPriceTag shows a price by deferring activation of the tag to LateUpdate. LateUpdate also
 * keeps the tag centred on myMiddle, and Update sizes the collider to the label.
 */
using UnityEngine;

public class ButtonStoryBuySwitch : MonoBehaviour {
	
	public GameObject restorePurchasesButton;
	ButtonBuy myButtonBuy;
	ButtonChangeTab myButtonChangeTab;
	ButtonSaveThemeOrDifficulty myButtonSave;
	ButtonSetGameMode myButtonSetGameMode;
	UILabel myUILabel;
	BoxCollider myCollider;
	
	Vector3 colliderCenter;
	Vector3 colliderSize;
	float currentColliderSize;
	float newColliderSize;
	public string storyKey = "butStory";
	public string tryKey = "buy";
	
	bool story = true;
	float minColliderSize = 300;
	
	string _price;
	public UILabel priceTag;
	public Transform myMiddle;
	
	Vector3 appoggio;
	bool _showPriceTag;
	
	void Awake() {
		myButtonBuy = GetComponent<ButtonBuy>();
		myButtonChangeTab = GetComponent<ButtonChangeTab>();
		myButtonSave = GetComponent<ButtonSaveThemeOrDifficulty>();
		myButtonSetGameMode = GetComponent<ButtonSetGameMode>();
		myUILabel = GetComponent<UILabel>();
		myCollider = GetComponent<BoxCollider>();
		
		colliderCenter = myCollider.center;
		colliderSize = myCollider.size;
		currentColliderSize = colliderSize.x;
	}
	
	public void checkLocked() {
		story = levelsDataManager.instance.isThemeUnlocked(CrossLevelVariables.instance.theme);
		if(story) {
			// Restore purchases is shown only while the theme is still for sale.
			NGUITools.SetActive(restorePurchasesButton, false);
			Localize(storyKey, false);
		} else {
			NGUITools.SetActive(restorePurchasesButton, true);
			Localize(tryKey, true);
		}
	}
	
	public void doRightAction() {
		themeSelectKeyboardControl.instance.setHorizonatlButton( gameObject );
		if(story) {
			myButtonChangeTab.changeTab();
			myButtonSave.saveTheme();
			myButtonSetGameMode.setGameMode();
		} else {
			myButtonBuy.showBuyPopUp();
		}
	}
	
	void Localize(string key, bool addPrice) {
		myUILabel.text = Localization.Localize(key);
		// With no ServicesManager, or an empty price for the theme, the price tag stays hidden.
		if(addPrice && ServicesManager.instance != null) {
			_price = ServicesManager.instance.getPrice(CrossLevelVariables.instance.theme);
			if(!string.IsNullOrEmpty(_price)) {
				SetPriceTag(_price);
			} else {
				SetPriceTag(null);
			}
		} else {
			SetPriceTag(null);
		}
	}

	void Update () {
		newColliderSize = Mathf.Max(minColliderSize, (float)myUILabel.width);
		if(newColliderSize != currentColliderSize) {
			currentColliderSize = newColliderSize;
			// The collider extends right from the pivot: a 500-wide label gives center x 250 and
			// width 560.
			colliderCenter.x = currentColliderSize / 2;
			colliderSize.x = currentColliderSize + 60;
			myCollider.center = colliderCenter;
			myCollider.size = colliderSize;
		}
	}
	
	void LateUpdate () {
		if(_showPriceTag) {
			// _showPriceTag is only set to true after SetPriceTag has checked that priceTag
			// exists.
			NGUITools.SetActive(priceTag.gameObject, true);
			_showPriceTag = false;
		}
		
		if(priceTag != null && priceTag.enabled) {
			appoggio = priceTag.transform.position;
			// Only x follows myMiddle; the tag keeps its own y and z.
			appoggio.x = myMiddle.position.x;
			priceTag.transform.position = appoggio;
		}
	}
	
	void OnLocalize(Localization loc) {
		checkLocked();
	}
	
	void OnEnable() {
		checkLocked();
	}
	
	void SetPriceTag(string price) {
		if( priceTag != null ) {
			if(string.IsNullOrEmpty(price)) {
				_showPriceTag = false;
				NGUITools.SetActive(priceTag.gameObject, false);
			} else {
				_showPriceTag = true;
				// For example, a price of $1.99 is shown as ($1.99).
				priceTag.text = string.Format( "({0})", price );
			}
		}
	}
}
