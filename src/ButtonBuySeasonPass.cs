/*
 * Offers the season pass purchase on mobile only, and disables the button once every theme is
 * unlocked.
 */
using UnityEngine;

public class ButtonBuySeasonPass : MonoBehaviour {
	private UIButton myUIB;
	public ButtonRestorePurchases restorePurchasesButton;
	private bool started;
	
	void Start() {
		// On non-mobile builds the object is removed before myUIB is ever assigned.
		if(!keyboardControlImprove.isMobile) {
			Destroy(gameObject);
		} else {
			myUIB = GetComponent<UIButton>();
			refreshEnabled();
			started = true;
		}
	}
	
	public void refreshEnabled() {
		// The button is disabled when the unlocked and total theme counts match, e.g. 3 of 3; 2 of
		// 3 leaves it enabled.
		myUIB.isEnabled = levelsDataManager.instance.getUnlockedThemes().Count == levelsDataManager.instance.getThemes().Count ? false : true;
		myUIB.UpdateColor(myUIB.isEnabled, true);
	}
	
	public void buySeasonPass() {
		ServicesManager.instance.purchase(ServicesManager.AvoidIAP.seasonPass, gameObject);
	}
	
	public void refreshIAPStatus() {
		themeSelectKeyboardControl.instance.refreshHorizontalEnabled();
		refreshEnabled();
		if(restorePurchasesButton != null) {
			restorePurchasesButton.refreshEnabled();
		}
	}
		
	void OnEnable() {
		// myUIB is assigned in Start, which runs after the first OnEnable, so that first call is
		// skipped.
		if(started) {
			refreshEnabled();
		}
	}
}
