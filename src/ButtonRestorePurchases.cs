/*
 * Triggers purchase restoration and greys itself out once every theme is unlocked.
 */
using UnityEngine;

public class ButtonRestorePurchases : MonoBehaviour {
	private UIButton myUIB;
	private bool started;
	
	void Start() {
		myUIB = GetComponent<UIButton>();
		started = true;
	}
	
	/// <summary>
	/// Needs Start to have run first, since myUIB is only assigned there.
	/// </summary>
	public void refreshEnabled() {
		myUIB.isEnabled = levelsDataManager.instance.getUnlockedThemes().Count == levelsDataManager.instance.getThemes().Count ? false : true;
		myUIB.UpdateColor(myUIB.isEnabled, true);
	}
	
	public void restorePurchases() {
		ServicesManager.instance.restorePurchases(gameObject);
	}
	
	public void refreshIAPStatus() {
		themeSelectKeyboardControl.instance.refreshHorizontalEnabled();
	}
	
	void OnEnable() {
		if(started) {
		}
	}
}
