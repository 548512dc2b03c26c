/*
 * Hides the options arrow when keyboard focus reaches the back button.
 */
using UnityEngine;

public class ButtonOptionsBack : MonoBehaviour {
	public GameObject arrow;
	
	public void OnKeyboardSelect() {
		arrow.SetActive(false);
	}
}
