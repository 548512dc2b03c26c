using UnityEngine;

/// <summary>
/// Resets the rating popup state, then shows it right away on Start.
/// </summary>
public class testRatingPopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ServicesManager.instance.resetRatingPopup();
		ServicesManager.instance.showRatingPopup();
	}
	
}
