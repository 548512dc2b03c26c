// Replaces NGUI: UIToggle, an on/off value with groups, running its onChange list when it changes (a small working replacement, not the library).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {

	// The toggle whose onChange list is running.
	public static UIToggle current;
	static List<UIToggle> list = new List<UIToggle>();

	// Toggles sharing a non-zero group: turning one on turns the others off.
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value {
		get { return mValue; }
		set {
			Register();
			if (value == mValue) return;
			mValue = value;
			if (value && group != 0) {
				foreach (UIToggle t in list.ToArray()) {
					if (t != this && t != null && t.group == group && t.mValue) t.value = false;
				}
			}
			UIToggle before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	void Register() {
		list.RemoveAll(t => t == null);
		if (!list.Contains(this)) list.Add(this);
	}

	void Awake() {
		Register();
	}

	void OnDestroy() {
		list.Remove(this);
	}
}
