/*
 * On enable, checks the toggle whose language matches the current localization language. When any
 * toggle is switched on, its language becomes the current one.
 */
using UnityEngine;

public class languageToggleManager : MonoBehaviour {
	
	public languageData[] languageToggles;

	void OnEnable () {
		foreach (languageData lD in languageToggles) {
			if (lD.language == Localization.instance.currentLanguage) {
				lD.myToggle.value = true;
			}
		}
	}

	public void selectionChanged()
	{
		// Toggles that are being switched off are ignored.
		if (UIToggle.current.value) {
			languageData lData = UIToggle.current.GetComponent<languageData> ();
			setLanguage (lData);
		}
	}

	void setLanguage(languageData newLang)
	{
		Localization.instance.currentLanguage = newLang.language;
	}
}
