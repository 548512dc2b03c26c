// Replaces NGUI: UIPopupList, a choice among text items that reports the chosen one (a small working replacement, not the library).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour {

	// The popup whose change is being reported.
	public static UIPopupList current;

	public List<string> items = new List<string>();
	// Gets OnSelectionChange(value); this object when not set.
	public GameObject eventReceiver;
	// Run after the message; a one-string method with no fixed argument gets the value.
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelection;

	/// <summary>
	/// The chosen item. A new value sends OnSelectionChange(value) and runs onChange.
	/// </summary>
	public string value {
		get { return mSelection; }
		set {
			if (value == mSelection) return;
			mSelection = value;
			UIPopupList before = current;
			current = this;
			GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
			receiver.SendMessage("OnSelectionChange", value, SendMessageOptions.DontRequireReceiver);
			EventDelegate.Execute(onChange, value);
			current = before;
		}
	}
}
