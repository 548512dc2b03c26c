/*
 * On Awake, shows either the Samsung gamepad objects or the default objects, never both. The
 * Samsung set is chosen only in the Samsung gamepad build and, while
 * samsungOnlyIfControllerConnected is on, only if at least one joystick is reported.
 */
using UnityEngine;

public class ActivateByBuildType : MonoBehaviour
{
	public GameObject[] defaultObjects;
	public GameObject[] samsungObjects;
	private bool _samsung;
	
	public bool samsungOnlyIfControllerConnected = true;
	
	private void Awake()
	{
		_samsung = (CrossLevelVariables.instance.buildType == CrossLevelVariables.specialBuildType.samsungGamepad)
					&& (!samsungOnlyIfControllerConnected || Input.GetJoystickNames().Length > 0);
		
		foreach(GameObject obj in defaultObjects)
		{
			NGUITools.SetActive(obj, !_samsung);
		}
		
		foreach(GameObject obj in samsungObjects)
		{
			NGUITools.SetActive(obj, _samsung);
		}		
	}
}
