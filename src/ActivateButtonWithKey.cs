/*
 * Turns a key into presses on the target button. Key down sends OnPress(true). Key up sends
 * OnPress(false) and then OnClick, and a target without those handlers ignores them.
 */
using UnityEngine;

public class ActivateButtonWithKey : MonoBehaviour
{
	public UIButton target;
	public KeyCode key;

	void Update() {
		if (Input.GetKeyDown(key)) target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (Input.GetKeyUp(key))
		{
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
