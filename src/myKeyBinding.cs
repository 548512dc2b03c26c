/*
 * Turns keys or an input axis into NGUI press and click messages on its own object, filtered by
 * platform. With keys, a key down sends a press, and a key up sends a release followed by a click.
 * With an axis, pushing past the threshold in the chosen direction sends a press every frame, and
 * letting go sends one release and one click.
 */
using UnityEngine;
using System.Collections.Generic;

public class myKeyBinding : MonoBehaviour {
	public bool notOnMobile;
	public bool notOnDesktop;
	public bool useAxis;
	public List<KeyCode> keyCodes;
	public string axisName;
	public bool positiveAxis;
	
	int state;
	/// <summary>
	/// Dead zone: raw axis values from -0.2 to 0.2 count as released.
	/// </summary>
	float threshold = 0.2f;

	public bool isMobile
	{
		get
		{
			return keyboardControlImprove.isMobile;
		}
	}

	// Update is called once per frame
	void Update () {
		// notOnMobile skips mobile platforms and notOnDesktop skips every other platform, so
		// setting both silences the binding everywhere.
		if (!notOnMobile || !isMobile) {
			if (!notOnDesktop || isMobile) {
				if (!useAxis) {
					foreach (KeyCode kc in keyCodes)
					{
						if (kc != KeyCode.None) {
							if(Input.GetKeyDown(kc))
							{
								SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
							}
							if (Input.GetKeyUp(kc))
							{
								SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
								SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				} else {
					if ((Input.GetAxisRaw (axisName) > threshold || Input.GetAxisRaw(axisName) < -threshold) && (Input.GetAxisRaw(axisName) > 0) == positiveAxis) {
						state = 1;
						SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
					} else {
						if (state == 1) {
							state = 0;
							SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
							SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
	}
}
