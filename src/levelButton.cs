/*
 * Wraps a UIButton's enabled state and forwards the star count to a starsManager in its children;
 * both references are found in Start, so the setters need Start to have run.
 */
using UnityEngine;

public class levelButton : MonoBehaviour {

	private UIButton myButton;

	private int _stars;
	private starsManager sM;

	public bool isBoss;

	public bool isEnabled {
		get{
			return myButton.isEnabled;
		}
		set{
			myButton.isEnabled = value;
		}
	}

	public int stars {
		get{
			return _stars;
		}

		set{
			_stars = value;
			sM.stars = _stars;
		}
	}

	
	// Use this for initialization
	void Start () {
		myButton = gameObject.GetComponent<UIButton>();
		sM = gameObject.GetComponentInChildren<starsManager>();
	}
	
	void OnClick () {
		
	}
}
