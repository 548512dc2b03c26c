/*
 * Sets the application frame rate once at Start, based on the runtime platform.
 */
using UnityEngine;

public class SetTargetFramerate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		switch (Application.platform) {
			case RuntimePlatform.Android:
				// Both mobile players get the same 60 fps target.
				Application.targetFrameRate = 60;
				break;
			case RuntimePlatform.IPhonePlayer:
				Application.targetFrameRate = 60;
				break;
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsPlayer:
				// Desktop players are left at whatever target frame rate was already set.
				break;
			default:
				// -1 restores the platform's default frame rate on every other platform.
				Application.targetFrameRate = -1;
				break;
		}
	}
}
