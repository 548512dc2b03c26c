/*
 * Turns the Vertical and Horizontal axes into arrow OnKey messages for the active objects in
 * objectsToNotify. Return or joystick button 0 sends a Return OnKey to those objects and also to
 * the active objects in onlyReturn.
 */
using UnityEngine;

public class keyboardNotifier : MonoBehaviour {
  public GameObject[] objectsToNotify;
  public GameObject[] onlyReturn;
  public float deadzone = 0.4f;
  int verticalState;
  int horizontalState;
  float axisValue;

  void Update () {
    checkAxis("Vertical",ref verticalState,KeyCode.DownArrow,KeyCode.UpArrow);
    // Horizontal input is read only while the vertical axis rests inside the deadzone, so a
    // diagonal counts as vertical.
    if (verticalState == 0) {
      checkAxis("Horizontal",ref horizontalState,KeyCode.LeftArrow,KeyCode.RightArrow);
    }
    if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.JoystickButton0)) {
      notify(KeyCode.Return);
      notifyReturn();
    }
  }

  /// <summary>
  /// Sends one key when the axis crosses the deadzone and no more until it returns inside. With
  /// deadzone 0.4, holding 0.9 for many frames sends a single positive key; swinging straight to
  /// -0.9 sends the negative one at once.
  /// </summary>
  void checkAxis (string axisName, ref int state, KeyCode negativeButton, KeyCode positiveButton) {
    axisValue = Input.GetAxisRaw(axisName);
    if (axisValue < -deadzone && state!= -1) {
      state = -1;
      notify(negativeButton);
    } else if (axisValue > deadzone && state != 1) {
      state = 1;
      notify(positiveButton);
    } else if (axisValue >= -deadzone && axisValue <= deadzone) {
      state = 0;
    }
  }

  void notify (KeyCode key) {
    foreach (GameObject obj in objectsToNotify) {
      if (obj != null && obj.activeSelf) {
        obj.SendMessage("OnKey",key,SendMessageOptions.DontRequireReceiver);
      }
    }
  }

  void notifyReturn () {
    foreach (GameObject obj in onlyReturn) {
      if (obj != null && obj.activeSelf) {
        obj.SendMessage("OnKey",KeyCode.Return,SendMessageOptions.DontRequireReceiver);
      }
    }
  }

}
