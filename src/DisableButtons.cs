using UnityEngine;

/// <summary>
/// Turns menu buttons on and off, with the matching colour.
/// </summary>
public class DisableButtons : MonoBehaviour {
	public static DisableButtons instance;

	void Awake () {
		instance = this;
	}

	public void enableButton (UIButton button) {
		setButton(button, true);
	}

	public void disableButton (UIButton button) {
		setButton(button, false);
	}

	void setButton (UIButton button, bool enable) {
		button.isEnabled = enable;
		button.UpdateColor(enable, true);
	}
}
