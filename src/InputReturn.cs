/*
 * When joystick button 0 is released, sends OnSubmit with this object to the receiver, if one is
 * assigned.
 */
using UnityEngine;

public class InputReturn : MonoBehaviour
{
	public GameObject receiver;
	
	private void Update()
	{
		if(receiver && Input.GetKeyUp(KeyCode.JoystickButton0))
		{
			receiver.SendMessage("OnSubmit", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
