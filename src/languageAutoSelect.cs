/*
 * Sets the "Language" preference on Awake. A force flag overwrites it, with Chinese checked before
 * Korean. Otherwise, only when no language is stored yet, the language is picked from the system
 * language.
 */
using UnityEngine;

public class languageAutoSelect : MonoBehaviour {
  string langName;
  public bool forceChinese;
  public bool forceKorean;

	void Awake () {
    if (forceChinese) {
       langName = "Chinese"; 
       PlayerPrefs.SetString("Language", langName);
    } else if (forceKorean) {
      langName = "Korean";
      PlayerPrefs.SetString("Language", langName);
    }
    // After a forced language the key exists, so this block is skipped. On later runs a stored
    // choice also keeps it from being replaced.
    if (!PlayerPrefs.HasKey("Language")) {
      switch (Application.systemLanguage) {
      case SystemLanguage.Italian:
        langName = "Italiano";
        break;
      case SystemLanguage.Chinese:
        langName = "Chinese";
        break;
      case SystemLanguage.Dutch:
        langName = "Dutch";
        break;
      case SystemLanguage.French:
        langName = "French";
        break;
      case SystemLanguage.German:
        langName = "German";
        break;
      case SystemLanguage.Japanese:
        langName = "Japanese";
        break;
      case SystemLanguage.Korean:
        langName = "Korean";
        break;
      case SystemLanguage.Norwegian:
        langName = "Norwegian";
        break;
      case SystemLanguage.Portuguese:
        langName = "Portoguese";
        break;
      case SystemLanguage.Russian:
        langName = "Russian";
        break;
      case SystemLanguage.Spanish:
        langName = "Spanish";
        break;
      case SystemLanguage.Turkish:
        langName = "Turkish";
        break;
      // Any system language not listed here falls back to English.
      default:
        langName = "English";
        break;
      }
      PlayerPrefs.SetString("Language", langName);
    }
	}
}
