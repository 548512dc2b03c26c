using UnityEngine;

[AddComponentMenu("Avoid/Menu/Tween Tester")]
public class TweenTester : MonoBehaviour {

	TweenPosition myTP;
	public TabData tD;

	bool forward=true;

	// Use this for initialization
	void Start () {
		myTP = GetComponent<TweenPosition>();
	}
	
	// Update is called once per frame
	void Update () {
		// A flips this object's own tween each press; S toggles the whole tab.
		if (Input.GetKeyUp("a"))
		{
			myTP.Play(forward);
			forward=!forward;
		} else if (Input.GetKeyUp("s")) {
			tD.toggle();
		}
	}
}
