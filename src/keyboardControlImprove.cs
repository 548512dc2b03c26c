/*
 * Tracks the NGUI selected object for keyboard and controller navigation. Each frame it sends the
 * newly selected object a highlight message and the previous one an unhighlight message, and it
 * puts back the last selection when the selection is cleared. It also keeps a duplicate-free list
 * of registered objects and offers static checks for mobile platforms and connected controllers.
 * The selection work runs only off mobile or when a controller is connected.
 */
using UnityEngine;
using System.Collections.Generic;

public class keyboardControlImprove : MonoBehaviour {
	
	GameObject lastSelected;
	UIButton selectedButton;
	
	public static keyboardControlImprove instance = null;
	
	public static bool isMobile
	{
		get
		{
			return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player;
		}
	}
	
	private static bool gamepadSupport;
	public static bool isControllerConnected {
		get {
			// Counts as connected when the flag is set or Unity reports at least one joystick
			// name.
			return gamepadSupport || Input.GetJoystickNames().Length > 0;
		}
	}
	
	public Color defaultColor;
	public Color keyboardSelectColor;
	public Color mouseHoverColor;
	

	public AudioClip defaultSelectionSound;
	
	public List<GameObject> selectedObjects;


	void Awake() {
		selectedObjects = new List<GameObject>();
		
		instance = this;
	}

	// Use this for initialization
	void Start () {
		lastSelected = null;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isMobile || isControllerConnected)
		{
			if (lastSelected == null && UICamera.selectedObject != null) {
				lastSelected = UICamera.selectedObject;
				lastSelected.SendMessage ("keyboardHighLight", true, SendMessageOptions.DontRequireReceiver);
			} else if (UICamera.selectedObject == null){
				// Putting the last selection back keeps focus from being lost when something
				// clears it.
				UICamera.selectedObject = lastSelected;
			} else if (UICamera.selectedObject != lastSelected) {
				lastSelected.SendMessage ("keyboardHighLight", false, SendMessageOptions.DontRequireReceiver);
				lastSelected = UICamera.selectedObject;
				lastSelected.SendMessage ("keyboardHighLight", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void addToKeyboardSelection(GameObject obj)
	{
		if(!isMobile || isControllerConnected)
		{
			if (!selectedObjects.Contains(obj)) {
				selectedObjects.Add(obj);
			}
		}
	}
	
	public void removeFromKeyboardSelection(GameObject obj)
	{
		if(!isMobile || isControllerConnected)
		{
			// Loops until every copy is gone, because List.Remove drops only the first match.
			while (selectedObjects.Contains(obj)) {
				selectedObjects.Remove(obj);
			}
			// If the removed object held focus, both selections are cleared, so Update has nothing
			// to restore.
			if (UICamera.selectedObject == obj) {
				lastSelected = null;
				UICamera.selectedObject = null;
			}
		}
	}
}
