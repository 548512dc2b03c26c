/*
 * Binds a UIToggle to an int PlayerPrefs key (1 for true, 0 for false). The value is loaded on
 * Awake, and the overridable doStuff is called after every value is applied.
 */
using UnityEngine;

public class PlayerPrefsToggleLink : MonoBehaviour {
	public string keyName;
	public bool defaultValue;
	protected UIToggle myToggle;
	
	void Awake () {
		myToggle = GetComponent<UIToggle>();
		reload();
	}
	
	public void reload() {
		if(!string.IsNullOrEmpty(keyName)) {
			if(PlayerPrefs.HasKey(keyName)) {
				// A stored value is applied without rewriting it; a missing key stores
				// defaultValue.
				setValue(PlayerPrefs.GetInt(keyName) == 1, false);
			} else {
				setValue(defaultValue, true);
			}
		}
	}
	
	public void toggleValue() {
		setValue(!myToggle.value, true);
	}
	
	public void saveCurrentValue() {
		PlayerPrefs.SetInt(keyName, myToggle.value ? 1 : 0);
		doStuff();
	}

	public void setValue(bool val, bool setPlayerPrefs = true) {
		myToggle.value = val;
		if(setPlayerPrefs) {
			PlayerPrefs.SetInt(keyName, val ? 1 : 0);
		}
		doStuff();
	}
	
	protected virtual void doStuff () {
	}
}
