/*
 * Shows one option tab at a time through a static instance, which is set by the last manager to
 * awaken.
 */
using UnityEngine;

[AddComponentMenu("Avoid/Menu/Option Tab Manager")]
public class OptionTabManager : MonoBehaviour {
	public static OptionTabManager instance;
	public GameObject[] optionTabs;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public void selectTab(int id) {
		for(int i = 0; i < optionTabs.Length; i++) {
			// An id outside the array deactivates every tab; only the tab that becomes active is
			// told to reposition.
			optionTabs[i].SetActive(i ==id);
			if(i == id) {
				optionTabs[i].gameObject.BroadcastMessage("reposition", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
