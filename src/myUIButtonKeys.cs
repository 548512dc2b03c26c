/*
 * Extends NGUI's UIButtonKeys arrow navigation so that disabled buttons are skipped. Start caches
 * each neighbour's UIButton. An arrow key then either selects an enabled neighbour and sends it
 * OnKeyboardSelect, forwards the key to a disabled neighbour, or directly selects a neighbour that
 * has no UIButton. Tab moves down and Shift+Tab moves up. The component disables itself on mobile
 * when no controller is connected.
 */
using UnityEngine;
using System.Collections.Generic;

public class myUIButtonKeys : UIButtonKeys {
	
	UIButton upperButton;
	UIButton lowerButton;
	UIButton rightButton;
	UIButton leftButton;
	UIButton clickButton;
	// The buttons a key is being passed through, so a loop of disabled buttons ends.
	static List<myUIButtonKeys> passing = new List<myUIButtonKeys>();
	
	void Awake()
	{
		if (!keyboardControlImprove.isControllerConnected && keyboardControlImprove.isMobile) {
									
			this.enabled = false;
		}
	}
	
	/// <summary>
	/// A neighbour without a UIButton leaves its field null, and OnKey then selects it with no
	/// enabled check.
	/// </summary>
	void Start()
	{
		if (selectOnUp != null) { upperButton = selectOnUp.gameObject.GetComponent<UIButton>();}
		if (selectOnDown != null) { lowerButton = selectOnDown.gameObject.GetComponent<UIButton>();}
		if (selectOnRight != null) { rightButton = selectOnRight.gameObject.GetComponent<UIButton>();}
		if (selectOnLeft != null) { leftButton = selectOnLeft.gameObject.GetComponent<UIButton>();}
		if (selectOnClick != null) { clickButton = selectOnClick.gameObject.GetComponent<UIButton>();}
	}
	
	void OnKey (KeyCode key)
	{
		// Inactive objects and components that are already forwarding a key ignore it.
		if (enabled && NGUITools.GetActive(gameObject) && !passing.Contains(this))
		{
			
			switch (key)
			{
			case KeyCode.LeftArrow:
					// A disabled target is passed the same key, so navigation skips over it; a
					// chain of disabled buttons pointing back at each other stops where it loops.
					if (leftButton != null) {
					if(leftButton.isEnabled)
					{
						UICamera.selectedObject = selectOnLeft.gameObject;
						UICamera.selectedObject.SendMessage ("OnKeyboardSelect", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						passOn(selectOnLeft, KeyCode.LeftArrow);
					}
				}
				else {
					// This branch sends no OnKeyboardSelect message.
					if (selectOnLeft != null) {
						UICamera.selectedObject = selectOnLeft.gameObject;
					}
				}
				break;

			case KeyCode.RightArrow:
					if (rightButton != null) {
					if(rightButton.isEnabled)
					{
						UICamera.selectedObject = selectOnRight.gameObject;
						UICamera.selectedObject.SendMessage ("OnKeyboardSelect", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						passOn(selectOnRight, KeyCode.RightArrow);
					}
				}
				else {
					if (selectOnRight != null) {
						UICamera.selectedObject = selectOnRight.gameObject;
					}
				}
				break;

			case KeyCode.UpArrow:
					if (upperButton != null) {
					if(upperButton.isEnabled)
					{
						UICamera.selectedObject = selectOnUp.gameObject;
						UICamera.selectedObject.SendMessage ("OnKeyboardSelect", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						passOn(selectOnUp, KeyCode.UpArrow);
					}
				}
				else {
					if (selectOnUp != null) {
						UICamera.selectedObject = selectOnUp.gameObject;
					}
				}
				break;
				
			case KeyCode.DownArrow:
					if (lowerButton != null) {
					if(lowerButton.isEnabled)
					{
						UICamera.selectedObject = selectOnDown.gameObject;
						UICamera.selectedObject.SendMessage ("OnKeyboardSelect", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						passOn(selectOnDown, KeyCode.DownArrow);
					}
				}
				else {
					if (selectOnDown != null) {
						UICamera.selectedObject = selectOnDown.gameObject;
					}
				}
				break;
				
				case KeyCode.Tab:
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) )
				{
					// The recursive call goes through the same enabled and passing checks as a
					// real arrow key.
					OnKey(KeyCode.UpArrow);	
				}
				else
				{
					OnKey(KeyCode.DownArrow);	
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Stays in passing for the whole synchronous SendMessage. Example: with A above disabled B
	/// above enabled C, Down on A forwards to B, which selects C. If B's lower neighbour were A
	/// instead, A would find itself in passing and stop the chain. Removal afterwards lets this
	/// component handle later keys.
	/// </summary>
	void passOn(UIButtonKeys target, KeyCode key)
	{
		passing.Add(this);
		target.SendMessage("OnKey", key);
		passing.Remove(this);
	}
	
	/// <summary>
	/// A click jumps to selectOnClick. If that button is disabled, it is sent a Down key instead so
	/// the selection moves past it. That key is sent directly rather than through passOn.
	/// </summary>
	void OnClick()
	{
		if (enabled && clickButton != null) {
			if (clickButton.isEnabled)
			{
				UICamera.selectedObject = selectOnClick.gameObject;
			}
			else
			{
				selectOnClick.SendMessage("OnKey", KeyCode.DownArrow);
			}
		}
		else if (enabled && selectOnClick != null) {
			UICamera.selectedObject = selectOnClick.gameObject;
		}
	}
}
