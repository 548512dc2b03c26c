// Replaces NGUI: UIRoot, the top of the UI that scales it to a fixed height (a small working replacement, not the library).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps manualHeight UI units in the height of an orthographic camera of size 1: the root is
/// scaled by 2 / manualHeight.
/// </summary>
public class UIRoot : MonoBehaviour {

	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	void OnEnable() {
		list.RemoveAll(r => r == null);
		list.Add(this);
		UpdateScale();
	}

	void OnDisable() {
		list.Remove(this);
	}

	void Update() {
		UpdateScale();
	}

	void UpdateScale() {
		float s = 2f / manualHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
