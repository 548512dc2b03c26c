/*
 * Shows the shared version on this object's UILabel as "v " plus the version.
 */
using UnityEngine;

public class LabelSetVersion : MonoBehaviour {
	
	private UILabel _label;

	void Awake(){
		_label = gameObject.GetComponent<UILabel>();
	}

	// Use this for initialization
	void Start () {
		_label.text = string.Format("v {0}", CrossLevelVariables.instance.version);
	}

}
