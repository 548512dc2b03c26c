/*
 * Tints the attached widget with the keyboard selection colour, except on mobile without a
 * connected controller.
 */
using UnityEngine;

public class arrowRecolor : MonoBehaviour {
	
	void Start () {
    if (!keyboardControlImprove.isMobile || keyboardControlImprove.isControllerConnected) {
	    GetComponent<UIWidget>().color = keyboardControlImprove.instance.keyboardSelectColor;
    }
	}
}
