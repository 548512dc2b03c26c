using UnityEngine;

public class PUContainerInterface : MonoBehaviour {

	public bool ena = false;
	public bool disa = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Inspector toggles that act as one-shot triggers. Each is cleared after a single frame.
		if (ena){
			OnEna();
		}
		if (disa){
			OnDisa();
		}
		ena = false;
		disa = false;
	}

	void OnEna () {
		PowerUpContainer.instance.StartUsing();
	}

	void OnDisa () {
		PowerUpContainer.instance.StopUsing();
	}
}
