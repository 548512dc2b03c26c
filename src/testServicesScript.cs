using UnityEngine;

/// <summary>
/// Runs the ServicesManager login on Start so the services can be tried.
/// </summary>
public class testServicesScript : MonoBehaviour {
	void Start() {
		//test OpenFeint - GameCenter - Steam + Console
		ServicesManager.instance.login();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
