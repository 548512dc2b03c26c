// Replaces NGUI: UISlider, a 0..1 value that runs its onChange list when it changes (a small working replacement, not the library).
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour {

	// The slider whose onChange list is running.
	public static UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	// The onChange list runs once at start, with the starting value.
	void Start() {
		current = this;
		EventDelegate.Execute(onChange);
		current = null;
	}

	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			UISlider before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}
