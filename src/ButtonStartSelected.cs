/*
 * On desktop, or on mobile with a controller, focuses this object on enable and triggers its
 * OnKeyboardSelect handlers.
 */
using UnityEngine;

public class ButtonStartSelected : MonoBehaviour {
	
	void OnEnable() {
		if(!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
			UICamera.selectedObject = gameObject;
			gameObject.SendMessage("OnKeyboardSelect", SendMessageOptions.DontRequireReceiver);
		}
	}
}
