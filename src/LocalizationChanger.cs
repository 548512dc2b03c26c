/*
 * Switches the active localization language to whichever item is selected.
 */
using UnityEngine;

public class LocalizationChanger : MonoBehaviour {

	void OnSelectionChange (string selectedItem) {
		Localization.instance.currentLanguage = selectedItem;
	}

}
