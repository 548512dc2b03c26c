/*
 * On mobile, removes this object at start when the language is Chinese or Korean.
 */
using UnityEngine;

public class DestroyChineseKorean : MonoBehaviour {
	
	void Start() {
		if(keyboardControlImprove.isMobile) {
			if(Localization.instance.currentLanguage == "Chinese" || Localization.instance.currentLanguage == "Korean") {
				Destroy(gameObject);
			}
		}
	}
}
