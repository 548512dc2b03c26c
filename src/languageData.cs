/*
 * Pairs a language name with the toggle on the same object, which is fetched in Awake.
 */
using UnityEngine;

public class languageData : MonoBehaviour {
	
	public string language;
	public UIToggle myToggle;
	
	void Awake()
	{
		myToggle = GetComponent<UIToggle>();
	}
}
