/*
 * Button action that switches the tab manager to the configured targetTab index.
 */
using UnityEngine;

[AddComponentMenu("Avoid/Menu/Button Change Tab")]
public class ButtonChangeTab : MonoBehaviour {
	public int targetTab;
	
	public void changeTab() {
		TabManager.instance.SwitchTab(targetTab);
	}
}
