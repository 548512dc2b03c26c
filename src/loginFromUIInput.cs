/*
 * Starts a login through the services manager when the linked text input holds more than
 * whitespace.
 */
using UnityEngine;

public class loginFromUIInput : MonoBehaviour {
	public UIInput inputField;
	
	void Awake() {
		if (inputField == null) {
			// Falls back to a UIInput on the same object when none is set in the inspector.
			inputField = this.gameObject.GetComponent<UIInput>();
		}
	}
	
	public void doLogin() {
		if ( (inputField != null) && (!string.IsNullOrEmpty(inputField.value.Trim() ) ) ) {
			// The typed text is only checked; it is not passed to login.
			ServicesManager.instance.login();
		}
	}
}
